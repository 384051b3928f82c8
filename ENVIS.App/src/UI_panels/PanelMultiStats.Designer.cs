namespace ENVIS.App.UI_panels
{
	partial class PanelMultiStats
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.navBarControl1 = new QUADETOR.GUILib.AdvancedNavBarControl();
			this.bw = new System.ComponentModel.BackgroundWorker();
			this.progress = new DevExpress.XtraEditors.ProgressBarControl();
			this.lbl = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// navBarControl1
			// 
			this.navBarControl1.Appearance.GroupHeaderHotTracked.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.navBarControl1.Appearance.GroupHeaderHotTracked.ForeColor = System.Drawing.Color.Black;
			this.navBarControl1.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
			this.navBarControl1.Appearance.GroupHeaderHotTracked.Options.UseForeColor = true;
			this.navBarControl1.Appearance.GroupHeaderPressed.ForeColor = System.Drawing.Color.Blue;
			this.navBarControl1.Appearance.GroupHeaderPressed.Options.UseForeColor = true;
			this.navBarControl1.ContentButtonHint = null;
			this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navBarControl1.ExplorerBarGroupInterval = 1;
			this.navBarControl1.ExplorerBarGroupOuterIndent = 0;
			this.navBarControl1.ExplorerBarShowGroupButtons = false;
			this.navBarControl1.Location = new System.Drawing.Point(0, 0);
			this.navBarControl1.Name = "navBarControl1";
			this.navBarControl1.NavigationPaneMaxVisibleGroups = 0;
			this.navBarControl1.OptionsNavPane.ExpandedWidth = 708;
			this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
			this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.ExplorerBar;
			this.navBarControl1.ShowHintInterval = 100;
			this.navBarControl1.Size = new System.Drawing.Size(708, 596);
			this.navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
			this.navBarControl1.TabIndex = 5;
			this.navBarControl1.Text = "navBarControl1";
			this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
			this.navBarControl1.Visible = false;
			// 
			// bw
			// 
			this.bw.WorkerReportsProgress = true;
			this.bw.WorkerSupportsCancellation = true;
			this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
			this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
			this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
			// 
			// progress
			// 
			this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.progress.Location = new System.Drawing.Point(0, 289);
			this.progress.Name = "progress";
			this.progress.Properties.ShowTitle = true;
			this.progress.Size = new System.Drawing.Size(708, 18);
			this.progress.TabIndex = 0;
			this.progress.Visible = false;
			// 
			// lbl
			// 
			this.lbl.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lbl.Appearance.Options.UseFont = true;
			this.lbl.Appearance.Options.UseTextOptions = true;
			this.lbl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lbl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lbl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lbl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl.Location = new System.Drawing.Point(0, 0);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(708, 596);
			this.lbl.TabIndex = 6;
			this.lbl.Text = "Add two cursors to graph to show stats.";
			// 
			// PanelMultiStats
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.progress);
			this.Controls.Add(this.navBarControl1);
			this.Controls.Add(this.lbl);
			this.Name = "PanelCursorsStats";
			this.Size = new System.Drawing.Size(708, 596);
			this.VisibleChanged += new System.EventHandler(this.PanelCursorsStats_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progress.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private QUADETOR.GUILib.AdvancedNavBarControl navBarControl1;
		private System.ComponentModel.BackgroundWorker bw;
		private DevExpress.XtraEditors.ProgressBarControl progress;
		private DevExpress.XtraEditors.LabelControl lbl;
	}
}
