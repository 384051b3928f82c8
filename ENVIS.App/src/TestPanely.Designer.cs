using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
namespace ENVIS.App
{
    public class TestPanely : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private BarManager barManager1;
        private BarButtonItem barButtonItem1;
        private DockPanel panelContainer1;
        private DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraEditors.XtraUserControl xtraUserControl1;
        private DockPanel dockPanel11;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;
        private DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraEditors.XtraUserControl xtraUserControl2;
        private DockPanel dockPanel3;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraEditors.XtraUserControl xtraUserControl3;
        private DevExpress.XtraBars.Docking.DockManager dockManager13;
        private DevExpress.XtraBars.Docking.DockManager dockManager11;
        private DockPanel dockPanel12;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel5_Container;
        private DockPanel dockPanel13;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel6_Container;
        private DevExpress.XtraBars.Docking.DockManager dockManager12;
        private DockPanel dockPanel31;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
        private DockPanel dockPanel32;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer5;
        private DockPanel dockPanel33;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer6;
        private DockPanel panelContainer11;
        private DockPanel panelContainer12;
        private DockPanel dockPanel21;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DockPanel dockPanel22;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private DockPanel dockPanel23;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private Bar bar1;
        private DevExpress.XtraBars.BarCheckItem bch11;
        private DevExpress.XtraBars.BarCheckItem bch12;
        private DevExpress.XtraBars.BarCheckItem bch13;
        private DevExpress.XtraBars.BarCheckItem bch21;
        private DevExpress.XtraBars.BarCheckItem bch22;
        private DevExpress.XtraBars.BarCheckItem bch23;
        private DevExpress.XtraBars.BarCheckItem bch31;
        private DevExpress.XtraBars.BarCheckItem bch32;
        private DevExpress.XtraBars.BarCheckItem bch33;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarCheckItem bch1;
        private DevExpress.XtraBars.BarCheckItem bch2;
        private DevExpress.XtraBars.BarCheckItem bch3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraUserControl3 = new DevExpress.XtraEditors.XtraUserControl();
            this.dockPanel33 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer6 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel32 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel31 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraUserControl1 = new DevExpress.XtraEditors.XtraUserControl();
            this.panelContainer11 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel11 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel12 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel5_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel13 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel6_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraUserControl2 = new DevExpress.XtraEditors.XtraUserControl();
            this.panelContainer12 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel21 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel22 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel23 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bch11 = new DevExpress.XtraBars.BarCheckItem();
            this.bch12 = new DevExpress.XtraBars.BarCheckItem();
            this.bch13 = new DevExpress.XtraBars.BarCheckItem();
            this.bch21 = new DevExpress.XtraBars.BarCheckItem();
            this.bch22 = new DevExpress.XtraBars.BarCheckItem();
            this.bch23 = new DevExpress.XtraBars.BarCheckItem();
            this.bch31 = new DevExpress.XtraBars.BarCheckItem();
            this.bch32 = new DevExpress.XtraBars.BarCheckItem();
            this.bch33 = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.bch1 = new DevExpress.XtraBars.BarCheckItem();
            this.bch2 = new DevExpress.XtraBars.BarCheckItem();
            this.bch3 = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager13 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.dockManager11 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockManager12 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dockPanel3.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.xtraUserControl3.SuspendLayout();
            this.dockPanel33.SuspendLayout();
            this.dockPanel32.SuspendLayout();
            this.dockPanel31.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.xtraUserControl1.SuspendLayout();
            this.panelContainer11.SuspendLayout();
            this.dockPanel11.SuspendLayout();
            this.dockPanel12.SuspendLayout();
            this.dockPanel13.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.xtraUserControl2.SuspendLayout();
            this.panelContainer12.SuspendLayout();
            this.dockPanel21.SuspendLayout();
            this.dockPanel22.SuspendLayout();
            this.dockPanel23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager12)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager1.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager11_ClosedPanel);
            this.dockManager1.UnregisterDockPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager1_UnregisterDockPanel);
            this.dockManager1.RegisterDockPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager1_RegisterDockPanel);
            this.dockManager1.ClosingPanel += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dockManager1_ClosingPanel);
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.dockPanel3;
            this.panelContainer1.Controls.Add(this.dockPanel1);
            this.panelContainer1.Controls.Add(this.dockPanel2);
            this.panelContainer1.Controls.Add(this.dockPanel3);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("4e31d480-817b-4caa-86f1-e13c65964e20");
            this.panelContainer1.Location = new System.Drawing.Point(0, 22);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 545);
            this.panelContainer1.Size = new System.Drawing.Size(852, 545);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.Text = "panelContainer1";
            // 
            // dockPanel3
            // 
            this.dockPanel3.Controls.Add(this.dockPanel3_Container);
            this.dockPanel3.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel3.ID = new System.Guid("920c0be7-b323-4ed0-a463-6cfc539b0706");
            this.dockPanel3.Location = new System.Drawing.Point(4, 23);
            this.dockPanel3.Name = "dockPanel3";
            this.dockPanel3.OriginalSize = new System.Drawing.Size(846, 493);
            this.dockPanel3.Size = new System.Drawing.Size(844, 491);
            this.dockPanel3.Text = "dockPanel3";
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.xtraUserControl3);
            this.dockPanel3_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(844, 491);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // xtraUserControl3
            // 
            this.xtraUserControl3.Controls.Add(this.dockPanel33);
            this.xtraUserControl3.Controls.Add(this.dockPanel32);
            this.xtraUserControl3.Controls.Add(this.dockPanel31);
            this.xtraUserControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraUserControl3.Location = new System.Drawing.Point(0, 0);
            this.xtraUserControl3.Name = "xtraUserControl3";
            this.xtraUserControl3.Size = new System.Drawing.Size(844, 491);
            this.xtraUserControl3.TabIndex = 0;
            // 
            // dockPanel33
            // 
            this.dockPanel33.Controls.Add(this.controlContainer6);
            this.dockPanel33.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel33.ID = new System.Guid("41b79ecf-451b-47e2-8aaf-ec4f81ee02fd");
            this.dockPanel33.Location = new System.Drawing.Point(0, 353);
            this.dockPanel33.Name = "dockPanel33";
            this.dockPanel33.OriginalSize = new System.Drawing.Size(840, 158);
            this.dockPanel33.Size = new System.Drawing.Size(844, 138);
            this.dockPanel33.Text = "dockPanel33";
            // 
            // controlContainer6
            // 
            this.controlContainer6.Location = new System.Drawing.Point(4, 23);
            this.controlContainer6.Name = "controlContainer6";
            this.controlContainer6.Size = new System.Drawing.Size(836, 111);
            this.controlContainer6.TabIndex = 0;
            // 
            // dockPanel32
            // 
            this.dockPanel32.Controls.Add(this.controlContainer5);
            this.dockPanel32.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockPanel32.ID = new System.Guid("7500a566-33db-46f0-86ca-86413d8198db");
            this.dockPanel32.Location = new System.Drawing.Point(0, 200);
            this.dockPanel32.Name = "dockPanel32";
            this.dockPanel32.OriginalSize = new System.Drawing.Size(200, 153);
            this.dockPanel32.Size = new System.Drawing.Size(844, 153);
            this.dockPanel32.Text = "dockPanel32";
            // 
            // controlContainer5
            // 
            this.controlContainer5.Location = new System.Drawing.Point(4, 23);
            this.controlContainer5.Name = "controlContainer5";
            this.controlContainer5.Size = new System.Drawing.Size(836, 126);
            this.controlContainer5.TabIndex = 0;
            // 
            // dockPanel31
            // 
            this.dockPanel31.Controls.Add(this.controlContainer4);
            this.dockPanel31.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockPanel31.FloatVertical = true;
            this.dockPanel31.ID = new System.Guid("dad96080-c40d-404d-8061-dd92574b64a5");
            this.dockPanel31.Location = new System.Drawing.Point(0, 0);
            this.dockPanel31.Name = "dockPanel31";
            this.dockPanel31.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanel31.Size = new System.Drawing.Size(844, 200);
            this.dockPanel31.Text = "dockPanel31";
            // 
            // controlContainer4
            // 
            this.controlContainer4.Location = new System.Drawing.Point(4, 23);
            this.controlContainer4.Name = "controlContainer4";
            this.controlContainer4.Size = new System.Drawing.Size(836, 173);
            this.controlContainer4.TabIndex = 0;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel1.FloatVertical = true;
            this.dockPanel1.ID = new System.Guid("f8660569-3e00-4f31-afc6-210835f3ab8a");
            this.dockPanel1.Location = new System.Drawing.Point(4, 23);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(846, 493);
            this.dockPanel1.Size = new System.Drawing.Size(844, 491);
            this.dockPanel1.Text = "dockPanel1";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.xtraUserControl1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(844, 491);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // xtraUserControl1
            // 
            this.xtraUserControl1.Controls.Add(this.panelContainer11);
            this.xtraUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraUserControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraUserControl1.Name = "xtraUserControl1";
            this.xtraUserControl1.Size = new System.Drawing.Size(844, 491);
            this.xtraUserControl1.TabIndex = 0;
            // 
            // panelContainer11
            // 
            this.panelContainer11.ActiveChild = this.dockPanel11;
            this.panelContainer11.Controls.Add(this.dockPanel11);
            this.panelContainer11.Controls.Add(this.dockPanel12);
            this.panelContainer11.Controls.Add(this.dockPanel13);
            this.panelContainer11.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.panelContainer11.FloatVertical = true;
            this.panelContainer11.ID = new System.Guid("1ed5da51-359e-46de-b429-3ca600499ecd");
            this.panelContainer11.Location = new System.Drawing.Point(0, 0);
            this.panelContainer11.Name = "panelContainer11";
            this.panelContainer11.OriginalSize = new System.Drawing.Size(200, 297);
            this.panelContainer11.Size = new System.Drawing.Size(844, 297);
            this.panelContainer11.Tabbed = true;
            this.panelContainer11.Text = "panelContainer2";
            // 
            // dockPanel11
            // 
            this.dockPanel11.Controls.Add(this.dockPanel4_Container);
            this.dockPanel11.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel11.FloatVertical = true;
            this.dockPanel11.ID = new System.Guid("f93a353a-1cc9-4ce3-8256-941a25814a09");
            this.dockPanel11.Location = new System.Drawing.Point(4, 23);
            this.dockPanel11.Name = "dockPanel11";
            this.dockPanel11.OriginalSize = new System.Drawing.Size(840, 247);
            this.dockPanel11.Size = new System.Drawing.Size(836, 243);
            this.dockPanel11.Text = "dockPanel11";
            // 
            // dockPanel4_Container
            // 
            this.dockPanel4_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel4_Container.Name = "dockPanel4_Container";
            this.dockPanel4_Container.Size = new System.Drawing.Size(836, 243);
            this.dockPanel4_Container.TabIndex = 0;
            // 
            // dockPanel12
            // 
            this.dockPanel12.Controls.Add(this.dockPanel5_Container);
            this.dockPanel12.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel12.ID = new System.Guid("45d69315-71b3-42ff-9cb6-a1804b905d7c");
            this.dockPanel12.Location = new System.Drawing.Point(4, 23);
            this.dockPanel12.Name = "dockPanel12";
            this.dockPanel12.OriginalSize = new System.Drawing.Size(840, 247);
            this.dockPanel12.Size = new System.Drawing.Size(836, 243);
            this.dockPanel12.Text = "dockPanel12";
            // 
            // dockPanel5_Container
            // 
            this.dockPanel5_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel5_Container.Name = "dockPanel5_Container";
            this.dockPanel5_Container.Size = new System.Drawing.Size(836, 243);
            this.dockPanel5_Container.TabIndex = 0;
            // 
            // dockPanel13
            // 
            this.dockPanel13.Controls.Add(this.dockPanel6_Container);
            this.dockPanel13.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel13.ID = new System.Guid("7679c963-30e5-4bc0-b8d7-bbe009d0a40d");
            this.dockPanel13.Location = new System.Drawing.Point(4, 23);
            this.dockPanel13.Name = "dockPanel13";
            this.dockPanel13.OriginalSize = new System.Drawing.Size(840, 247);
            this.dockPanel13.Size = new System.Drawing.Size(836, 243);
            this.dockPanel13.Text = "dockPanel13";
            // 
            // dockPanel6_Container
            // 
            this.dockPanel6_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel6_Container.Name = "dockPanel6_Container";
            this.dockPanel6_Container.Size = new System.Drawing.Size(836, 243);
            this.dockPanel6_Container.TabIndex = 0;
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel2.ID = new System.Guid("e1a82120-cc5b-4b7f-9166-23a6b9d89164");
            this.dockPanel2.Location = new System.Drawing.Point(4, 23);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.OriginalSize = new System.Drawing.Size(846, 493);
            this.dockPanel2.Size = new System.Drawing.Size(844, 491);
            this.dockPanel2.Text = "dockPanel2";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.xtraUserControl2);
            this.dockPanel2_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(844, 491);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // xtraUserControl2
            // 
            this.xtraUserControl2.Controls.Add(this.panelContainer12);
            this.xtraUserControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraUserControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraUserControl2.Name = "xtraUserControl2";
            this.xtraUserControl2.Size = new System.Drawing.Size(844, 491);
            this.xtraUserControl2.TabIndex = 0;
            // 
            // panelContainer12
            // 
            this.panelContainer12.ActiveChild = this.dockPanel21;
            this.panelContainer12.Controls.Add(this.dockPanel21);
            this.panelContainer12.Controls.Add(this.dockPanel22);
            this.panelContainer12.Controls.Add(this.dockPanel23);
            this.panelContainer12.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer12.FloatVertical = true;
            this.panelContainer12.ID = new System.Guid("1c5c28d6-3f10-4ba5-a624-803e092384e7");
            this.panelContainer12.Location = new System.Drawing.Point(0, 0);
            this.panelContainer12.Name = "panelContainer12";
            this.panelContainer12.OriginalSize = new System.Drawing.Size(200, 498);
            this.panelContainer12.Size = new System.Drawing.Size(844, 491);
            this.panelContainer12.Tabbed = true;
            this.panelContainer12.Text = "panelContainer3";
            // 
            // dockPanel21
            // 
            this.dockPanel21.Controls.Add(this.controlContainer1);
            this.dockPanel21.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel21.ID = new System.Guid("37fa7586-99af-43ac-a7aa-3e434e5151bc");
            this.dockPanel21.Location = new System.Drawing.Point(4, 23);
            this.dockPanel21.Name = "dockPanel21";
            this.dockPanel21.OriginalSize = new System.Drawing.Size(840, 443);
            this.dockPanel21.Size = new System.Drawing.Size(836, 437);
            this.dockPanel21.Text = "dockPanel21";
            // 
            // controlContainer1
            // 
            this.controlContainer1.Location = new System.Drawing.Point(0, 0);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(836, 437);
            this.controlContainer1.TabIndex = 0;
            // 
            // dockPanel22
            // 
            this.dockPanel22.Controls.Add(this.controlContainer2);
            this.dockPanel22.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel22.ID = new System.Guid("d659b3ca-63bf-4f6a-9bf9-78e323250340");
            this.dockPanel22.Location = new System.Drawing.Point(4, 23);
            this.dockPanel22.Name = "dockPanel22";
            this.dockPanel22.OriginalSize = new System.Drawing.Size(840, 443);
            this.dockPanel22.Size = new System.Drawing.Size(836, 437);
            this.dockPanel22.Text = "dockPanel22";
            // 
            // controlContainer2
            // 
            this.controlContainer2.Location = new System.Drawing.Point(0, 0);
            this.controlContainer2.Name = "controlContainer2";
            this.controlContainer2.Size = new System.Drawing.Size(836, 437);
            this.controlContainer2.TabIndex = 0;
            // 
            // dockPanel23
            // 
            this.dockPanel23.Controls.Add(this.controlContainer3);
            this.dockPanel23.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel23.FloatVertical = true;
            this.dockPanel23.ID = new System.Guid("c3cd75d9-2d46-4faf-9e24-26a887e0778b");
            this.dockPanel23.Location = new System.Drawing.Point(4, 23);
            this.dockPanel23.Name = "dockPanel23";
            this.dockPanel23.OriginalSize = new System.Drawing.Size(840, 443);
            this.dockPanel23.Size = new System.Drawing.Size(836, 437);
            this.dockPanel23.Text = "dockPanel23";
            // 
            // controlContainer3
            // 
            this.controlContainer3.Location = new System.Drawing.Point(0, 0);
            this.controlContainer3.Name = "controlContainer3";
            this.controlContainer3.Size = new System.Drawing.Size(836, 437);
            this.controlContainer3.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager13;
            this.barManager1.Form = this;

            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.bch11,
            this.bch12,
            this.bch13,
            this.bch21,
            this.bch22,
            this.bch23,
            this.bch31,
            this.bch32,
            this.bch33,
            this.barStaticItem1,
            this.bch1,
            this.bch2,
            this.bch3,
            this.barButtonItem2});
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 23;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bch11),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch12),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch13),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch21),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch22),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch23),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch31),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch32),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch33),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch1),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch2),
            new DevExpress.XtraBars.LinkPersistInfo(this.bch3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
             this.bar1.OptionsBar.MultiLine = true;
             this.bar1.OptionsBar.UseWholeRow = true;
             this.bar1.Text = "Custom 2";
             // 
             // bch11
             // 
             this.bch11.Caption = "P11";
             this.bch11.Checked = true;
             this.bch11.Id = 9;
             this.bch11.Name = "bch11";
             this.bch11.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch12
             // 
             this.bch12.Caption = "P12";
             this.bch12.Checked = true;
             this.bch12.Id = 10;
             this.bch12.Name = "bch12";
             this.bch12.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch13
             // 
             this.bch13.Caption = "P13";
             this.bch13.Checked = true;
             this.bch13.Id = 11;
             this.bch13.Name = "bch13";
             this.bch13.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch21
             // 
             this.bch21.Caption = "P21";
             this.bch21.Checked = true;
             this.bch21.Id = 12;
             this.bch21.Name = "bch21";
             this.bch21.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch22
             // 
             this.bch22.Caption = "P22";
             this.bch22.Checked = true;
             this.bch22.Id = 13;
             this.bch22.Name = "bch22";
             this.bch22.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch23
             // 
             this.bch23.Caption = "P23";
             this.bch23.Checked = true;
             this.bch23.Id = 14;
             this.bch23.Name = "bch23";
             this.bch23.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch31
             // 
             this.bch31.Caption = "P31";
             this.bch31.Checked = true;
             this.bch31.Id = 15;
             this.bch31.Name = "bch31";
             this.bch31.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch32
             // 
             this.bch32.Caption = "P32";
             this.bch32.Checked = true;
             this.bch32.Id = 16;
             this.bch32.Name = "bch32";
             this.bch32.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch33
             // 
             this.bch33.Caption = "P33";
             this.bch33.Checked = true;
             this.bch33.Id = 17;
             this.bch33.Name = "bch33";
             this.bch33.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // barStaticItem1
             // 
             this.barStaticItem1.Caption = "  ";
             this.barStaticItem1.Id = 18;
             this.barStaticItem1.Name = "barStaticItem1";
             this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
             // 
             // bch1
             // 
             this.bch1.Caption = "P1";
             this.bch1.Checked = true;
             this.bch1.Id = 19;
             this.bch1.Name = "bch1";
             this.bch1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch2
             // 
             this.bch2.Caption = "P2";
             this.bch2.Checked = true;
             this.bch2.Id = 20;
             this.bch2.Name = "bch2";
             this.bch2.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // bch3
             // 
             this.bch3.Caption = "P3";
             this.bch3.Checked = true;
             this.bch3.Id = 21;
             this.bch3.Name = "bch3";
             this.bch3.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bch11_CheckedChanged);
             // 
             // barDockControlTop
             // 
             this.barDockControlTop.CausesValidation = false;
             this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
             this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
             this.barDockControlTop.Size = new System.Drawing.Size(852, 22);
             // 
             // barDockControlBottom
             // 
             this.barDockControlBottom.CausesValidation = false;
             this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
             this.barDockControlBottom.Location = new System.Drawing.Point(0, 567);
             this.barDockControlBottom.Size = new System.Drawing.Size(852, 0);
             // 
             // barDockControlLeft
             // 
             this.barDockControlLeft.CausesValidation = false;
             this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
             this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
             this.barDockControlLeft.Size = new System.Drawing.Size(0, 545);
             // 
             // barDockControlRight
             // 
             this.barDockControlRight.CausesValidation = false;
             this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
             this.barDockControlRight.Location = new System.Drawing.Point(852, 22);
             this.barDockControlRight.Size = new System.Drawing.Size(0, 545);
             // 
             // dockManager13
             // 
             this.dockManager13.Form = this.xtraUserControl3;
             this.dockManager13.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel31,
            this.dockPanel32,
            this.dockPanel33});
             this.dockManager13.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
             this.dockManager13.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager11_ClosedPanel);
             // 
             // barButtonItem1
             // 
             this.barButtonItem1.Caption = "P11";
             this.barButtonItem1.Id = 0;
             this.barButtonItem1.Name = "barButtonItem1";
             // 
             // dockManager11
             // 
             this.dockManager11.Form = this.xtraUserControl1;
             this.dockManager11.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer11});
             this.dockManager11.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
             this.dockManager11.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager11_ClosedPanel);
             // 
             // dockManager12
             // 
             this.dockManager12.Form = this.xtraUserControl2;
             this.dockManager12.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer12});
             this.dockManager12.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
             this.dockManager12.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager11_ClosedPanel);
             // 
             // barButtonItem2
             // 
             this.barButtonItem2.Caption = "Test";
             this.barButtonItem2.Id = 22;
             this.barButtonItem2.Name = "barButtonItem2";
             this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
             // 
             // TestPanely
             // 
             this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.ClientSize = new System.Drawing.Size(852, 567);
             this.Controls.Add(this.panelContainer1);
             this.Controls.Add(this.barDockControlLeft);
             this.Controls.Add(this.barDockControlRight);
             this.Controls.Add(this.barDockControlBottom);
             this.Controls.Add(this.barDockControlTop);
             this.Name = "TestPanely";
             this.Text = "TestPanely";
             ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
             this.panelContainer1.ResumeLayout(false);
             this.dockPanel3.ResumeLayout(false);
             this.dockPanel3_Container.ResumeLayout(false);
             this.xtraUserControl3.ResumeLayout(false);
             this.dockPanel33.ResumeLayout(false);
             this.dockPanel32.ResumeLayout(false);
             this.dockPanel31.ResumeLayout(false);
             this.dockPanel1.ResumeLayout(false);
             this.dockPanel1_Container.ResumeLayout(false);
             this.xtraUserControl1.ResumeLayout(false);
             this.panelContainer11.ResumeLayout(false);
             this.dockPanel11.ResumeLayout(false);
             this.dockPanel12.ResumeLayout(false);
             this.dockPanel13.ResumeLayout(false);
             this.dockPanel2.ResumeLayout(false);
             this.dockPanel2_Container.ResumeLayout(false);
             this.xtraUserControl2.ResumeLayout(false);
             this.panelContainer12.ResumeLayout(false);
             this.dockPanel21.ResumeLayout(false);
             this.dockPanel22.ResumeLayout(false);
             this.dockPanel23.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.dockManager13)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.dockManager11)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.dockManager12)).EndInit();
             this.ResumeLayout(false);
        }

        #endregion
        public TestPanely()
        {
            InitializeComponent();
        }

        private void bch11_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SetPanelV(sender, this.bch11, this.dockPanel11);
            SetPanelV(sender, this.bch12, this.dockPanel12);
            SetPanelV(sender, this.bch13, this.dockPanel13);

            SetPanelV(sender, this.bch21, this.dockPanel21);
            SetPanelV(sender, this.bch22, this.dockPanel22);
            SetPanelV(sender, this.bch23, this.dockPanel23);

            SetPanelV(sender, this.bch31, this.dockPanel31);
            SetPanelV(sender, this.bch32, this.dockPanel32);
            SetPanelV(sender, this.bch33, this.dockPanel33);

            SetPanelV(sender, this.bch1, this.dockPanel1);
            SetPanelV(sender, this.bch2, this.dockPanel2);
            SetPanelV(sender, this.bch3, this.dockPanel3);
            
        }

        private void SetPanelV(object sender, BarCheckItem bch, DockPanel panel)
        {
            if(sender == bch)
            {
                panel.Visibility = bch.Checked ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            }
        }

        private void SetCheckV(DockPanel sender, BarCheckItem bch, DockPanel panel)
        {
            if (sender == panel)
            {
                bch.Checked = panel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible;
            }
        }

        private void dockManager11_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            if (e.Panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Fill)
            {
                e.Panel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            }
            SetCheckV(e.Panel, this.bch11, this.dockPanel11);
            SetCheckV(e.Panel, this.bch12, this.dockPanel12);
            SetCheckV(e.Panel, this.bch13, this.dockPanel13);

            SetCheckV(e.Panel, this.bch21, this.dockPanel21);
            SetCheckV(e.Panel, this.bch22, this.dockPanel22);
            SetCheckV(e.Panel, this.bch23, this.dockPanel23);

            SetCheckV(e.Panel, this.bch31, this.dockPanel31);
            SetCheckV(e.Panel, this.bch32, this.dockPanel32);
            SetCheckV(e.Panel, this.bch33, this.dockPanel33);

            SetCheckV(e.Panel, this.bch1, this.dockPanel1);
            SetCheckV(e.Panel, this.bch2, this.dockPanel2);
            SetCheckV(e.Panel, this.bch3, this.dockPanel3);
        }

        private void dockManager1_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {

        }

        private void dockManager1_UnregisterDockPanel(object sender, DockPanelEventArgs e)
        {
            
        }

        private void dockManager1_RegisterDockPanel(object sender, DockPanelEventArgs e)
        {
            
        }


        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.panelContainer12.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer12.Location = new System.Drawing.Point(3, 25);
            this.panelContainer12.FloatVertical = true;

            this.dockPanel21.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel22.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel23.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
        }
    }
}
