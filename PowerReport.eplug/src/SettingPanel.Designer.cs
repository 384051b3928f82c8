namespace PowerReport.eplug
{
	partial class SettingPanel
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
			if(disposing && (components != null))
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
			this.rgAM = new DevExpress.XtraEditors.RadioGroup();
			this.chkBox = new DevExpress.XtraEditors.CheckedListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.rgAM.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBox)).BeginInit();
			this.SuspendLayout();
			// 
			// rgAM
			// 
			this.rgAM.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.rgAM.EditValue = false;
			this.rgAM.Location = new System.Drawing.Point(3, 54);
			this.rgAM.Name = "rgAM";
			this.rgAM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Average"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Maximum")});
			this.rgAM.Size = new System.Drawing.Size(100, 45);
			this.rgAM.TabIndex = 0;
			// 
			// chkBox
			// 
			this.chkBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.chkBox.CheckOnClick = true;
			this.chkBox.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Phases", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "3Phase", System.Windows.Forms.CheckState.Checked)});
			this.chkBox.Location = new System.Drawing.Point(3, 3);
			this.chkBox.Name = "chkBox";
			this.chkBox.Size = new System.Drawing.Size(100, 45);
			this.chkBox.TabIndex = 1;
			this.chkBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.chkBox_ItemCheck);
			// 
			// SettingPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkBox);
			this.Controls.Add(this.rgAM);
			this.Name = "SettingPanel";
			this.Size = new System.Drawing.Size(106, 102);
			((System.ComponentModel.ISupportInitialize)(this.rgAM.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.RadioGroup rgAM;
		private DevExpress.XtraEditors.CheckedListBoxControl chkBox;

	}
}
