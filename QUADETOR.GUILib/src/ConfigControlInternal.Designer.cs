namespace QUADETOR.GUILib
{
  partial class ConfigControlInternal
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
      DevExpress.XtraBars.Navigation.AccordionContextButton accordionContextButton1 = new DevExpress.XtraBars.Navigation.AccordionContextButton();
      DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigControlInternal));
      this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
      this.navC = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement2 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement3 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
      this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
      this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
      this.conC = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
      this.splitContainerControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.navC)).BeginInit();
      this.navC.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.conC)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainerControl1
      // 
      this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
      this.splitContainerControl1.Name = "splitContainerControl1";
      this.splitContainerControl1.Panel1.Controls.Add(this.navC);
      this.splitContainerControl1.Panel1.Controls.Add(this.simpleButton1);
      this.splitContainerControl1.Panel1.Controls.Add(this.spinEdit1);
      this.splitContainerControl1.Panel1.Controls.Add(this.textEdit1);
      this.splitContainerControl1.Panel1.Text = "Panel1";
      this.splitContainerControl1.Panel2.Controls.Add(this.conC);
      this.splitContainerControl1.Panel2.Text = "Panel2";
      this.splitContainerControl1.Size = new System.Drawing.Size(896, 505);
      this.splitContainerControl1.SplitterPosition = 246;
      this.splitContainerControl1.TabIndex = 0;
      // 
      // navC
      // 
      this.navC.Controls.Add(this.checkEdit1);
      this.navC.Dock = System.Windows.Forms.DockStyle.Fill;
      this.navC.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement1});
      this.navC.Location = new System.Drawing.Point(0, 0);
      this.navC.Name = "navC";
      this.navC.OptionsMinimizing.AllowMinimizeMode = DevExpress.Utils.DefaultBoolean.True;
      this.navC.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Fluent;
      this.navC.ShowFilterControl = DevExpress.XtraBars.Navigation.ShowFilterControl.Always;
      this.navC.Size = new System.Drawing.Size(246, 505);
      this.navC.TabIndex = 1;
      this.navC.Text = "accordionControl2";
      // 
      // accordionControlElement1
      // 
      this.accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement2,
            this.accordionControlElement3});
      this.accordionControlElement1.Expanded = true;
      this.accordionControlElement1.Name = "accordionControlElement1";
      this.accordionControlElement1.Text = "Group1";
      // 
      // accordionControlElement2
      // 
      accordionContextButton1.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
      accordionContextButton1.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Center;
      accordionContextButton1.Id = new System.Guid("f0e00c39-c215-4cbd-9bc5-a29a12128dfd");
      accordionContextButton1.ImageOptionsCollection.ItemNormal.ImageUri.Uri = "Add;Size16x16";
      accordionContextButton1.Name = "accordionContextButton1";
      toolTipTitleItem1.Text = "Default ports";
      toolTipItem1.LeftIndent = 6;
      toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
      superToolTip1.Items.Add(toolTipTitleItem1);
      superToolTip1.Items.Add(toolTipItem1);
      accordionContextButton1.SuperTip = superToolTip1;
      accordionContextButton1.Visibility = DevExpress.Utils.ContextItemVisibility.Visible;
      this.accordionControlElement2.ContextButtons.Add(accordionContextButton1);
      this.accordionControlElement2.Name = "accordionControlElement2";
      this.accordionControlElement2.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.accordionControlElement2.Text = "Element2";
      // 
      // accordionControlElement3
      // 
      this.accordionControlElement3.HeaderControl = this.checkEdit1;
      this.accordionControlElement3.Name = "accordionControlElement3";
      this.accordionControlElement3.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.accordionControlElement3.Text = "Element3";
      // 
      // simpleButton1
      // 
      this.simpleButton1.Location = new System.Drawing.Point(140, 102);
      this.simpleButton1.Name = "simpleButton1";
      this.simpleButton1.Size = new System.Drawing.Size(75, 23);
      this.simpleButton1.TabIndex = 9;
      this.simpleButton1.Text = "simpleButton1";
      // 
      // spinEdit1
      // 
      this.spinEdit1.EditValue = new decimal(new int[] {
            11,
            0,
            0,
            65536});
      this.spinEdit1.Location = new System.Drawing.Point(115, 102);
      this.spinEdit1.Name = "spinEdit1";
      this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit1.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.spinEdit1.Properties.IsFloatValue = false;
      this.spinEdit1.Properties.Mask.EditMask = "N00";
      this.spinEdit1.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.spinEdit1.Properties.MinValue = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
      this.spinEdit1.Size = new System.Drawing.Size(100, 20);
      this.spinEdit1.TabIndex = 9;
      // 
      // textEdit1
      // 
      this.textEdit1.Location = new System.Drawing.Point(115, 119);
      this.textEdit1.Name = "textEdit1";
      this.textEdit1.Size = new System.Drawing.Size(100, 20);
      this.textEdit1.TabIndex = 12;
      // 
      // conC
      // 
      this.conC.Dock = System.Windows.Forms.DockStyle.Fill;
      this.conC.Location = new System.Drawing.Point(0, 0);
      this.conC.Name = "conC";
      this.conC.OptionsMinimizing.AllowMinimizeMode = DevExpress.Utils.DefaultBoolean.False;
      this.conC.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Fluent;
      this.conC.ShowFilterControl = DevExpress.XtraBars.Navigation.ShowFilterControl.Always;
      this.conC.Size = new System.Drawing.Size(645, 505);
      this.conC.TabIndex = 0;
      this.conC.Text = "accordionControl1";
      this.conC.UseDirectXPaint = DevExpress.Utils.DefaultBoolean.False;
      // 
      // checkEdit1
      // 
      this.checkEdit1.Location = new System.Drawing.Point(115, 134);
      this.checkEdit1.Name = "checkEdit1";
      this.checkEdit1.Properties.Caption = "checkEdit1 10 20";
      this.checkEdit1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.checkEdit1.Size = new System.Drawing.Size(119, 19);
      this.checkEdit1.TabIndex = 2;
      // 
      // ConfigControlInternal
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainerControl1);
      this.Name = "ConfigControl2";
      this.Size = new System.Drawing.Size(896, 505);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
      this.splitContainerControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.navC)).EndInit();
      this.navC.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.conC)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
    private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
    public DevExpress.XtraBars.Navigation.AccordionControl navC;
    public DevExpress.XtraBars.Navigation.AccordionControl conC;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.SpinEdit spinEdit1;
    private DevExpress.XtraEditors.TextEdit textEdit1;
    private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement2;
    private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement3;
    private DevExpress.XtraEditors.CheckEdit checkEdit1;
  }
}
