namespace PQDif
{
    partial class PQDIFSettingPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkCompress = new DevExpress.XtraEditors.CheckEdit();
            this.eTitle = new DevExpress.XtraEditors.TextEdit();
            this.eSubject = new DevExpress.XtraEditors.TextEdit();
            this.eNotes = new DevExpress.XtraEditors.TextEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcCompress = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcSubject = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcNotes = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCompress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNotes)).BeginInit();
            this.SuspendLayout();
            // 
            // chkCompress
            // 
            this.chkCompress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkCompress.AutoSizeInLayoutControl = true;
            this.chkCompress.Location = new System.Drawing.Point(73, 2);
            this.chkCompress.Name = "chkCompress";
            this.chkCompress.Properties.Caption = "";
            this.chkCompress.Size = new System.Drawing.Size(20, 20);
            this.chkCompress.StyleController = this.layoutControl1;
            this.chkCompress.TabIndex = 0;
            // 
            // eTitle
            // 
            this.eTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.eTitle.Location = new System.Drawing.Point(73, 26);
            this.eTitle.Name = "eTitle";
            this.eTitle.Size = new System.Drawing.Size(291, 20);
            this.eTitle.StyleController = this.layoutControl1;
            this.eTitle.TabIndex = 2;
            // 
            // eSubject
            // 
            this.eSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.eSubject.Location = new System.Drawing.Point(73, 50);
            this.eSubject.Name = "eSubject";
            this.eSubject.Size = new System.Drawing.Size(291, 20);
            this.eSubject.StyleController = this.layoutControl1;
            this.eSubject.TabIndex = 4;
            // 
            // eNotes
            // 
            this.eNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.eNotes.Location = new System.Drawing.Point(73, 74);
            this.eNotes.Name = "eNotes";
            this.eNotes.Size = new System.Drawing.Size(291, 20);
            this.eNotes.StyleController = this.layoutControl1;
            this.eNotes.TabIndex = 12;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.eNotes);
            this.layoutControl1.Controls.Add(this.eSubject);
            this.layoutControl1.Controls.Add(this.chkCompress);
            this.layoutControl1.Controls.Add(this.eTitle);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(644, 0, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(366, 109);
            this.layoutControl1.TabIndex = 13;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcCompress,
            this.emptySpaceItem1,
            this.lcTitle,
            this.lcSubject,
            this.lcNotes});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(366, 109);
            this.Root.TextVisible = false;
            // 
            // lcCompress
            // 
            this.lcCompress.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcCompress.AppearanceItemCaption.Options.UseFont = true;
            this.lcCompress.Control = this.chkCompress;
            this.lcCompress.Location = new System.Drawing.Point(0, 0);
            this.lcCompress.Name = "lcCompress";
            this.lcCompress.Size = new System.Drawing.Size(366, 24);
            this.lcCompress.Text = "Compress:";
            this.lcCompress.TextSize = new System.Drawing.Size(59, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 96);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(366, 13);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcTitle
            // 
            this.lcTitle.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcTitle.AppearanceItemCaption.Options.UseFont = true;
            this.lcTitle.Control = this.eTitle;
            this.lcTitle.Location = new System.Drawing.Point(0, 24);
            this.lcTitle.Name = "lcTitle";
            this.lcTitle.Size = new System.Drawing.Size(366, 24);
            this.lcTitle.Text = "Title:";
            this.lcTitle.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lcSubject
            // 
            this.lcSubject.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcSubject.AppearanceItemCaption.Options.UseFont = true;
            this.lcSubject.Control = this.eSubject;
            this.lcSubject.Location = new System.Drawing.Point(0, 48);
            this.lcSubject.Name = "lcSubject";
            this.lcSubject.Size = new System.Drawing.Size(366, 24);
            this.lcSubject.Text = "Subject:";
            this.lcSubject.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lcNotes
            // 
            this.lcNotes.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcNotes.AppearanceItemCaption.Options.UseFont = true;
            this.lcNotes.Control = this.eNotes;
            this.lcNotes.Location = new System.Drawing.Point(0, 72);
            this.lcNotes.Name = "lcNotes";
            this.lcNotes.Size = new System.Drawing.Size(366, 24);
            this.lcNotes.Text = "Notes:";
            this.lcNotes.TextSize = new System.Drawing.Size(59, 13);
            // 
            // PQDIFSettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "PQDIFSettingPanel";
            this.Size = new System.Drawing.Size(366, 109);
            ((System.ComponentModel.ISupportInitialize)(this.chkCompress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCompress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNotes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
