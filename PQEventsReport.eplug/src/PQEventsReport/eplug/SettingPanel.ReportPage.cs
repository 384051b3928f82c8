/*
 * Edits a Setting through checked lists and spin editors: the setting setter and RefreshUI copy
 * the Setting into the controls, and the setting getter runs RefreshSetting to copy the controls
 * back before returning it. Event items carry their type code as a byte value, phase item 0 is
 * single-phase and item 1 is three-phase, and the spin editors work in seconds while Setting keeps
 * milliseconds. The handlers keep at least one item checked in each list and keep the minimum no
 * greater than the maximum.
 */
namespace PQEventsReport.eplug
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using ENVIS.Model;
    using QUADETOR.GUILib.TT.Reports;
    using Resources;

    public class SettingPanel : ReportPage
    {
        /// <summary>
        /// The Setting being edited; null until setting is assigned, LoadSetting runs or
        /// RefreshSetting creates one.
        /// </summary>
        private Setting set;
        private DevExpress.XtraEditors.CheckedListBoxControl chkEvents;
        private DevExpress.XtraEditors.CheckedListBoxControl chkPhase;
        private DevExpress.XtraEditors.LabelControl lPhase;
        private DevExpress.XtraEditors.LabelControl lEventTypes;
        private DevExpress.XtraEditors.SpinEdit seMinInterval;
        private DevExpress.XtraEditors.LabelControl lMinimumInterval;
        private DevExpress.XtraEditors.LabelControl lSeconds;
        private DevExpress.XtraEditors.LabelControl lMaximum;
        private DevExpress.XtraEditors.SpinEdit seMaxInterval;
        private IContainer components;

        #region Translate & Locale resources  

        /// <summary>
        /// The event entries added here hold no byte value, so RefreshSetting and RefreshUI skip
        /// them unless the constructor replaces them with byte-valued items.
        /// </summary>
        private void Translate()
        {
            this.chkEvents.Items.Clear();
            this.chkEvents.Items.AddRange(new object[]
            {
                GlobalTR.PowerFailure,
                GlobalTR.VoltageFailure,
                GlobalTR.VoltageDip,
                GlobalTR.VoltageSwell
            });

            this.chkPhase.Items.Clear();
            this.chkPhase.Items.AddRange(new object[]
            {
                GlobalTR.SinglePhase,
                GlobalTR.Threephase_EVENTS
            });

            this.lEventTypes.Text = GlobalTR.EventTypes + ":";
            this.lMaximum.Text = GlobalTR.MaximumInterval + ":";
            this.lMinimumInterval.Text = GlobalTR.MinimumInterval + ":";
            this.lPhase.Text = GlobalTR.Phase + ":";
            this.lSeconds.Text = GlobalTR.Seconds;
        }

        #endregion

        public override string caption
        {
          get { return GlobalTR.PQEvents; } // Jak se bude jmenovat stranka v okne reportu
        }

        public override PageSetup setting // Nastaveni reportu
        {
            // Reading always pulls the current UI state into set first.
            get { RefreshSetting(); return set; }
            // A value that is not a Setting makes set null, and RefreshUI then returns without
            // touching the controls.
            set { this.set = value as Setting; RefreshUI(); }
        }

        public override void RefreshSetting() // Zapise z UI do setting 
        {
            if (set == null) set = new Setting();
            List<byte> eventsList = new List<byte>();
            foreach (CheckedListBoxItem item in this.chkEvents.Items)
            {
                // Only checked items with a byte value count, so an unchecked list gives an empty
                // array, not null.
                if (item.CheckState == CheckState.Checked && item.Value is byte)
                {
                    eventsList.Add((byte)item.Value);
                }
            }
            // Seconds become milliseconds and any fraction below one millisecond is truncated,
            // e.g. 180.5 s becomes 180500 and 0.0004 s becomes 0.
            set.Set(eventsList.ToArray(), this.chkPhase.Items[1].CheckState == CheckState.Checked, this.chkPhase.Items[0].CheckState == CheckState.Checked, (int)(this.seMinInterval.Value * 1000), (int)(this.seMaxInterval.Value * 1000));
        }

        public override void RefreshUI() // Zobrazi nastaveni
        {
            if (set == null) return;
            // A null selection leaves the event checks as they are; any code that has no matching
            // item is ignored.
            if (set.selEvents != null)
            {
                bool found;
                foreach (CheckedListBoxItem item in this.chkEvents.Items)
                {
                    found = false;
                    foreach (byte b in set.selEvents)
                    {
                        if (item.Value is byte && (byte)item.Value == b)
                        {
                            found = true;
                            break;
                        }
                    }
                    item.CheckState = found ? CheckState.Checked : CheckState.Unchecked;
                }
            }
            this.chkPhase.Items[1].CheckState = set.Phases3 ? CheckState.Checked : CheckState.Unchecked;
            this.chkPhase.Items[0].CheckState = set.Phases1 ? CheckState.Checked : CheckState.Unchecked;
            // Milliseconds become seconds, e.g. the default 86401000 gives 86401, which
            // seMaxInterval_CustomDisplayText shows as ∞.
            this.seMinInterval.Value = (decimal)set.Interval / 1000;
            this.seMaxInterval.Value = (decimal)set.MaxInterval / 1000;
        }

        public override void LoadSetting() // Nacte nastaveni
        {
            // Going through the setting setter both loads the stored values and refreshes the
            // controls.
            this.setting = new Setting(this.regKey);
        }

        public SettingPanel()
        {
            InitializeComponent();
            Translate();

            // The event list is replaced only if the table holds all four codes 5, 3, 2 and 1; if
            // any is missing, the entries from Translate stay, without byte values.
            Dictionary<byte, string> eventType = SmpArchivePQEventDB.eventTypeTable;

            if (eventType != null)
            {
                List<byte> eventOptions = new List<byte>();
                List<string> eventNames = new List<string>();
                string name;

                if (eventType.TryGetValue((byte)5, out name))
                {
                    eventOptions.Add(5);
                    eventNames.Add(name);

                    if (eventType.TryGetValue((byte)3, out name))
                    {
                        eventOptions.Add(3);
                        eventNames.Add(name);

                        if (eventType.TryGetValue((byte)2, out name))
                        {
                            eventOptions.Add(2);
                            eventNames.Add(name);

                            if (eventType.TryGetValue((byte)1, out name))
                            {
                                eventOptions.Add(1);
                                eventNames.Add(name);

                                this.chkEvents.Items.Clear();
                                int count = eventOptions.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    // Items are listed in the order 5, 3, 2, 1, named from the
                                    // table, all checked at first, with the byte code as their
                                    // value.
                                    this.chkEvents.Items.Add(eventOptions[i], eventNames[i], CheckState.Checked, true);
                                }
                            }
                        }
                    }
                }
            }

            this.lMinimumInterval.Text = GlobalTR.MinimumInterval + ":";
            this.lMaximum.Text = GlobalTR.MaximumInterval + ":";

            // One tooltip explaining the minimum and maximum limits is shared by both spin
            // editors.
            string tooltip = $"{string.Format(GlobalTR.FromTheEvaluationAreExcludedEventsShorterThanThe0AndLongerThanThe1IfThe38DE1FF3, GlobalTR.MinimumInterval, GlobalTR.MaximumInterval)}";

            this.seMinInterval.ToolTip = tooltip;
            this.seMaxInterval.ToolTip = tooltip;
        }

        private CheckedListBoxItem findItem(byte b)
        {
            foreach (CheckedListBoxItem item in this.chkEvents.Items)
            {
                if (item.Value is byte && (byte)item.Value == b) return item;
            }
            return null;
        }

        /// <summary>
        /// Handles both checked lists: if a change leaves nothing checked, it checks the next item,
        /// wrapping to the first. With two phase items, unchecking item 1 while it is the only one
        /// checked gives 1 + 1 = 2, which is not below 2, so item 0 becomes checked.
        /// </summary>
        private void chkPhase_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            var checkedListBox = sender as CheckedListBoxControl;
            if(checkedListBox.CheckedItemsCount == 0 && checkedListBox.ItemCount > 0)
            {
                if (e.Index + 1 >= checkedListBox.ItemCount)
                {
                    checkedListBox.Items[0].CheckState = CheckState.Checked;
                }
                else
                {
                    checkedListBox.Items[e.Index + 1].CheckState = CheckState.Checked;
                }
            }
        }

        private void seMaxInterval_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Because the maximum is capped at 86401, only that top value shows as ∞.
            if (e.Value is decimal && (decimal)e.Value > 86400) e.DisplayText = "∞";
        }

        private void seMinInterval_EditValueChanged(object sender, EventArgs e)
        {
            // The maximum jumps to the whole part of the minimum plus one, e.g. minimum 200.5 over
            // maximum 180 sets the maximum to 201.
            if (this.seMinInterval.Value > this.seMaxInterval.Value)
                this.seMaxInterval.Value = (int)this.seMinInterval.Value + 1;
        }

        private void seMaxInterval_EditValueChanged(object sender, EventArgs e)
        {
            if (this.seMinInterval.Value > this.seMaxInterval.Value)
                this.seMinInterval.Value = this.seMaxInterval.Value > 0.0001m ? (int)(this.seMaxInterval.Value - 0.0001m) : 0;
        }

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
            this.chkEvents = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.chkPhase = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.lPhase = new DevExpress.XtraEditors.LabelControl();
            this.lEventTypes = new DevExpress.XtraEditors.LabelControl();
            this.seMinInterval = new DevExpress.XtraEditors.SpinEdit();
            this.lMinimumInterval = new DevExpress.XtraEditors.LabelControl();
            this.lSeconds = new DevExpress.XtraEditors.LabelControl();
            this.lMaximum = new DevExpress.XtraEditors.LabelControl();
            this.seMaxInterval = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPhase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxInterval.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEvents
            // 
            this.chkEvents.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkEvents.CheckOnClick = true;
            this.chkEvents.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Power Failure"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Voltage Failure"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Voltage Dip"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Voltage Swell")});
            this.chkEvents.Location = new System.Drawing.Point(136, 29);
            this.chkEvents.Name = "chkEvents";
            this.chkEvents.Size = new System.Drawing.Size(172, 73);
            this.chkEvents.TabIndex = 1;
            this.chkEvents.ItemCheck += chkPhase_ItemCheck;
            // 
            // chkPhase
            // 
            this.chkPhase.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkPhase.CheckOnClick = true;
            this.chkPhase.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Single-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Three-phase")});
            this.chkPhase.Location = new System.Drawing.Point(10, 29);
            this.chkPhase.Name = "chkPhase";
            this.chkPhase.Size = new System.Drawing.Size(120, 38);
            this.chkPhase.TabIndex = 0;
            this.chkPhase.ItemCheck += chkPhase_ItemCheck;
            //
            // lPhase 
            //
            this.lPhase.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lPhase.Location = new System.Drawing.Point(10, 10);
            this.lPhase.Name = "lPhase";
            this.lPhase.Size = new System.Drawing.Size(33, 13);
            this.lPhase.TabIndex = 2;
            this.lPhase.Text = "Phase:";
            // 
            // lEventTypes 
            // 
            this.lEventTypes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lEventTypes.Location = new System.Drawing.Point(136, 10);
            this.lEventTypes.Name = "lEventTypes";
            this.lEventTypes.Size = new System.Drawing.Size(64, 13);
            this.lEventTypes.TabIndex = 3;
            this.lEventTypes.Text = "Event Types:";
            //
            // seMinInterval
            //
            this.seMinInterval.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.seMinInterval.EditValue = new System.Decimal(new int[] { 180, 0, 0, 0 });
            this.seMinInterval.Location = new System.Drawing.Point(10, 127);
            this.seMinInterval.Name = "seMinInterval";
            this.seMinInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seMinInterval.Properties.Mask.EditMask = "####0.###";
            this.seMinInterval.Properties.MaxValue = new decimal(new int[] { 86400, 0, 0, 0 });
            this.seMinInterval.Size = new System.Drawing.Size(120, 20);
            this.seMinInterval.TabIndex = 2;
            this.seMinInterval.EditValueChanged += seMinInterval_EditValueChanged;
            // 
            // lMinimumInterval
            // 
            this.lMinimumInterval.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lMinimumInterval.Location = new System.Drawing.Point(10, 108);
            this.lMinimumInterval.Name = "lMinimumInterval";
            this.lMinimumInterval.Size = new System.Drawing.Size(83, 13);
            this.lMinimumInterval.TabIndex = 5;
            this.lMinimumInterval.Text = "Minimum interval:";
            // 
            // lSeconds
            // 
            this.lSeconds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lSeconds.Location = new System.Drawing.Point(262, 130);
            this.lSeconds.Name = "lSeconds";
            this.lSeconds.Size = new System.Drawing.Size(40, 13);
            this.lSeconds.TabIndex = 6;
            this.lSeconds.Text = "Seconds";
            // 
            // lMaximum
            // 
            this.lMaximum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lMaximum.Location = new System.Drawing.Point(136, 108);
            this.lMaximum.Name = "lMaximum";
            this.lMaximum.Size = new System.Drawing.Size(87, 13);
            this.lMaximum.TabIndex = 8;
            this.lMaximum.Text = "Maximum interval:";
            // 
            // seMaxInterval
            // 
            this.seMaxInterval.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.seMaxInterval.EditValue = new decimal(new int[] { 180, 0, 0, 0 });
            this.seMaxInterval.Location = new System.Drawing.Point(136, 127);
            this.seMaxInterval.Name = "seMaxInterval";
            this.seMaxInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seMaxInterval.Properties.Mask.EditMask = "####0.###";
            this.seMaxInterval.Properties.MaxValue = new decimal(new int[] { 86401, 0, 0, 0 });
            this.seMaxInterval.Size = new System.Drawing.Size(120, 20);
            this.seMaxInterval.TabIndex = 3;
            this.seMaxInterval.EditValueChanged += seMaxInterval_EditValueChanged;
            this.seMaxInterval.CustomDisplayText += seMaxInterval_CustomDisplayText;
            // 
            // SettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lMaximum);
            this.Controls.Add(this.seMaxInterval);
            this.Controls.Add(this.lSeconds);
            this.Controls.Add(this.lMinimumInterval);
            this.Controls.Add(this.seMinInterval);
            this.Controls.Add(this.lEventTypes);
            this.Controls.Add(this.lPhase);
            this.Controls.Add(this.chkPhase);
            this.Controls.Add(this.chkEvents);
            this.Name = "SettingPanel";
            this.Size = new System.Drawing.Size(311, 160);
            ((System.ComponentModel.ISupportInitialize)(this.chkEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPhase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxInterval.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
