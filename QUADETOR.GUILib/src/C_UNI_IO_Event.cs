/*
 * Builds a settings panel whose two-column tree lists property names and values for four events.
 * Each event node holds an event-type row and a control row, and the control row has six parameter
 * rows beneath it. The constructor that takes a device manager and a configuration stores both and
 * reads an integer from the configuration under the key "Archive". Initialize then fills the tree
 * with fixed sample values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
  public class C_UNI_IO_Event : AbstractSettingUniPanel
  {
    int ic;

    /// <summary>
    /// Replaces the designer's fixed English column captions with localized text, so both columns
    /// must already exist when it runs.
    /// </summary>
    private void Translate()
    {
      treeListColumn10.Caption = global::Resources.GlobalTR.ArchiveProperty;
      treeListColumn11.Caption = global::Resources.GlobalTR.Value;
    }
    public C_UNI_IO_Event()
    {
      InitializeComponent();
      // Runs after InitializeComponent because until then the column fields are null.
      Translate();
    }
    public C_UNI_IO_Event(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni)
    {
      this.devM = devM;
      this.uni = uni;
      InitializeComponent();
      Translate();
      ic = uni.GetConfIC("Archive");
    }

    public override string GetName()
    {
      return global::Resources.GlobalTR.InputOutput;
    }

    public override void Initialize(List<AbstractSettingUniPanel> clist)
    {
      string id = devM.ident.ToString();

      // Builds four events, i from 0 to 3, each three levels deep: the event node, its event-type
      // and control children, and six parameter nodes under the control node.
      for (int i = 0; i < 4; i++)
      {
        DevExpress.XtraTreeList.Nodes.TreeListNode nod = list1.AppendNode(new object[] {"E" + i,
          "ULN L1 A < 90 +- 2 5s",
                  }, null);
        // A tag joins a short prefix, an underscore and the event index, so event 2 gives "E_2"
        // and its limit node "LI_2". This keeps every tag unique across the four events.
        nod.Tag = "E_" + i;
        DevExpress.XtraTreeList.Nodes.TreeListNode nodet = list1.AppendNode(new object[] { "Event type", "Active"
                  }, nod);
        nodet.Tag = "ET_" + i;
        DevExpress.XtraTreeList.Nodes.TreeListNode nodec = list1.AppendNode(new object[] { "Control", "ULN L1 < 90% +-2% 5s"
                  }, nod);
        nodec.Tag = "CC_" + i;
        DevExpress.XtraTreeList.Nodes.TreeListNode n = list1.AppendNode(new object[] { "Control quantity", "ULN"
                  }, nodec);
        n.Tag = "CQ_" + i;
        n = list1.AppendNode(new object[] { "Phase", "L1"
                  }, nodec);
        n.Tag = "PH_" + i;
        n = list1.AppendNode(new object[] { "C. quantity type", "Actual"
                  }, nodec);
        n.Tag = "CT_" + i;
        n = list1.AppendNode(new object[] { "Polarity", "Under"
                  }, nodec);
        n.Tag = "PO_" + i;
        // Limit, hysteresis and blocking time are stored as integers, while the other values are
        // strings.
        n = list1.AppendNode(new object[] { "Limit", 90
                  }, nodec);
        n.Tag = "LI_" + i;
        n = list1.AppendNode(new object[] { "Hysteresis", 2
                  }, nodec);
        n.Tag = "HY_" + i;
        n = list1.AppendNode(new object[] { "Blocking time", 5
                  }, nodec);
        n.Tag = "BT_" + i;

      }
    }

    public override void SetToGUI(QUADETOR.Structures.UniversalConfigs uni)
    {
      if (uni == null)
        return;
    }

    
    public override void SetFromGUI(QUADETOR.Structures.UniversalConfigs uni)
    {
      if (uni == null)
        return;
    }



    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on an explicit Dispose call, not from a finalizer,
      // and only if the container was created.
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
      this.list1 = new DevExpress.XtraTreeList.TreeList();
      this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      ((System.ComponentModel.ISupportInitialize)(this.list1)).BeginInit();
      this.SuspendLayout();
      // 
      // list1
      // 
      this.list1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn10,
            this.treeListColumn11});
      this.list1.Location = new System.Drawing.Point(3, 3);
      this.list1.Name = "list1";
      this.list1.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.list1.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.list1.Size = new System.Drawing.Size(370, 290);
      this.list1.TabIndex = 69;
      // 
      // treeListColumn10
      // 
      this.treeListColumn10.Caption = "Archive Property";
      this.treeListColumn10.FieldName = "Archive Property";
      this.treeListColumn10.Name = "treeListColumn10";
      this.treeListColumn10.OptionsColumn.AllowEdit = false;
      this.treeListColumn10.OptionsColumn.ReadOnly = true;
      this.treeListColumn10.Visible = true;
      this.treeListColumn10.VisibleIndex = 0;
      this.treeListColumn10.Width = 170;
      // 
      // treeListColumn11
      // 
      this.treeListColumn11.Caption = "Value";
      this.treeListColumn11.FieldName = "Value";
      this.treeListColumn11.Name = "treeListColumn11";
      this.treeListColumn11.Visible = true;
      this.treeListColumn11.VisibleIndex = 1;
      this.treeListColumn11.Width = 182;
      // 
      // C_UNI_IO_Event
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.list1);
      this.Name = "C_UNI_IO_Event";
      this.Size = new System.Drawing.Size(376, 296);
      ((System.ComponentModel.ISupportInitialize)(this.list1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraTreeList.TreeList list1;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
  }
}
