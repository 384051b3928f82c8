/*
 * Builds a tree of editable settings in the right-hand accordion from the node list held by a
 * UniversalConfigsManager, and keeps those nodes and their editors in step. Initialization runs
 * unim.Init, then SetToGUI and AddElement create one accordion element per node, and one header
 * editor for each node with a style. Each node and its editor point at each other through n.an,
 * n.ac and the editor's Tag. ReadValues loads node values into editors and records originals,
 * edits flow back through ac_EditValueChanged and ChangeValue, and SaveValues commits with
 * SetValue. Manager-side requests arrive through ActionNodeEvent; the GUI flag mutes edit handlers
 * while values are loaded.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
  public partial class ConfigControlInternal : XtraUserControl
  {

    /// <summary>
    /// Owns the node tree that every method here walks; the InitializeUNI overloads fill it through
    /// Init before any element is built.
    /// </summary>
    public UniversalConfigsManager unim = new UniversalConfigsManager();

    /// <summary>
    /// True while InitializeUNI builds and loads the editors, so ac_EditValueChanged ignores the
    /// change events that loading values raises.
    /// </summary>
    private bool GUI;
    /// <summary>
    /// Passes straight through to the split container, letting a caller show only the navigation
    /// panel, only the settings panel, or both.
    /// </summary>
    public SplitPanelVisibility PanelVisibility
    {
      get
      {
        return splitContainerControl1.PanelVisibility;
      }
      set
      {
        splitContainerControl1.PanelVisibility = value;
      }
    }

    public ConfigControlInternal()
    {
      InitializeComponent();
    }
    /// <summary>
    /// The order matters: handlers stay muted while values are loaded. InvokeChange runs before
    /// SetOriginals so that automatic label text is already computed when SetOriginals records it
    /// as the original. Calling this twice subscribes the handlers a second time.
    /// </summary>
    public void InitializeUNI(UniversalConfigs uni, DeviceManager devM)
    {
      GUI = true;

      conC.ExpandStateChanged += ConC_ExpandStateChanged;

      unim.Init(uni, devM);
      unim.ActionNodeEvent += Unim_ActionNodeEvent;
      SetToGUI();

      // Passing true stores each editor's loaded value as the node's original, which later edits
      // are compared against.
      ReadValues(true);
      InvokeChange();
      SetOriginals();
      GUI = false;
    }
    /// <summary>
    /// Same sequence as the other overload, but the manager is filled from a ready-made node list
    /// instead of a config object and device manager.
    /// </summary>
    public void InitializeUNI(List<UniversalConfigsManager.Node> list)
    {
      GUI = true;

      conC.ExpandStateChanged += ConC_ExpandStateChanged;

      unim.Init(list);
      unim.ActionNodeEvent += Unim_ActionNodeEvent;
      SetToGUI();

      ReadValues(true);
      InvokeChange();
      SetOriginals();
      GUI = false;
    }
    /// <summary>
    /// Copies values from the given config into the manager's config, has the manager's dv reread,
    /// then reloads every editor and resets the originals. Edit markers are therefore cleared.
    /// </summary>
    public void UpdateUNI(UniversalConfigs uni)
    {
      unim.uni.UpdateValuesFromConf(uni);
      unim.dv.ReadValues();
      ReadValues(true);
      InvokeChange();
      SetOriginals();
    }
    /// <summary>
    /// SaveValues runs first so that pending edits reach unim.uni before they are copied into the
    /// caller's object.
    /// </summary>
    public void ReadUNI(UniversalConfigs uni)
    {
      SaveValues();
      uni.UpdateValuesFromConf(unim.uni);
    }
    /// <summary>
    /// Parses "name:flag" pairs separated by '|' into clist. A flag of "1" means expanded and
    /// anything else means collapsed, so "A:0|C:1" gives (A,false),(C,true). Entries are appended
    /// and never cleared. A piece with no ':' throws on parts2[1]; that is logged and the remaining
    /// pieces are skipped. The states take effect the next time SetToGUI runs.
    /// </summary>
    public void SetConfigString(string s)
    {
      try
      {
        string[] parts = s.Split('|');
        foreach (string s1 in parts)
        {
          string[] parts2 = s1.Split(':');
          clist.Add(new TupleC<string, bool>(parts2[0], parts2[1] == "1"));
        }
      }
      catch (Exception es)
      {
        Zapamatuj.LogException(es);
      }
    }
    /// <summary>
    /// Writes only the collapsed top-level groups, each as "name:0". For example, with A collapsed,
    /// B expanded and C collapsed the result is "A:0|C:0". Groups that are left out read back as
    /// expanded through getExpanded's default.
    /// </summary>
    public string GetConfigString()
    {
      string r = "";
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        AccordionControlElement el = n.an as AccordionControlElement;
        if (!el.Expanded)
        {
          r += n.name + ":0" + "|";
        }
      }
      // Drops the trailing '|' added after the last entry. An empty result stays empty.
      if (r.Length > 0) r = r.Remove(r.Length - 1);
      return r;
    }
    /// <summary>
    /// Returns the flag of the first clist entry whose name matches, and true for any group that is
    /// not listed.
    /// </summary>
    private bool getExpanded(string name)
    {
      foreach (var t in clist)
      {
        if (t.Item1 == name)
        {
          return t.Item2;
        }
      }
      return true;
    }

    #region UNI mechanizmy
    /// <summary>
    /// Rebuilds the whole settings accordion. Each top-level node becomes a group, and AddElement
    /// recurses into its children. Batching inside BeginUpdate/EndUpdate avoids a redraw per
    /// element.
    /// </summary>
    private void SetToGUI()
    {
      navC.BeginUpdate();
      conC.BeginUpdate();
      // Clearing first means a repeated call replaces the groups instead of appending duplicates.
      // Editors previously added to conC.Controls are not removed here.
      conC.Elements.Clear();
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        AccordionControlElement ahn = new AccordionControlElement();
        ahn.Name = n.name;
        ahn.Text = n.text;
        // Groups start collapsed; their saved states are applied by the deferred step below.
        ahn.Expanded = false;
        n.an = ahn;
        // The parent link set here is what ac_EditValueChanged follows to refresh an automatic
        // label parent.
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          n1.parent = n;
          AddElement(ahn, n1);
        }
        conC.Elements.Add(ahn);
      }

      navC.EndUpdate();
      conC.EndUpdate();

      // The group expand states are applied in a continuation that runs once a roughly 10 ms
      // background task finishes, not inline. The continuation reads clist at that moment, so
      // clist must be filled by then for saved states to take effect.
      Task tz = new Task(new Action(() =>
      {
        System.Threading.Thread.Sleep(10);
      }));
      tz.GetAwaiter().OnCompleted(() =>
      {
        foreach (UniversalConfigsManager.Node n in unim.list)
        {
          AccordionControlElement el = n.an as AccordionControlElement;
          el.Expanded = getExpanded(n.name);
        }
      });
      tz.Start();

    }
    /// <summary>
    /// Creates the element for one node under ahn and links it both ways (n.an and Tag). It adds a
    /// caption context button and, for a styled node, the matching header editor. It then recurses
    /// into the node's children.
    /// </summary>
    private void AddElement(AccordionControlElement ahn, UniversalConfigsManager.Node n)
    {
      AccordionControlElement ae = new AccordionControlElement();
      ae = new AccordionControlElement();
      ae.Name = "Name";
      ae.Text = n.text;
      ahn.Elements.Add(ae);
      n.an = ae;
      ae.Tag = n;
      // Only nodes without children get Item style; nodes with children keep the default group
      // style so they can expand.
      if (n.list.Count == 0) ae.Style = ElementStyle.Item;
      // Left-aligns the header-control slot, appends that template entry to the end of the header
      // template, then removes the template's first entry.
      ae.HeaderTemplate[HeaderElementType.HeaderControl].Alignment = HeaderElementAlignment.Left;
      ae.HeaderTemplate.Add(ae.HeaderTemplate[HeaderElementType.HeaderControl]);
      ae.HeaderTemplate.RemoveAt(0);
      AccordionContextButton acb = new AccordionContextButton();
      acb.Caption = n.textr;
      // Short captions (four characters or fewer) get a fixed narrow width. SetUri later switches
      // this between 25 and 45 depending on whether an icon is shown.
      if (n.textr.Length <= 4) acb.Width = 25;
      acb.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
      acb.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Center;
      acb.Visibility = DevExpress.Utils.ContextItemVisibility.Visible;
      // A non-empty hint adds the "Add" image to the caption button and shows the hint as its
      // tooltip; otherwise the button has caption text only.
      if (!string.IsNullOrEmpty(n.hint))
      {
        acb.ImageOptionsCollection.ItemNormal.ImageUri.Uri = "Add;Size16x16";
        acb.ToolTip = n.hint;
      }
      // This is the only context button added, so SetUri and ReadValues can reach it as
      // ContextButtons[0].
      ae.ContextButtons.Add(acb);

      // Each style below creates one editor, adds it to conC, tags it with the node and stores it
      // in n.ac. Nodes with style None get no editor, and ReadValues, SaveValues and SetOriginals
      // skip them.
      if (n.style != UniversalConfigsManager.NodeStyle.None)
      {
        if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
        {

          ComboBoxEdit ac = new ComboBoxEdit();
          conC.Controls.Add(ac);
          ac.Properties.BeginInit();
          ac.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo));
          // The items come straight from n.values. Depending on valuet, the stored value is either
          // an item's index or the item itself.
          ac.Properties.Items.AddRange(n.values.ToArray());
          // With fixed values the text box is read-only, so only listed items can be chosen.
          if (n.fixedvalues) ac.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
          if (!string.IsNullOrEmpty(n.regex))
          {
            ac.Properties.Mask.MaskType = MaskType.RegEx;
            ac.Properties.Mask.EditMask = n.regex;
          }
          if (!n.enabled) ac.Enabled = false;
          ac.Properties.EndInit();
          ac.Tag = n;
          ac.EditValueChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
        }

        if (n.style == UniversalConfigsManager.NodeStyle.ComboboxImage)
        {

          // Each image combo gets its own SVG collection, sized square from n.imageSize.
          // ChangeStringData later rebuilds this same collection.
          DevExpress.Utils.SvgImageCollection si = new SvgImageCollection();
          si.ImageSize = new Size(n.imageSize, n.imageSize);

          DevExpress.XtraEditors.ImageComboBoxEdit ac = new DevExpress.XtraEditors.ImageComboBoxEdit();
          conC.Controls.Add(ac);
          ac.Properties.BeginInit();
          ac.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo));
          ac.Properties.LargeImages = si;
          // Each value is (display text, int value, optional SVG bytes). An entry with bytes gets
          // the image just added, at index si.Count - 1; an entry without bytes gets image index
          // -1.
          foreach (TupleC<string, int, object> ts in n.values)
          {
            if (ts.Item3 != null)
            {
              using (var stream = new System.IO.MemoryStream((byte[])ts.Item3))
                si.Add(new DevExpress.Utils.Svg.SvgImage(stream));

              ac.Properties.Items.Add(ts.Item1, ts.Item2, si.Count - 1);
            }
            else
            {
              ac.Properties.Items.Add(ts.Item1, ts.Item2, -1);
            }
          }
          if (n.fixedvalues) ac.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          // Zero width or height keeps the editor's default size. A custom height needs AutoHeight
          // turned off to take effect.
          if (n.width != 0) ac.Width =n.width;
          if (n.height != 0)
          {
            ac.Properties.AutoHeight = false;
            ac.Height = n.height;
          }

          if (!n.enabled) ac.Enabled = false;
          ac.Properties.EndInit();
          ac.Tag = n;
          ac.EditValueChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
        }

        if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
        {
          DevExpress.XtraEditors.SpinEdit ac = new DevExpress.XtraEditors.SpinEdit();
          conC.Controls.Add(ac);
          ac.Properties.BeginInit();
          ac.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo));
          // Step, limits and the integer-only mask come from the node. The "N00" mask shows whole
          // numbers when floatValue is false.
          ac.Properties.Increment = (decimal)n.increment;
          if (!n.floatValue)
          {
            ac.Properties.IsFloatValue = false;
            ac.Properties.Mask.EditMask = "N00";
          }
          ac.Properties.MaxValue = (decimal)n.max;
          ac.Properties.MinValue = (decimal)n.min;
          if (!n.enabled) ac.Enabled = false;
          ac.Properties.EndInit();
          ac.Tag = n;
          ac.EditValueChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
        }

        if (n.style == UniversalConfigsManager.NodeStyle.CheckBox)
        {
          CheckEdit ac = new CheckEdit();
          conC.Controls.Add(ac);
          ac.Properties.BeginInit();
          ac.Properties.Caption = n.textc;
          ac.RightToLeft = RightToLeft.Yes;
          if (!n.enabled) ac.Enabled = false;
          ac.Properties.EndInit();
          ac.Tag = n;
          ac.EditValueChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
        }

        if (n.style == UniversalConfigsManager.NodeStyle.Text)
        {
          TextEdit ac = new TextEdit();
          conC.Controls.Add(ac);
          ac.Properties.BeginInit();
          if (!string.IsNullOrEmpty(n.regex))
          {
            ac.Properties.Mask.MaskType = MaskType.RegEx;
            ac.Properties.Mask.EditMask = n.regex;
          }
          if (!n.enabled) ac.Enabled = false;
          ac.Properties.EndInit();
          ac.Tag = n;
          ac.EditValueChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
        }

        if (n.style == UniversalConfigsManager.NodeStyle.Label)
        {
          LabelControl ac = new LabelControl();
          conC.Controls.Add(ac);
          // If the value cannot be read as a string, the label shows fixed placeholder text
          // instead of failing the build.
          try
          {
            ac.Text = n.GetValue<string>();
          }
          catch
          {
            ac.Text = "0000000000000000";
          }
          ac.Tag = n;
          // Only labels marked labelChange report text changes to ac_EditValueChanged; other
          // labels are display-only.
          if (n.labelChange) ac.TextChanged += ac_EditValueChanged;

          ae.HeaderControl = ac;
          n.ac = ac;
          ac.BackColor = Color.Transparent;
        }

        // Button and ButtonAsk share one editor. Its click goes to Sb_Click, which forwards it to
        // the node.
        if (n.style == UniversalConfigsManager.NodeStyle.Button || n.style == UniversalConfigsManager.NodeStyle.ButtonAsk)
        {
          SimpleButton ac = new SimpleButton();
          conC.Controls.Add(ac);
          ac.Click += Sb_Click;
          ac.Text = n.textc;
          ac.Tag = n;
          if (!n.enabled) ac.Enabled = false;

          ae.HeaderControl = ac;
          n.ac = ac;
        }
      }

      // A node with children starts in its own expanded state, and its children are built under
      // its element with their parent link set.
      if (n.list.Count != 0)
      {
        ae.Expanded = n.expanded;


        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          n1.parent = n;
          AddElement(ae, n1);
        }
      }
    }
    /// <summary>
    /// Records the current text of labels marked labelChange or labelAutomatic as their original,
    /// shows it as the hint and clears any edit icon. Other styles get their originals in
    /// ReadValues and SaveValues.
    /// </summary>
    private void SetOriginals()
    {
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        SetOriginals(n);
      }
    }
    private void SetOriginals(UniversalConfigsManager.Node n)
    {
      if (n.ac != null)
      {

        AccordionControlElement ae = n.an as AccordionControlElement;
        if (n.style == UniversalConfigsManager.NodeStyle.Label)
        {
          if (n.labelChange || n.labelAutomatic)
          {
            LabelControl ac = n.ac as LabelControl;
            n.originalValue = ac.Text;
            ae.Hint = ac.Text;
            SetUri(ae, "");
          }
        }
      }
      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          SetOriginals(n1);
        }
      }
    }
    /// <summary>
    /// Calls each node's InvokeChange depth-first, children after their parent. Automatic labels
    /// are refreshed after their children, so they reflect the children's current editor values.
    /// </summary>
    private void InvokeChange()
    {
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        InvokeChange(n);
      }
    }
    private void InvokeChange(UniversalConfigsManager.Node n)
    {
      n.InvokeChange();

      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          InvokeChange(n1);
        }
      }
      // An automatic label's text is rebuilt from its children's editors through GetAutomaticText.
      if (n.style == UniversalConfigsManager.NodeStyle.Label && n.labelAutomatic)
      {
        LabelControl ac = n.ac as LabelControl;
        ac.Text = GetAutomaticText(n);
      }
    }
    /// <summary>
    /// Loads every node's value into its editor, including all descendants.
    /// </summary>
    private void ReadValues(bool original)
    {
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        ReadValues(n, original, true);
      }
    }
    /// <summary>
    /// Commits every editor's value into its node with SetValue. Each committed value becomes the
    /// new original and the edit icons are cleared.
    /// </summary>
    public void SaveValues()
    {
      foreach (UniversalConfigsManager.Node n in unim.list)
      {
        SaveValues(n);
      }
    }
    /// <summary>
    /// For each style, reads the node's value into the editor. When original is true it also stores
    /// originalIndex or originalValue, copies the value into the element hint and clears the edit
    /// icon. Failures are logged per node and do not stop the walk. children is false only for
    /// AutomaticRead, which refreshes a single node.
    /// </summary>
    private void ReadValues(UniversalConfigsManager.Node n, bool original, bool children)
    {
      if (n.ac != null)
      {
        AccordionControlElement ae = n.an as AccordionControlElement;

        if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
        {
          try
          {
            DevExpress.XtraEditors.ComboBoxEdit ac = n.ac as ComboBoxEdit;

            // Index and NameIndex nodes store a position in the item list, so the editor is driven
            // by SelectedIndex. Name nodes store the item itself and set EditValue.
            if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex)
            {
              ac.SelectedIndex = n.GetValue<int>();
              if (original)
              {
                n.originalIndex = ac.SelectedIndex;
                ae.Hint = ac.EditValue.ToString();
              }
            }
            if (n.valuet == UniversalConfigsManager.NodeValue.Name)
            {
              ac.EditValue = n.GetValue<object>();
              if (original)
              {
                n.originalValue = ac.SelectedItem;
                ae.Hint = ac.EditValue.ToString();
              }
            }

          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        if (n.style == UniversalConfigsManager.NodeStyle.ComboboxImage)
        {
          try
          {
            DevExpress.XtraEditors.ImageComboBoxEdit ac = n.ac as ImageComboBoxEdit;
            if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex)
            {
              ac.SelectedIndex = n.GetValue<int>();
              if (original)
              {
                n.originalIndex = ac.SelectedIndex;
                ae.Hint = ac.SelectedItem.ToString();
              }
            }
            if (n.valuet == UniversalConfigsManager.NodeValue.Name)
            {
              // For image combos the Name value is the item's int value, not its text, and it is
              // matched through EditValue.
              ac.EditValue = n.GetValue<int>();
              if (original)
              {
                n.originalValue = ac.SelectedItem;
                ae.Hint = ac.SelectedItem.ToString();
              }
            }

          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
        {
          try
          {
            DevExpress.XtraEditors.SpinEdit ac = n.ac as SpinEdit;
            // SetDataIx picks the node's stored numeric type. Float nodes read double, decimal or
            // otherwise float; integer nodes read uint, long, ulong or otherwise int. The result
            // is cast to decimal, because SpinEdit holds decimal values.
            if (n.floatValue)
            {
              if (n.SetDataIx == typeof(double))
              {
                ac.EditValue = (decimal)n.GetValue<double>();
              }
              else if (n.SetDataIx == typeof(decimal))
              {
                ac.EditValue = n.GetValue<decimal>();
              }
              else
              {
                ac.EditValue = (decimal)n.GetValue<float>();
              }
            }
            else
            {
              if (n.SetDataIx == typeof(uint))
              {
                ac.EditValue = (decimal)n.GetValue<uint>();
              }
              else if (n.SetDataIx == typeof(long))
              {
                ac.EditValue = (decimal)n.GetValue<long>();
              }
              else if (n.SetDataIx == typeof(ulong))
              {
                ac.EditValue = (decimal)n.GetValue<ulong>();
              }
              else
              {
                ac.EditValue = (decimal)n.GetValue<int>();
              }

            }
            if (original)
            {
              n.originalValue = ac.EditValue;
              ae.Hint = ac.EditValue.ToString();
            }
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }

        }

        if (n.style == UniversalConfigsManager.NodeStyle.CheckBox)
        {
          try
          {
            DevExpress.XtraEditors.CheckEdit ac = n.ac as CheckEdit;
            ac.Checked = n.GetValue<bool>();
            if (original)
            {
              n.originalValue = ac.Checked;
              ae.Hint = ac.Checked.ToString();
            }
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }

        }

        if (n.style == UniversalConfigsManager.NodeStyle.Text)
        {
          try
          {
            DevExpress.XtraEditors.TextEdit ac = n.ac as TextEdit;
            ac.Text = n.GetValue<string>();
            if (original)
            {
              n.originalValue = ac.Text;
              ae.Hint = ac.Text;
            }
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        if (n.style == UniversalConfigsManager.NodeStyle.Label)
        {
          try
          {
            DevExpress.XtraEditors.LabelControl ac = n.ac as LabelControl;
            // An automatic label is computed from its child editors rather than read from the
            // node.
            if (n.labelAutomatic)
            {
              ac.Text = GetAutomaticText(n);
            }
            else
            {
              ac.Text = n.GetValue<string>();
            }
            // For labels marked labelChange, the caption button's image and tooltip follow the
            // node's current hint and are cleared when the hint is empty, so they can change
            // between reads.
            if (n.labelChange)
            {
              if (!string.IsNullOrEmpty(n.hint))
              {
                ae.ContextButtons[0].ImageOptionsCollection.ItemNormal.ImageUri.Uri = "Add;Size16x16";
                ae.ContextButtons[0].ToolTip = n.hint;
              }
              else
              {
                ae.ContextButtons[0].ImageOptionsCollection.ItemNormal.ImageUri.Uri = "";
                ae.ContextButtons[0].ToolTip = "";
              }
            }
            if (original)
            {
              n.originalValue = ac.Text;
              ae.Hint = ac.Text;
              ac.ToolTip = ac.Text;
            }

          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }

        }
        // After an original read the element shows no edit icon, since editor and original now
        // match.
        if (original)
        {
          SetUri(ae, "");
        }
      }

      // Descendants are visited only when children is true.
      if (n.list.Count != 0 & children)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          ReadValues(n1, original, children);
        }
      }
    }
    /// <summary>
    /// Mirrors ReadValues in the other direction: each editor's value is written with SetValue,
    /// stored as the new original, copied into the hint, and the edit icon is cleared. Any
    /// exception is logged and the walk goes on with the next node.
    /// </summary>
    private void SaveValues(UniversalConfigsManager.Node n)
    {

      if (n.ac != null)
      {
        AccordionControlElement ae = n.an as AccordionControlElement;

        if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
        {
          try
          {
            DevExpress.XtraEditors.ComboBoxEdit ac = n.ac as ComboBoxEdit;
            // Index-style nodes save the position; originalIndex is updated so later edits compare
            // against the saved position.
            if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex )
            {
              n.SetValue(ac.SelectedIndex);
              n.originalIndex = ac.SelectedIndex;
            }
            if (n.valuet == UniversalConfigsManager.NodeValue.Name)
            {
              // Name nodes whose data type is string save the item's text; otherwise the selected
              // item object itself is saved.
              if (n.SetDataIx == typeof(string))
              {
                n.SetValue(ac.SelectedItem.ToString());
              }
              else
              {
                n.SetValue(ac.SelectedItem);
              }
              n.originalValue = ac.SelectedItem;
            }
            SetUri(ae, "");
            ae.Hint = ac.EditValue.ToString();
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        if (n.style == UniversalConfigsManager.NodeStyle.ComboboxImage)
        {
          try
          {
            DevExpress.XtraEditors.ImageComboBoxEdit ac = n.ac as ImageComboBoxEdit;
            if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex)
            {
              n.SetValue(ac.SelectedIndex);
              n.originalIndex = ac.SelectedIndex;
            }
            if (n.valuet == UniversalConfigsManager.NodeValue.Name)
            {
              // Image combos in Name mode save the int value of the selected item.
              n.SetValue((int)ac.EditValue);
              n.originalValue = ac.SelectedItem;
            }
            SetUri(ae, "");
            ae.Hint = ac.SelectedItem.ToString();
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }


        if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
        {
          try
          {
            DevExpress.XtraEditors.SpinEdit ac = n.ac as SpinEdit;
            // Uses the same SetDataIx type mapping as ReadValues, converting back from the spin
            // editor's decimal.
            if (n.floatValue)
            {
              if (n.SetDataIx == typeof(double))
              {
                n.SetValue((double)(decimal)ac.EditValue);
              }
              else if (n.SetDataIx == typeof(decimal))
              {
                n.SetValue((decimal)ac.EditValue);
              }
              else
              {
                n.SetValue((float)(decimal)ac.EditValue);
              }
            }
            else
            {
              if (n.SetDataIx == typeof(uint))
              {
                n.SetValue((uint)(decimal)ac.EditValue);
              }
              else if (n.SetDataIx == typeof(long))
              {
                n.SetValue((long)(decimal)ac.EditValue);
              }
              else if (n.SetDataIx == typeof(ulong))
              {
                n.SetValue((ulong)(decimal)ac.EditValue);
              }
              else
              {
                n.SetValue((int)(decimal)ac.EditValue);
              }

            }
            // The original stays the decimal EditValue, which ac_EditValueChanged later compares
            // as decimal.
            n.originalValue = ac.EditValue;
            SetUri(ae, "");
            ae.Hint = ac.EditValue.ToString();
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        if (n.style == UniversalConfigsManager.NodeStyle.CheckBox)
        {
          try
          {
            DevExpress.XtraEditors.CheckEdit ac = n.ac as CheckEdit;
            n.SetValue(ac.Checked);
            n.originalValue = ac.Checked;
            SetUri(ae, "");
            ae.Hint = ac.Checked.ToString();
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }

        }

        if (n.style == UniversalConfigsManager.NodeStyle.Text)
        {
          try
          {
            DevExpress.XtraEditors.TextEdit ac = n.ac as TextEdit;
            n.SetValue(ac.Text);
            n.originalValue = ac.Text;
            SetUri(ae, "");
            ae.Hint = ac.Text;
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }

        // Labels have nothing to save; only labels marked labelChange refresh their original and
        // hint.
        if (n.style == UniversalConfigsManager.NodeStyle.Label)
        {
          if (n.labelChange)
          {
            DevExpress.XtraEditors.LabelControl ac = n.ac as LabelControl;
            n.originalValue = ac.Text;
            SetUri(ae, "");
            ae.Hint = ac.Text;
          }
        }
      }
      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          SaveValues(n1);
        }
      }
    }
    /// <summary>
    /// Runs on every user edit. It pushes the editor value to the node with ChangeValue (not
    /// SetValue, so nothing is committed), compares the value with the stored original, and shows
    /// or clears the edit icon. It then recomputes an automatic label parent.
    /// </summary>
    private void ac_EditValueChanged(object sender, EventArgs e)
    {
      // Skipped while InitializeUNI loads values, so loading does not mark every item as edited.
      if (GUI) return;
      Control c = sender as Control;
      UniversalConfigsManager.Node n = c.Tag as UniversalConfigsManager.Node;
      AccordionControlElement ae = n.an as AccordionControlElement;
      bool changed = false;

      if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
      {
        try
        {
          DevExpress.XtraEditors.ComboBoxEdit ac = n.ac as ComboBoxEdit;

          if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex )
          {
            n.ChangeValue(ac.SelectedIndex);
            changed = n.originalIndex != ac.SelectedIndex;
          }

          if (n.valuet == UniversalConfigsManager.NodeValue.Name)
          {
            n.ChangeValue(ac.SelectedItem.ToString());
            changed = n.originalValue.ToString() != ac.SelectedItem.ToString();
          }

        }
        catch (Exception es)
        {
          Zapamatuj.LogException(es);
        }
      }

      if (n.style == UniversalConfigsManager.NodeStyle.ComboboxImage)
      {
        try
        {
          DevExpress.XtraEditors.ImageComboBoxEdit ac = n.ac as ImageComboBoxEdit;
          if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex)
          {
            n.ChangeValue(ac.SelectedIndex);
            changed = n.originalIndex != ac.SelectedIndex;
          }

          if (n.valuet == UniversalConfigsManager.NodeValue.Name)
          {
            n.ChangeValue((int)ac.EditValue);
            changed = n.originalValue.ToString() != ac.SelectedItem.ToString();
          }

        }
        catch (Exception es)
        {
          Zapamatuj.LogException(es);
        }
      }

      if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
      {
        try
        {
          DevExpress.XtraEditors.SpinEdit ac = n.ac as SpinEdit;
          // ChangeValue gets float for float nodes and int otherwise, whatever SetDataIx is.
          if (n.floatValue)
          {
            n.ChangeValue((float)(decimal)ac.EditValue);
          }
          else
          {
            n.ChangeValue((int)(decimal)ac.EditValue);
          }
          // Both sides are decimal: originalValue holds the spin editor's EditValue from
          // ReadValues or SaveValues.
          changed = (decimal)n.originalValue != (decimal)ac.EditValue;
        }
        catch (Exception es)
        {
          Zapamatuj.LogException(es);
        }
      }

      if (n.style == UniversalConfigsManager.NodeStyle.CheckBox)
      {
        try
        {
          DevExpress.XtraEditors.CheckEdit ac = n.ac as CheckEdit;
          n.ChangeValue(ac.Checked);
          changed = (((bool)n.originalValue) != ac.Checked);
        }
        catch (Exception es)
        {
          Zapamatuj.LogException(es);
        }
      }

      if (n.style == UniversalConfigsManager.NodeStyle.Text)
      {
        try
        {
          DevExpress.XtraEditors.TextEdit ac = n.ac as TextEdit;
          n.ChangeValue(ac.Text);
          changed = ((string)n.originalValue) != ac.Text;
        }
        catch (Exception es)
        {
          Zapamatuj.LogException(es);
        }
      }

      if (n.style == UniversalConfigsManager.NodeStyle.Label)
      {
        if (n.labelChange)
        {
          try
          {
            DevExpress.XtraEditors.LabelControl ac = n.ac as LabelControl;
            n.ChangeValue(ac.Text);
            changed = ((string)n.originalValue) != ac.Text;
          }
          catch (Exception es)
          {
            Zapamatuj.LogException(es);
          }
        }
      }


      // The "Edit" image marks an element whose editor differs from its original; returning to the
      // original value clears the mark.
      if (changed)
      {
        SetUri(ae, "Edit;Size16x16");
      }
      else
      {
        SetUri(ae, "");
      }

      // If the parent is an automatic label, its text is rebuilt from its children and it gets its
      // own edit mark, compared against the text SetOriginals recorded.
      if (n.parent != null && n.parent.style == UniversalConfigsManager.NodeStyle.Label && n.parent.labelAutomatic)
      {
        LabelControl ac = n.parent.ac as LabelControl;
        ae = n.parent.an as AccordionControlElement;
        ac.Text = GetAutomaticText(n.parent);
        if (n.parent.originalValue.ToString() != ac.Text)
        {
          SetUri(ae, "Edit;Size16x16");
        }
        else
        {
          SetUri(ae, "");
        }
      }
    }
    /// <summary>
    /// A node's header is shown only when both val and its own visible flag are true. Hiding a node
    /// hides all its descendants, and showing it again leaves children whose own flag is false
    /// hidden.
    /// </summary>
    private void SetVisibility(UniversalConfigsManager.Node n, bool val)
    {
      (n.an as AccordionControlElement).HeaderVisible = val & n.visible;
      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          SetVisibility(n1, val);
        }
      }
    }
    /// <summary>
    /// Carries out requests raised by the manager for a node: enable or disable, show or hide,
    /// select an index, reread, show a dialog, or read, write or replace editor values. Results for
    /// Dialog and GetValue go back through the DataShare object passed in val.
    /// </summary>
    private void Unim_ActionNodeEvent(UniversalConfigsManager.Node n, UniversalConfigsManager.ActionNodeType at, object val)
    {
      Control c = n.ac as Control;
      UniversalConfigsManager.DataShare ds;
      switch (at)
      {
        case UniversalConfigsManager.ActionNodeType.Acces:
          // val must be a bool; it enables or disables the node's editor.
          c.Enabled = (bool)val;
          break;
        case UniversalConfigsManager.ActionNodeType.Visibility:
          // The flag is stored before SetVisibility so that the node's own test uses the new
          // value.
          n.visible = (bool)val;
          conC.BeginUpdate();
          SetVisibility(n, n.visible);
          conC.EndUpdate();
          break;
        case UniversalConfigsManager.ActionNodeType.ChangeIndex:
          DevExpress.XtraEditors.ComboBoxEdit cb = n.ac as ComboBoxEdit;
          cb.SelectedIndex = (int)val;
          break;

        // Rereads only this node (children false); val says whether the read also resets its
        // original.
        case UniversalConfigsManager.ActionNodeType.AutomaticRead:
          ReadValues(n, (bool)val, false);
          break;

        // The result is true only when the user picks Yes. With OK-only buttons it is always
        // false. The second button is the default.
        case UniversalConfigsManager.ActionNodeType.Dialog:
          ds = val as UniversalConfigsManager.DataShare;
          ds.result = ((AdvancedMessageBox.Show(ds.text, ds.caption,
            ds.mt == UniversalConfigsManager.DataShare.MesageType.Yes_No ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
            ds.exclamation ? MessageBoxIcon.Warning : MessageBoxIcon.Information,
            MessageBoxDefaultButton.Button2) == DialogResult.Yes) ? true : false);
          break;
        // Integer spin values are truncated to int, float ones to float. ComboBox nodes return the
        // index or the item text depending on valuet. Other styles leave ds unchanged.
        case UniversalConfigsManager.ActionNodeType.GetValue:
          ds = val as UniversalConfigsManager.DataShare;
          if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
          {
            try
            {
              DevExpress.XtraEditors.SpinEdit ac = n.ac as SpinEdit;
              if (n.floatValue)
              {
                ds.resultFloat = (float)(decimal)ac.EditValue;
              }
              else
              {
                ds.resultInt = (int)(decimal)ac.EditValue;
              }
            }
            catch (Exception es)
            {
              Zapamatuj.LogException(es);
            }
          }
          if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
          {
            try
            {
              DevExpress.XtraEditors.ComboBoxEdit ac = n.ac as ComboBoxEdit;
              if (n.valuet == UniversalConfigsManager.NodeValue.Index || n.valuet == UniversalConfigsManager.NodeValue.NameIndex)
              {
                ds.resultInt = ac.SelectedIndex;
              }
              if (n.valuet == UniversalConfigsManager.NodeValue.Name)
              {
                ds.resultString = ac.SelectedItem.ToString();
              }
            }
            catch (Exception es)
            {
              Zapamatuj.LogException(es);
            }
          }

          break;
        // val must be a float for float nodes and an int otherwise. Setting EditValue raises the
        // editor's change event, so ac_EditValueChanged runs.
        case UniversalConfigsManager.ActionNodeType.SetValue:
          if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
          {
            DevExpress.XtraEditors.SpinEdit ac = n.ac as SpinEdit;
            if (n.floatValue)
            {
              ac.EditValue = (decimal)(float)val;
            }
            else
            {
              ac.EditValue = (decimal)(int)val;
            }
          }
          break;
        // Replaces the item list and then restores the previous value. If that value is no longer
        // in the new list, the selection falls back to the first item.
        case UniversalConfigsManager.ActionNodeType.ChangeStringData:
          if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
          {
            DevExpress.XtraEditors.ComboBoxEdit ac = n.ac as ComboBoxEdit;
            object oc = ac.EditValue;

            ac.Properties.Items.Clear();
            foreach (object v in (val as object[]))
            {
              ac.Properties.Items.Add(v);
            }
            ac.EditValue = oc;
            if (ac.SelectedIndex == -1)
            {
              ac.SelectedIndex = 0;
            }
          }
          if (n.style == UniversalConfigsManager.NodeStyle.ComboboxImage)
          {
            DevExpress.XtraEditors.ImageComboBoxEdit ac = n.ac as ImageComboBoxEdit;
            DevExpress.Utils.SvgImageCollection si = ac.Properties.LargeImages as SvgImageCollection;
            // For image combos the previous value is the item's int value, and the SVG collection
            // is cleared so that image indexes restart at 0 along with the new items.
            int oc = (int)ac.EditValue;

            ac.Properties.Items.Clear();
            si.Clear();
            foreach (TupleC<string,int,object> v in (val as object[]))
            {
              if (v.Item3 != null)
              {
                using (var stream = new System.IO.MemoryStream((byte[])v.Item3))
                  si.Add(new DevExpress.Utils.Svg.SvgImage(stream));

                ac.Properties.Items.Add(v.Item1, v.Item2, si.Count - 1);
              }
              else
              {
                ac.Properties.Items.Add(v.Item1, v.Item2, -1);
              }
            }
            ac.EditValue = oc;
            if (ac.SelectedIndex == -1)
            {
              ac.SelectedIndex = 0;
            }
          }
          break;
      }
    }
    /// <summary>
    /// Buttons carry no value; a click is passed to the node as SetValue(null).
    /// </summary>
    private void Sb_Click(object sender, EventArgs e)
    {
      Control c = sender as Control;
      UniversalConfigsManager.Node n = c.Tag as UniversalConfigsManager.Node;
      n.SetValue(null);
    }
    /// <summary>
    /// Sets the element's image (an empty string removes it) and resizes the short-caption context
    /// button to match. For a caption of up to 4 characters, width is 45 with no icon and 25 with
    /// an icon, as first set in AddElement.
    /// </summary>
    private void SetUri(AccordionControlElement an, string s)
    {
      AccordionContextButton acb = an.ContextButtons[0] as AccordionContextButton;
      if (string.IsNullOrEmpty(s))
      {
        if (acb.Caption.Length <= 4) acb.Width = 45;
      }
      else
      {
        if (acb.Caption.Length <= 4) acb.Width = 25;
      }
      an.ImageOptions.ImageUri.Uri = s;
    }
    /// <summary>
    /// Joins its children's values into a comma-separated string, for example ComboBox "A" and spin
    /// 5 give "A,5," and then "A,5" after the trailing comma is dropped. With no children the
    /// result is empty.
    /// </summary>
    string GetAutomaticText(UniversalConfigsManager.Node n)
    {
      string r = "";
      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          r += GetAutomaticTextI(n1);
        }
      }
      if (r.Length > 0) r = r.Remove(r.Length - 1);
      return r;
    }
    /// <summary>
    /// Returns a ComboBox or spin editor's current value followed by a comma. Other styles
    /// contribute nothing themselves. The node's children are appended through GetAutomaticText.
    /// </summary>
    string GetAutomaticTextI(UniversalConfigsManager.Node n)
    {
      string r = "";
      if (n.style == UniversalConfigsManager.NodeStyle.ComboBox)
      {
        ComboBoxEdit cb = n.ac as ComboBoxEdit;
        r = cb.EditValue.ToString() + ",";

      }
      if (n.style == UniversalConfigsManager.NodeStyle.NumericUpDown)
      {
        SpinEdit cb = n.ac as SpinEdit;
        r = cb.EditValue.ToString() + ",";
      }
      if (n.list.Count != 0)
      {
        foreach (UniversalConfigsManager.Node n1 in n.list)
        {
          r += GetAutomaticText(n1);
        }
      }
      return r;
    }
    #endregion

    /// <summary>
    /// Saved group expand states filled by SetConfigString and read by getExpanded.
    /// </summary>
    List<TupleC<string, bool>> clist = new List<TupleC<string, bool>>();

    private void ConC_ExpandStateChanged(object sender, ExpandStateChangedEventArgs e)
    {
    }
  }
}
