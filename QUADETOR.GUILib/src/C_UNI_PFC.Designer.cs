namespace QUADETOR.GUILib
{
    partial class C_UNI_PFC
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.TabBasic = new DevExpress.XtraTab.XtraTabPage();
            this.novar2500ConfigPanelPFCcontrol1 = new QUADETOR.GUILib.Novar2500ConfigPanelPFCcontrol();
            this.TabCompens = new DevExpress.XtraTab.XtraTabPage();
            this.GOutputExternal = new DevExpress.XtraEditors.GroupControl();
            this.novar2500ConfigKATKA1 = new QUADETOR.GUILib.Novar2500ConfigKATKA();
            this.GOutputInternal = new DevExpress.XtraEditors.GroupControl();
            this.novar2500ConfigPanelOutputs1 = new QUADETOR.GUILib.Novar2500ConfigPanelOutputs();
            this.TabAlarm = new DevExpress.XtraTab.XtraTabPage();
            this.novar2500ConfigPanelAlmar1 = new QUADETOR.GUILib.Novar2500ConfigPanelAlarm();
            this.TabGSC = new DevExpress.XtraTab.XtraTabPage();
            this.novar2500GSC1 = new QUADETOR.GUILib.Novar2500GSC();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.TabBasic.SuspendLayout();
            this.TabCompens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GOutputExternal)).BeginInit();
            this.GOutputExternal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GOutputInternal)).BeginInit();
            this.GOutputInternal.SuspendLayout();
            this.TabAlarm.SuspendLayout();
            this.TabGSC.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Margin = new System.Windows.Forms.Padding(4);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.TabBasic;
            this.TabControl.Size = new System.Drawing.Size(1300, 975);
            this.TabControl.TabIndex = 1;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TabBasic,
            this.TabCompens,
            this.TabAlarm,
            this.TabGSC});
            // 
            // TabBasic
            // 
            this.TabBasic.Controls.Add(this.novar2500ConfigPanelPFCcontrol1);
            this.TabBasic.Margin = new System.Windows.Forms.Padding(4);
            this.TabBasic.Name = "TabBasic";
            this.TabBasic.Size = new System.Drawing.Size(1298, 940);
            this.TabBasic.Text = "Control";
            // 
            // novar2500ConfigPanelPFCcontrol1
            // 
            this.novar2500ConfigPanelPFCcontrol1.Location = new System.Drawing.Point(63, 3);
            this.novar2500ConfigPanelPFCcontrol1.Margin = new System.Windows.Forms.Padding(6);
            this.novar2500ConfigPanelPFCcontrol1.Name = "novar2500ConfigPanelPFCcontrol1";
            this.novar2500ConfigPanelPFCcontrol1.Size = new System.Drawing.Size(668, 925);
            this.novar2500ConfigPanelPFCcontrol1.TabIndex = 0;
            // 
            // TabCompens
            // 
            this.TabCompens.Controls.Add(this.GOutputExternal);
            this.TabCompens.Controls.Add(this.GOutputInternal);
            this.TabCompens.Margin = new System.Windows.Forms.Padding(4);
            this.TabCompens.Name = "TabCompens";
            this.TabCompens.Size = new System.Drawing.Size(1298, 699);
            this.TabCompens.Text = "Outputs";
            // 
            // GOutputExternal
            // 
            this.GOutputExternal.Controls.Add(this.novar2500ConfigKATKA1);
            this.GOutputExternal.Location = new System.Drawing.Point(861, 16);
            this.GOutputExternal.Name = "GOutputExternal";
            this.GOutputExternal.Size = new System.Drawing.Size(417, 665);
            this.GOutputExternal.TabIndex = 3;
            this.GOutputExternal.Text = "Remote Outputs";
            this.GOutputExternal.Visible = false;
            // 
            // novar2500ConfigKATKA1
            // 
            this.novar2500ConfigKATKA1.Location = new System.Drawing.Point(1, 35);
            this.novar2500ConfigKATKA1.Name = "novar2500ConfigKATKA1";
            this.novar2500ConfigKATKA1.Size = new System.Drawing.Size(410, 586);
            this.novar2500ConfigKATKA1.TabIndex = 1;
            // 
            // GOutputInternal
            // 
            this.GOutputInternal.Controls.Add(this.novar2500ConfigPanelOutputs1);
            this.GOutputInternal.Location = new System.Drawing.Point(19, 16);
            this.GOutputInternal.Name = "GOutputInternal";
            this.GOutputInternal.Size = new System.Drawing.Size(836, 665);
            this.GOutputInternal.TabIndex = 2;
            this.GOutputInternal.Text = "Controller Outputs";
            // 
            // novar2500ConfigPanelOutputs1
            // 
            this.novar2500ConfigPanelOutputs1.Location = new System.Drawing.Point(1, 35);
            this.novar2500ConfigPanelOutputs1.Margin = new System.Windows.Forms.Padding(6);
            this.novar2500ConfigPanelOutputs1.Name = "novar2500ConfigPanelOutputs1";
            this.novar2500ConfigPanelOutputs1.Size = new System.Drawing.Size(783, 621);
            this.novar2500ConfigPanelOutputs1.TabIndex = 0;
            // 
            // TabAlarm
            // 
            this.TabAlarm.Controls.Add(this.novar2500ConfigPanelAlmar1);
            this.TabAlarm.Margin = new System.Windows.Forms.Padding(4);
            this.TabAlarm.Name = "TabAlarm";
            this.TabAlarm.Size = new System.Drawing.Size(1298, 699);
            this.TabAlarm.Text = "Alarms";
            // 
            // novar2500ConfigPanelAlmar1
            // 
            this.novar2500ConfigPanelAlmar1.Location = new System.Drawing.Point(21, 16);
            this.novar2500ConfigPanelAlmar1.Margin = new System.Windows.Forms.Padding(6);
            this.novar2500ConfigPanelAlmar1.Name = "novar2500ConfigPanelAlmar1";
            this.novar2500ConfigPanelAlmar1.Size = new System.Drawing.Size(766, 811);
            this.novar2500ConfigPanelAlmar1.TabIndex = 0;
            // 
            // TabGSC
            // 
            this.TabGSC.Controls.Add(this.novar2500GSC1);
            this.TabGSC.Name = "TabGSC";
            this.TabGSC.Size = new System.Drawing.Size(1298, 699);
            this.TabGSC.Text = "Grid Support";
            // 
            // novar2500GSC1
            // 
            this.novar2500GSC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.novar2500GSC1.Location = new System.Drawing.Point(0, 0);
            this.novar2500GSC1.Name = "novar2500GSC1";
            this.novar2500GSC1.Size = new System.Drawing.Size(1298, 699);
            this.novar2500GSC1.TabIndex = 0;
            this.novar2500GSC1.Load += new System.EventHandler(this.novar2500GSC1_Load);
            //
            // C_UNI_PFC
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.TabControl);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "C_UNI_PFC";
            this.Size = new System.Drawing.Size(1300, 975);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.TabBasic.ResumeLayout(false);
            this.TabCompens.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GOutputExternal)).EndInit();
            this.GOutputExternal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GOutputInternal)).EndInit();
            this.GOutputInternal.ResumeLayout(false);
            this.TabAlarm.ResumeLayout(false);
            this.TabGSC.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraTab.XtraTabControl TabControl;
        private DevExpress.XtraTab.XtraTabPage TabBasic;
        private Novar2500ConfigPanelPFCcontrol novar2500ConfigPanelPFCcontrol1;
        private DevExpress.XtraTab.XtraTabPage TabCompens;
        private Novar2500ConfigPanelOutputs novar2500ConfigPanelOutputs1;
        private DevExpress.XtraTab.XtraTabPage TabAlarm;
        private Novar2500ConfigPanelAlarm novar2500ConfigPanelAlmar1;
        private DevExpress.XtraEditors.GroupControl GOutputExternal;
        private Novar2500ConfigKATKA novar2500ConfigKATKA1;
        private DevExpress.XtraEditors.GroupControl GOutputInternal;
        private void Translate()
        {
            this.TabAlarm.Text = global::Resources.GlobalTR.Alarms;
            this.TabBasic.Text = global::Resources.GlobalTR.Control;
            this.TabCompens.Text = global::Resources.GlobalTR.Outputs;
           
        }
        private DevExpress.XtraTab.XtraTabPage TabGSC;
        private Novar2500GSC novar2500GSC1;
    }
}
