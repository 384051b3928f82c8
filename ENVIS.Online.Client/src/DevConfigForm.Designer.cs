namespace Client
{
	partial class DevConfigForm
	{
		public QUADETOR.GUILib.SmpConfigPanel PANEL_SmpConfig;
		public QUADETOR.GUILib.settings_forms.SmyInsallConfigPanel PANEL_SmyInsallConfigPanel;
		public QUADETOR.GUILib.settings_forms.SmlmnConfigPanel PANEL_SmlmnConfig;
		public QUADETOR.GUILib.settings_forms.NovarConfigPanel PANEL_NovarConfig;
		public QUADETOR.GUILib.SmpArcConfigPanel PANEL_SmpArcConfigPanel;
		public QUADETOR.GUILib.SmpInstallConfigPanel PANEL_SmpInstallConfigPanel;
		public QUADETOR.GUILib.SmpOutputConfigPanel PANEL_SmpOutputConfigPanel;
		public QUADETOR.GUILib.SmpPqSettingsPanel PANEL_SmpPqSettingsPanel;
		public QUADETOR.GUILib.SmpJaltaroConfigPanel PANEL_SmpJaltaroConfigPanel;
		public QUADETOR.GUILib.settings_forms.SmyOutputConfigPanel PANEL_SmyOutputConfigPanel;
		public QUADETOR.GUILib.settings_forms.SmyArcConfigPanel PANEL_SmyArcConfigPanel;
		public QUADETOR.GUILib.SmyJaltaroConfigPanel PANEL_SmyJaltaroConfigPanel;
		public QUADETOR.GUILib.NRCoutput PANEL_NRCoutput;
		public QUADETOR.GUILib.SMCInstalPanel PANEL_SMCInstalPanel;
		public QUADETOR.GUILib.settings_forms.SMCioPanel PANEL_SMCioPanel;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevConfigForm));
			this.panel2 = new System.Windows.Forms.Panel();
			this.BTN_Load = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.BTN_receive = new System.Windows.Forms.Button();
			this.BTN_send = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.PANEL_Error = new System.Windows.Forms.Panel();
			this.LBL_error = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.PANEL_Error.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.BTN_Load);
			this.panel2.Controls.Add(this.button1);
			this.panel2.Controls.Add(this.BTN_receive);
			this.panel2.Controls.Add(this.BTN_send);
			this.panel2.Name = "panel2";
			// 
			// BTN_Load
			// 
			resources.ApplyResources(this.BTN_Load, "BTN_Load");
			this.BTN_Load.Name = "BTN_Load";
			this.BTN_Load.UseVisualStyleBackColor = true;
			this.BTN_Load.Click += new System.EventHandler(this.BTN_Load_Click);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// BTN_receive
			// 
			resources.ApplyResources(this.BTN_receive, "BTN_receive");
			this.BTN_receive.Name = "BTN_receive";
			this.BTN_receive.UseVisualStyleBackColor = true;
			// 
			// BTN_send
			// 
			resources.ApplyResources(this.BTN_send, "BTN_send");
			this.BTN_send.Name = "BTN_send";
			this.BTN_send.UseVisualStyleBackColor = true;
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// PANEL_Error
			// 
			this.PANEL_Error.Controls.Add(this.LBL_error);
			resources.ApplyResources(this.PANEL_Error, "PANEL_Error");
			this.PANEL_Error.Name = "PANEL_Error";
			// 
			// LBL_error
			// 
			resources.ApplyResources(this.LBL_error, "LBL_error");
			this.LBL_error.Name = "LBL_error";
			// 
			// DevConfigForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.PANEL_Error);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DevConfigForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.panel2.ResumeLayout(false);
			this.PANEL_Error.ResumeLayout(false);
			this.PANEL_Error.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ProgressBar progressBar1;
		public System.Windows.Forms.Button BTN_receive;
		public System.Windows.Forms.Button BTN_send;
		private System.Windows.Forms.Panel PANEL_Error;
		private System.Windows.Forms.Label LBL_error;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button BTN_Load;
	}
}
