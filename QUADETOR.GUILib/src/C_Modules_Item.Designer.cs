using QUADETOR.GUILib.Properties;

namespace QUADETOR.GUILib
{
    partial class C_Modules_Item
    {
        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lName = new DevExpress.XtraEditors.LabelControl();
            this.lStatus = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pIcon = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lName.Appearance.Options.UseFont = true;
            this.lName.Appearance.Options.UseTextOptions = true;
            this.lName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lName.Location = new System.Drawing.Point(37, 4);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(143, 13);
            this.lName.TabIndex = 0;
            this.lName.Text = "General Oscillogram";
            this.lName.SizeChanged += new System.EventHandler(this.lName_SizeChanged);
            this.lName.Click += new System.EventHandler(this.panelControl1_Click);
            // 
            // lStatus
            // 
            this.lStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lStatus.Appearance.Options.UseFont = true;
            this.lStatus.Appearance.Options.UseTextOptions = true;
            this.lStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lStatus.Location = new System.Drawing.Point(41, 24);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(135, 13);
            this.lStatus.TabIndex = 1;
            this.lStatus.Text = "Active";
            this.lStatus.Click += new System.EventHandler(this.panelControl1_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lName);
            this.panelControl1.Controls.Add(this.lStatus);
            this.panelControl1.Controls.Add(this.pIcon);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(178, 44);
            this.panelControl1.TabIndex = 2;
            this.panelControl1.Click += new System.EventHandler(this.panelControl1_Click);
            // 
            // pIcon
            // 
            this.pIcon.BackgroundImage = Properties.Resources.imageres_dll_I0062_0409;
            this.pIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pIcon.Location = new System.Drawing.Point(5, 5);
            this.pIcon.Name = "pIcon";
            this.pIcon.Size = new System.Drawing.Size(35, 34);
            this.pIcon.TabIndex = 4;
            // 
            // C_Modules_Item
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelControl1);
            this.Name = "C_Modules_Item";
            this.Size = new System.Drawing.Size(178, 44);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lName;
        private DevExpress.XtraEditors.LabelControl lStatus;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.Panel pIcon;
    }
}
