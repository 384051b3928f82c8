#region Using

using System.Windows.Forms;

#endregion Using

namespace ENVIS.Facade
{
    partial class SaveDBFileForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeFiles = new DevExpress.XtraTreeList.TreeList();
            this.colFile = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection();
            this.lblSelectFile = new DevExpress.XtraEditors.LabelControl();
            this.teSelPath = new DevExpress.XtraEditors.TextEdit();
            this.lblSelPath = new DevExpress.XtraEditors.LabelControl();
            this.lblFile = new DevExpress.XtraEditors.LabelControl();
            this.teFile = new DevExpress.XtraEditors.TextEdit();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.treeFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSelPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // treeFiles
            // 
            this.treeFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeFiles.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colFile});
            this.treeFiles.Location = new System.Drawing.Point(12, 31);
            this.treeFiles.Name = "treeFiles";
            this.treeFiles.OptionsView.AllowGlyphSkinning = true;
            this.treeFiles.OptionsView.ShowColumns = false;
            this.treeFiles.OptionsView.ShowHorzLines = false;
            this.treeFiles.OptionsView.ShowIndicator = false;
            this.treeFiles.OptionsView.ShowVertLines = false;
            this.treeFiles.SelectImageList = this.svgImageCollection1;
            this.treeFiles.Size = new System.Drawing.Size(614, 444);
            this.treeFiles.TabIndex = 1;
            this.treeFiles.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeFiles_BeforeExpand);
            this.treeFiles.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeFiles_BeforeCollapse);
            this.treeFiles.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeFiles_FocusedNodeChanged);
            this.treeFiles.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeFiles_PopupMenuShowing);
            // 
            // colFile
            // 
            this.colFile.Caption = "File";
            this.colFile.FieldName = "File";
            this.colFile.Name = "colFile";
            this.colFile.OptionsColumn.AllowEdit = false;
            this.colFile.OptionsColumn.ReadOnly = true;
            this.colFile.Visible = true;
            this.colFile.VisibleIndex = 0;
            // 
            // lblSelectFile
            // 
            this.lblSelectFile.Location = new System.Drawing.Point(12, 12);
            this.lblSelectFile.Name = "lblSelectFile";
            this.lblSelectFile.Size = new System.Drawing.Size(69, 13);
            this.lblSelectFile.TabIndex = 0;
            this.lblSelectFile.Text = "Select the file:";
            // 
            // teSelPath
            // 
            this.teSelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teSelPath.Location = new System.Drawing.Point(173, 481);
            this.teSelPath.Name = "teSelPath";
            this.teSelPath.Properties.ReadOnly = true;
            this.teSelPath.Size = new System.Drawing.Size(453, 20);
            this.teSelPath.TabIndex = 3;
            // 
            // lblSelPath
            // 
            this.lblSelPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelPath.Location = new System.Drawing.Point(12, 484);
            this.lblSelPath.Name = "lblSelPath";
            this.lblSelPath.Size = new System.Drawing.Size(70, 13);
            this.lblSelPath.TabIndex = 2;
            this.lblSelPath.Text = "Selected path:";
            // 
            // lblFile
            // 
            this.lblFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFile.Location = new System.Drawing.Point(12, 510);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(49, 13);
            this.lblFile.TabIndex = 4;
            this.lblFile.Text = "File name:";
            // 
            // teFile
            // 
            this.teFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teFile.Location = new System.Drawing.Point(173, 507);
            this.teFile.Name = "teFile";
            this.teFile.Size = new System.Drawing.Size(453, 20);
            this.teFile.TabIndex = 5;
            this.teFile.EditValueChanged += new System.EventHandler(this.teFile_EditValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(470, 533);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(551, 533);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // SaveDBFileForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(638, 568);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.teFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblSelPath);
            this.Controls.Add(this.teSelPath);
            this.Controls.Add(this.lblSelectFile);
            this.Controls.Add(this.treeFiles);
            this.MinimumSize = new System.Drawing.Size(320, 200);
            this.Name = "SaveDBFileForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Locate Database Files";
            ((System.ComponentModel.ISupportInitialize)(this.treeFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSelPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFile.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeFiles;
        private DevExpress.XtraEditors.LabelControl lblSelectFile;
        private DevExpress.XtraEditors.TextEdit teSelPath;
        private DevExpress.XtraEditors.LabelControl lblSelPath;
        private DevExpress.XtraEditors.LabelControl lblFile;
        private DevExpress.XtraEditors.TextEdit teFile;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFile;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
    }
}
