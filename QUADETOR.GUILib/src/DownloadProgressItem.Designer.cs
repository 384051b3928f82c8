namespace QUADETOR.GUILib
{
    partial class DownloadProgressItem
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
            this.gStoreToDB = new DevExpress.XtraEditors.GroupControl();
            this.lStoreDbErr = new DevExpress.XtraEditors.LabelControl();
            this.lAtDB = new DevExpress.XtraEditors.LabelControl();
            this.pbStoreDB = new DevExpress.XtraEditors.ProgressBarControl();
            this.lStoreDbStoreData = new DevExpress.XtraEditors.LabelControl();
            this.lStoreDbEstTime = new DevExpress.XtraEditors.LabelControl();
            this.lStoreDbData = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gStoreToFile = new DevExpress.XtraEditors.GroupControl();
            this.lStoreFileErr = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.pbStoreFile = new DevExpress.XtraEditors.ProgressBarControl();
            this.lStoreFileStoreData = new DevExpress.XtraEditors.LabelControl();
            this.lStoreFileEstTime = new DevExpress.XtraEditors.LabelControl();
            this.lStoreFileData = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.gDownload = new DevExpress.XtraEditors.GroupControl();
            this.lDownloadBr = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.lDownloadEr = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.lDownloadTs = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.pbDownload = new DevExpress.XtraEditors.ProgressBarControl();
            this.lDownloadDownloaded = new DevExpress.XtraEditors.LabelControl();
            this.lDownloadEst = new DevExpress.XtraEditors.LabelControl();
            this.lDownloadData = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.gProgress = new DevExpress.XtraEditors.GroupControl();
            this.pbProgress2 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.pbProgress = new DevExpress.XtraEditors.ProgressBarControl();
            this.lProgressOperation = new DevExpress.XtraEditors.LabelControl();
            this.gControl = new DevExpress.XtraEditors.GroupControl();
            this.bControlCancel = new DevExpress.XtraEditors.SimpleButton();
            this.bControlSkip = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gStoreToDB)).BeginInit();
            this.gStoreToDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStoreDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gStoreToFile)).BeginInit();
            this.gStoreToFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStoreFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gDownload)).BeginInit();
            this.gDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDownload.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gProgress)).BeginInit();
            this.gProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControl)).BeginInit();
            this.gControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gStoreToDB
            // 
            this.gStoreToDB.Controls.Add(this.lStoreDbErr);
            this.gStoreToDB.Controls.Add(this.lAtDB);
            this.gStoreToDB.Controls.Add(this.pbStoreDB);
            this.gStoreToDB.Controls.Add(this.lStoreDbStoreData);
            this.gStoreToDB.Controls.Add(this.lStoreDbEstTime);
            this.gStoreToDB.Controls.Add(this.lStoreDbData);
            this.gStoreToDB.Controls.Add(this.labelControl5);
            this.gStoreToDB.Controls.Add(this.labelControl2);
            this.gStoreToDB.Controls.Add(this.labelControl1);
            this.gStoreToDB.Location = new System.Drawing.Point(3, 224);
            this.gStoreToDB.Name = "gStoreToDB";
            this.gStoreToDB.Size = new System.Drawing.Size(271, 103);
            this.gStoreToDB.TabIndex = 8;
            this.gStoreToDB.Text = "Store to DB";
            // 
            // lStoreDbErr
            // 
            this.lStoreDbErr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreDbErr.Location = new System.Drawing.Point(137, 85);
            this.lStoreDbErr.Name = "lStoreDbErr";
            this.lStoreDbErr.Size = new System.Drawing.Size(6, 13);
            this.lStoreDbErr.TabIndex = 8;
            this.lStoreDbErr.Text = "0";
            // 
            // lAtDB
            // 
            this.lAtDB.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lAtDB.Appearance.Options.UseTextOptions = true;
            this.lAtDB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lAtDB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lAtDB.Location = new System.Drawing.Point(5, 85);
            this.lAtDB.Name = "lAtDB";
            this.lAtDB.Size = new System.Drawing.Size(126, 13);
            this.lAtDB.TabIndex = 7;
            this.lAtDB.Text = "Already at DB:";
            // 
            // pbStoreDB
            // 
            this.pbStoreDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.pbStoreDB.Location = new System.Drawing.Point(5, 44);
            this.pbStoreDB.Name = "pbStoreDB";
            this.pbStoreDB.Size = new System.Drawing.Size(261, 18);
            this.pbStoreDB.TabIndex = 0;
            // 
            // lStoreDbStoreData
            // 
            this.lStoreDbStoreData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreDbStoreData.Location = new System.Drawing.Point(205, 25);
            this.lStoreDbStoreData.Name = "lStoreDbStoreData";
            this.lStoreDbStoreData.Size = new System.Drawing.Size(6, 13);
            this.lStoreDbStoreData.TabIndex = 4;
            this.lStoreDbStoreData.Text = "0";
            // 
            // lStoreDbEstTime
            // 
            this.lStoreDbEstTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreDbEstTime.Location = new System.Drawing.Point(137, 68);
            this.lStoreDbEstTime.Name = "lStoreDbEstTime";
            this.lStoreDbEstTime.Size = new System.Drawing.Size(44, 13);
            this.lStoreDbEstTime.TabIndex = 6;
            this.lStoreDbEstTime.Text = "00:00:00";
            // 
            // lStoreDbData
            // 
            this.lStoreDbData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreDbData.Location = new System.Drawing.Point(71, 25);
            this.lStoreDbData.Name = "lStoreDbData";
            this.lStoreDbData.Size = new System.Drawing.Size(6, 13);
            this.lStoreDbData.TabIndex = 3;
            this.lStoreDbData.Text = "0";
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(5, 68);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(126, 13);
            this.labelControl5.TabIndex = 5;
            this.labelControl5.Text = "Estimated Time:";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(113, 25);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(86, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Stored Data:";
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(5, 25);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Data:";
            // 
            // gStoreToFile
            // 
            this.gStoreToFile.Controls.Add(this.lStoreFileErr);
            this.gStoreToFile.Controls.Add(this.labelControl4);
            this.gStoreToFile.Controls.Add(this.pbStoreFile);
            this.gStoreToFile.Controls.Add(this.lStoreFileStoreData);
            this.gStoreToFile.Controls.Add(this.lStoreFileEstTime);
            this.gStoreToFile.Controls.Add(this.lStoreFileData);
            this.gStoreToFile.Controls.Add(this.labelControl9);
            this.gStoreToFile.Controls.Add(this.labelControl10);
            this.gStoreToFile.Controls.Add(this.labelControl11);
            this.gStoreToFile.Location = new System.Drawing.Point(280, 224);
            this.gStoreToFile.Name = "gStoreToFile";
            this.gStoreToFile.Size = new System.Drawing.Size(271, 103);
            this.gStoreToFile.TabIndex = 9;
            this.gStoreToFile.Text = "Store to File";
            // 
            // lStoreFileErr
            // 
            this.lStoreFileErr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreFileErr.Location = new System.Drawing.Point(137, 85);
            this.lStoreFileErr.Name = "lStoreFileErr";
            this.lStoreFileErr.Size = new System.Drawing.Size(6, 13);
            this.lStoreFileErr.TabIndex = 8;
            this.lStoreFileErr.Text = "0";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(5, 85);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(126, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Error:";
            // 
            // pbStoreFile
            // 
            this.pbStoreFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.pbStoreFile.Location = new System.Drawing.Point(5, 44);
            this.pbStoreFile.Name = "pbStoreFile";
            this.pbStoreFile.Size = new System.Drawing.Size(261, 18);
            this.pbStoreFile.TabIndex = 0;
            // 
            // lStoreFileStoreData
            // 
            this.lStoreFileStoreData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreFileStoreData.Location = new System.Drawing.Point(205, 25);
            this.lStoreFileStoreData.Name = "lStoreFileStoreData";
            this.lStoreFileStoreData.Size = new System.Drawing.Size(6, 13);
            this.lStoreFileStoreData.TabIndex = 4;
            this.lStoreFileStoreData.Text = "0";
            // 
            // lStoreFileEstTime
            // 
            this.lStoreFileEstTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreFileEstTime.Location = new System.Drawing.Point(137, 68);
            this.lStoreFileEstTime.Name = "lStoreFileEstTime";
            this.lStoreFileEstTime.Size = new System.Drawing.Size(44, 13);
            this.lStoreFileEstTime.TabIndex = 6;
            this.lStoreFileEstTime.Text = "00:00:00";
            // 
            // lStoreFileData
            // 
            this.lStoreFileData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lStoreFileData.Location = new System.Drawing.Point(71, 25);
            this.lStoreFileData.Name = "lStoreFileData";
            this.lStoreFileData.Size = new System.Drawing.Size(6, 13);
            this.lStoreFileData.TabIndex = 3;
            this.lStoreFileData.Text = "0";
            // 
            // labelControl9
            // 
            this.labelControl9.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Location = new System.Drawing.Point(5, 68);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(126, 13);
            this.labelControl9.TabIndex = 5;
            this.labelControl9.Text = "Estimated Time:";
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(113, 25);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(86, 13);
            this.labelControl10.TabIndex = 2;
            this.labelControl10.Text = "Stored Data:";
            // 
            // labelControl11
            // 
            this.labelControl11.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl11.Location = new System.Drawing.Point(38, 25);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(27, 13);
            this.labelControl11.TabIndex = 1;
            this.labelControl11.Text = "Data:";
            // 
            // gDownload
            // 
            this.gDownload.Controls.Add(this.lDownloadBr);
            this.gDownload.Controls.Add(this.labelControl19);
            this.gDownload.Controls.Add(this.lDownloadEr);
            this.gDownload.Controls.Add(this.labelControl17);
            this.gDownload.Controls.Add(this.lDownloadTs);
            this.gDownload.Controls.Add(this.labelControl6);
            this.gDownload.Controls.Add(this.pbDownload);
            this.gDownload.Controls.Add(this.lDownloadDownloaded);
            this.gDownload.Controls.Add(this.lDownloadEst);
            this.gDownload.Controls.Add(this.lDownloadData);
            this.gDownload.Controls.Add(this.labelControl13);
            this.gDownload.Controls.Add(this.labelControl14);
            this.gDownload.Controls.Add(this.labelControl15);
            this.gDownload.Location = new System.Drawing.Point(3, 74);
            this.gDownload.Name = "gDownload";
            this.gDownload.Size = new System.Drawing.Size(271, 144);
            this.gDownload.TabIndex = 10;
            this.gDownload.Text = "Download";
            // 
            // lDownloadBr
            // 
            this.lDownloadBr.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadBr.Location = new System.Drawing.Point(137, 123);
            this.lDownloadBr.Name = "lDownloadBr";
            this.lDownloadBr.Size = new System.Drawing.Size(6, 13);
            this.lDownloadBr.TabIndex = 12;
            this.lDownloadBr.Text = "0";
            // 
            // labelControl19
            // 
            this.labelControl19.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl19.Location = new System.Drawing.Point(5, 123);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(126, 13);
            this.labelControl19.TabIndex = 11;
            this.labelControl19.Text = "Bad records:";
            // 
            // lDownloadEr
            // 
            this.lDownloadEr.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadEr.Location = new System.Drawing.Point(137, 104);
            this.lDownloadEr.Name = "lDownloadEr";
            this.lDownloadEr.Size = new System.Drawing.Size(6, 13);
            this.lDownloadEr.TabIndex = 10;
            this.lDownloadEr.Text = "0";
            // 
            // labelControl17
            // 
            this.labelControl17.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl17.Location = new System.Drawing.Point(5, 104);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(126, 13);
            this.labelControl17.TabIndex = 9;
            this.labelControl17.Text = "Empty records:";
            // 
            // lDownloadTs
            // 
            this.lDownloadTs.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadTs.Location = new System.Drawing.Point(137, 85);
            this.lDownloadTs.Name = "lDownloadTs";
            this.lDownloadTs.Size = new System.Drawing.Size(6, 13);
            this.lDownloadTs.TabIndex = 8;
            this.lDownloadTs.Text = "0";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(5, 85);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(126, 13);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "Transfer speed:";
            // 
            // pbDownload
            // 
            this.pbDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDownload.Location = new System.Drawing.Point(5, 44);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(261, 18);
            this.pbDownload.TabIndex = 0;
            // 
            // lDownloadDownloaded
            // 
            this.lDownloadDownloaded.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadDownloaded.Location = new System.Drawing.Point(205, 25);
            this.lDownloadDownloaded.Name = "lDownloadDownloaded";
            this.lDownloadDownloaded.Size = new System.Drawing.Size(6, 13);
            this.lDownloadDownloaded.TabIndex = 4;
            this.lDownloadDownloaded.Text = "0";
            // 
            // lDownloadEst
            // 
            this.lDownloadEst.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadEst.Location = new System.Drawing.Point(137, 68);
            this.lDownloadEst.Name = "lDownloadEst";
            this.lDownloadEst.Size = new System.Drawing.Size(44, 13);
            this.lDownloadEst.TabIndex = 6;
            this.lDownloadEst.Text = "00:00:00";
            // 
            // lDownloadData
            // 
            this.lDownloadData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lDownloadData.Location = new System.Drawing.Point(71, 25);
            this.lDownloadData.Name = "lDownloadData";
            this.lDownloadData.Size = new System.Drawing.Size(6, 13);
            this.lDownloadData.TabIndex = 3;
            this.lDownloadData.Text = "0";
            // 
            // labelControl13
            // 
            this.labelControl13.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl13.Location = new System.Drawing.Point(5, 68);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(126, 13);
            this.labelControl13.TabIndex = 5;
            this.labelControl13.Text = "Estimated Time:";
            // 
            // labelControl14
            // 
            this.labelControl14.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl14.Location = new System.Drawing.Point(113, 25);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(86, 13);
            this.labelControl14.TabIndex = 2;
            this.labelControl14.Text = "Downloaded:";
            // 
            // labelControl15
            // 
            this.labelControl15.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.Location = new System.Drawing.Point(38, 25);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(27, 13);
            this.labelControl15.TabIndex = 1;
            this.labelControl15.Text = "Data:";
            // 
            // gProgress
            // 
            this.gProgress.Controls.Add(this.pbProgress2);
            this.gProgress.Controls.Add(this.pbProgress);
            this.gProgress.Controls.Add(this.lProgressOperation);
            this.gProgress.Location = new System.Drawing.Point(3, 3);
            this.gProgress.Name = "gProgress";
            this.gProgress.Size = new System.Drawing.Size(271, 65);
            this.gProgress.TabIndex = 11;
            this.gProgress.Text = "Progress";
            // 
            // pbProgress2
            // 
            this.pbProgress2.EditValue = 0;
            this.pbProgress2.Location = new System.Drawing.Point(5, 42);
            this.pbProgress2.Name = "pbProgress2";
            this.pbProgress2.Size = new System.Drawing.Size(261, 18);
            this.pbProgress2.TabIndex = 13;
            this.pbProgress2.Visible = false;
            // 
            // pbProgress
            // 
            this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProgress.Location = new System.Drawing.Point(5, 42);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(261, 18);
            this.pbProgress.TabIndex = 0;
            // 
            // lProgressOperation
            // 
            this.lProgressOperation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lProgressOperation.Appearance.Options.UseTextOptions = true;
            this.lProgressOperation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lProgressOperation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lProgressOperation.Location = new System.Drawing.Point(5, 25);
            this.lProgressOperation.Name = "lProgressOperation";
            this.lProgressOperation.Size = new System.Drawing.Size(261, 13);
            this.lProgressOperation.TabIndex = 2;
            this.lProgressOperation.Text = "Operation: None";
            // 
            // gControl
            // 
            this.gControl.Controls.Add(this.bControlCancel);
            this.gControl.Controls.Add(this.bControlSkip);
            this.gControl.Location = new System.Drawing.Point(3, 333);
            this.gControl.Name = "gControl";
            this.gControl.ShowCaption = false;
            this.gControl.Size = new System.Drawing.Size(271, 32);
            this.gControl.TabIndex = 12;
            this.gControl.Text = "Control";
            // 
            // bControlCancel
            // 
            this.bControlCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bControlCancel.Location = new System.Drawing.Point(176, 5);
            this.bControlCancel.Name = "bControlCancel";
            this.bControlCancel.Size = new System.Drawing.Size(90, 23);
            this.bControlCancel.TabIndex = 34;
            this.bControlCancel.Text = "Cancel";
            // 
            // bControlSkip
            // 
            this.bControlSkip.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bControlSkip.Location = new System.Drawing.Point(5, 5);
            this.bControlSkip.Name = "bControlSkip";
            this.bControlSkip.Size = new System.Drawing.Size(90, 23);
            this.bControlSkip.TabIndex = 33;
            this.bControlSkip.Text = "Skip archive";
            // 
            // DownloadProgressItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gControl);
            this.Controls.Add(this.gProgress);
            this.Controls.Add(this.gDownload);
            this.Controls.Add(this.gStoreToFile);
            this.Controls.Add(this.gStoreToDB);
            this.Name = "DownloadProgressItem";
            this.Size = new System.Drawing.Size(558, 371);
            ((System.ComponentModel.ISupportInitialize)(this.gStoreToDB)).EndInit();
            this.gStoreToDB.ResumeLayout(false);
            this.gStoreToDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStoreDB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gStoreToFile)).EndInit();
            this.gStoreToFile.ResumeLayout(false);
            this.gStoreToFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStoreFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gDownload)).EndInit();
            this.gDownload.ResumeLayout(false);
            this.gDownload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDownload.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gProgress)).EndInit();
            this.gProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControl)).EndInit();
            this.gControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lAtDB;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.GroupControl gControl;
        public DevExpress.XtraEditors.SimpleButton bControlSkip;
        public DevExpress.XtraEditors.SimpleButton bControlCancel;
        public DevExpress.XtraEditors.GroupControl gStoreToDB;
        public DevExpress.XtraEditors.LabelControl lStoreDbErr;
        public DevExpress.XtraEditors.ProgressBarControl pbStoreDB;
        public DevExpress.XtraEditors.LabelControl lStoreDbStoreData;
        public DevExpress.XtraEditors.LabelControl lStoreDbEstTime;
        public DevExpress.XtraEditors.LabelControl lStoreDbData;
        public DevExpress.XtraEditors.GroupControl gStoreToFile;
        public DevExpress.XtraEditors.LabelControl lStoreFileErr;
        public DevExpress.XtraEditors.ProgressBarControl pbStoreFile;
        public DevExpress.XtraEditors.LabelControl lStoreFileStoreData;
        public DevExpress.XtraEditors.LabelControl lStoreFileEstTime;
        public DevExpress.XtraEditors.LabelControl lStoreFileData;
        public DevExpress.XtraEditors.GroupControl gDownload;
        public DevExpress.XtraEditors.LabelControl lDownloadTs;
        public DevExpress.XtraEditors.ProgressBarControl pbDownload;
        public DevExpress.XtraEditors.LabelControl lDownloadDownloaded;
        public DevExpress.XtraEditors.LabelControl lDownloadEst;
        public DevExpress.XtraEditors.LabelControl lDownloadData;
        public DevExpress.XtraEditors.LabelControl lDownloadBr;
        public DevExpress.XtraEditors.LabelControl lDownloadEr;
        public DevExpress.XtraEditors.GroupControl gProgress;
        public DevExpress.XtraEditors.ProgressBarControl pbProgress;
        public DevExpress.XtraEditors.LabelControl lProgressOperation;
        public DevExpress.XtraEditors.MarqueeProgressBarControl pbProgress2;
    }
}
