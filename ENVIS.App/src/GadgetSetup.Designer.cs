namespace ENVIS.App
{
    partial class GadgetSetup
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GadgetSetup));
            this.cbGGType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sbAdd = new DevExpress.XtraEditors.SimpleButton();
            this.sbCloseAll = new DevExpress.XtraEditors.SimpleButton();
            this.chkOpen = new DevExpress.XtraEditors.CheckEdit();
            this.sbShowAll = new DevExpress.XtraEditors.SimpleButton();
            this.sbAutoSort = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbGGType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpen.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbGGType
            // 
            resources.ApplyResources(this.cbGGType, "cbGGType");
            this.cbGGType.BackgroundImage = null;
            this.cbGGType.Name = "cbGGType";
            this.cbGGType.Properties.AccessibleDescription = null;
            this.cbGGType.Properties.AccessibleName = null;
            this.cbGGType.Properties.AutoHeight = ((bool)(resources.GetObject("cbGGType.Properties.AutoHeight")));
            this.cbGGType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbGGType.Properties.Buttons"))))});
            this.cbGGType.Properties.Items.AddRange(new object[] {
            resources.GetString("cbGGType.Properties.Items"),
            resources.GetString("cbGGType.Properties.Items1"),
            resources.GetString("cbGGType.Properties.Items2")});
            this.cbGGType.Properties.NullValuePrompt = resources.GetString("cbGGType.Properties.NullValuePrompt");
            this.cbGGType.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbGGType.Properties.NullValuePromptShowForEmptyValue")));
            this.cbGGType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // cbType
            // 
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.BackgroundImage = null;
            this.cbType.EditValue = null;
            this.cbType.Name = "cbType";
            this.cbType.Properties.AccessibleDescription = null;
            this.cbType.Properties.AccessibleName = null;
            this.cbType.Properties.AutoHeight = ((bool)(resources.GetObject("cbType.Properties.AutoHeight")));
            this.cbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbType.Properties.Buttons"))))});
            this.cbType.Properties.NullValuePrompt = resources.GetString("cbType.Properties.NullValuePrompt");
            this.cbType.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbType.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // sbAdd
            // 
            this.sbAdd.AccessibleDescription = null;
            this.sbAdd.AccessibleName = null;
            resources.ApplyResources(this.sbAdd, "sbAdd");
            this.sbAdd.BackgroundImage = null;
            this.sbAdd.Name = "sbAdd";
            this.sbAdd.Click += new System.EventHandler(this.sbAdd_Click);
            // 
            // sbCloseAll
            // 
            this.sbCloseAll.AccessibleDescription = null;
            this.sbCloseAll.AccessibleName = null;
            resources.ApplyResources(this.sbCloseAll, "sbCloseAll");
            this.sbCloseAll.BackgroundImage = null;
            this.sbCloseAll.Name = "sbCloseAll";
            this.sbCloseAll.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // chkOpen
            // 
            resources.ApplyResources(this.chkOpen, "chkOpen");
            this.chkOpen.BackgroundImage = null;
            this.chkOpen.Name = "chkOpen";
            this.chkOpen.Properties.AccessibleDescription = null;
            this.chkOpen.Properties.AccessibleName = null;
            this.chkOpen.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpen.Properties.AutoHeight")));
            this.chkOpen.Properties.Caption = resources.GetString("chkOpen.Properties.Caption");
            this.chkOpen.Properties.DisplayValueChecked = resources.GetString("chkOpen.Properties.DisplayValueChecked");
            this.chkOpen.Properties.DisplayValueGrayed = resources.GetString("chkOpen.Properties.DisplayValueGrayed");
            this.chkOpen.Properties.DisplayValueUnchecked = resources.GetString("chkOpen.Properties.DisplayValueUnchecked");
            // 
            // sbShowAll
            // 
            this.sbShowAll.AccessibleDescription = null;
            this.sbShowAll.AccessibleName = null;
            resources.ApplyResources(this.sbShowAll, "sbShowAll");
            this.sbShowAll.BackgroundImage = null;
            this.sbShowAll.Name = "sbShowAll";
            this.sbShowAll.Click += new System.EventHandler(this.sbShowAll_Click);
            // 
            // sbAutoSort
            // 
            this.sbAutoSort.AccessibleDescription = null;
            this.sbAutoSort.AccessibleName = null;
            resources.ApplyResources(this.sbAutoSort, "sbAutoSort");
            this.sbAutoSort.BackgroundImage = null;
            this.sbAutoSort.Name = "sbAutoSort";
            this.sbAutoSort.Click += new System.EventHandler(this.sbAutoSort_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.TabStop = false;
            // 
            // GadgetSetup
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.sbAutoSort);
            this.Controls.Add(this.sbShowAll);
            this.Controls.Add(this.chkOpen);
            this.Controls.Add(this.sbCloseAll);
            this.Controls.Add(this.sbAdd);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.cbGGType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GadgetSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GadgetSetup_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.cbGGType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpen.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.ComboBoxEdit cbGGType;
        private DevExpress.XtraEditors.ComboBoxEdit cbType;
        private DevExpress.XtraEditors.SimpleButton sbAdd;
        private DevExpress.XtraEditors.SimpleButton sbCloseAll;
        private DevExpress.XtraEditors.CheckEdit chkOpen;
        private DevExpress.XtraEditors.SimpleButton sbShowAll;
        private DevExpress.XtraEditors.SimpleButton sbAutoSort;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
