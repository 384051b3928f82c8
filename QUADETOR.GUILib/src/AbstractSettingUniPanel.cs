/*
 * Base panel for a settings tab: subclasses copy a UniversalConfigs into their controls and back,
 * and the panel flags its tab when the user edits something. Initialize walks the child controls
 * and subscribes one handler per editor kind. Each handler checks ChangeDetectionEnabled and the
 * sender's visibility via GuiHelper.GetVisibleState2, then sets Changed. The Changed setter puts a
 * warning image and tooltip on the parent XtraTabPage, or clears them. The parameterless SetToGUI
 * and SetFromGUI route through the uni field to the overloads that subclasses override.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using QUADETOR.Lib;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using DevExpress.XtraTreeList;
using QUADETOR.Structures;
using log4net;
using DevExpress.XtraTab;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace QUADETOR.GUILib
{
    public class AbstractSettingUniPanel : DevExpress.XtraEditors.XtraUserControl
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(AbstractSettingUniPanel));   // log4net.

        public DeviceManager devM;
        public UniversalConfigs uni;
        public bool Prazdny;
        public int ic;

        public bool ChangeReset;

        private System.ComponentModel.IContainer components;

        public AbstractSettingUniPanel()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// While this is false, all three change handlers return without touching Changed.
        /// </summary>
        public bool ChangeDetectionEnabled = true;

        /// <summary>
        /// The base version only wires change detection, so an override that does not call base
        /// leaves its controls unable to set Changed.
        /// </summary>
        public virtual void Initialize(System.Collections.Generic.List<AbstractSettingUniPanel> clist)
        {
            AddChangeDetect();
        }

        public virtual void SetToGUI()
        {
            SetToGUI(uni);
        }

        public virtual void SetFromGUI()
        {
            SetFromGUI(uni);
        }


        public virtual void SetToGUI(UniversalConfigs uni)
        {           
        }

        public virtual void SetFromGUI(UniversalConfigs uni)
        {            
        }


        /// <summary>
        /// The base ignores forSummary and forwards to the one-argument overload; subclasses that
        /// need to tell summary collection apart must override this.
        /// </summary>
        public virtual void SetFromGUI(UniversalConfigs uni, bool forSummary)
        {
            SetFromGUI(uni);
        }


        public virtual string GetName()
        {
            return "Name";
        }

        private bool _Changed = false;
        /// <summary>
        /// The setter's visual side effects happen only when the direct parent is an XtraTabPage;
        /// otherwise only the flag is stored.
        /// </summary>
        public bool Changed
        {
            get { return _Changed; }
            set
            {
                _Changed = value;

                if (this.Parent is XtraTabPage)
                {
                    XtraTabPage xp = this.Parent as XtraTabPage;
                    if(value)
                    {
                        System.Diagnostics.Stopwatch st = new Stopwatch();
                        st.Start();

                        // The warning icon is drawn into a 24x24 box at x = 8 inside a 32x24
                        // bitmap, so the left 8 pixels stay empty.
                        Bitmap b = new Bitmap(32, 24);
                        Graphics g = Graphics.FromImage(b);
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawIcon(SystemIcons.Warning, new Rectangle(8, 0, 24, 24));
                        xp.Image = b;
                        xp.Tooltip = global::Resources.GlobalTR.ConfigurationInThisTabHasBeenModifiedButNotWrittenToTheInstrument;
                        st.Stop();
                    }
                    else
                    {
                        (this.Parent as XtraTabPage).Image = new Bitmap(32, 24);
                        // The clearing branch replaces the image with an empty bitmap of the same
                        // 32x24 size as the warning image instead of null.
                        xp.Tooltip = null;
                    }                    
                }
            }
        }

        public void AddChangeDetect()
        {
            AddChangeDetect(Controls, 0);
        }

        /// <summary>
        /// The deep value counts nesting levels. The public overload passes 0, so the panel's
        /// direct children are level 1, and controls below level 10 are never visited.
        /// </summary>
        private void AddChangeDetect(Control.ControlCollection Controls, int deep)
        {
            deep++;
            if (deep > 10)
                return;

            foreach (Control c in Controls)
            {
                // Recognized editors are hooked and not descended into; only other controls have
                // their children searched. BaseEdit is tested first, so a control matching several
                // branches gets only the first matching handler.
                if (c is BaseEdit)
                {
                    (c as BaseEdit).EditValueChanged += new EventHandler(AbstractSettingUniPanel_EditValueChanged);
                }
                else if (c is System.Windows.Forms.CheckBox)
                {
                    (c as System.Windows.Forms.CheckBox).CheckedChanged += new EventHandler(AbstractSettingUniPanel_EditValueChanged);
                }

                    // CheckedListBoxControl se nenacita do GUI a proto není detekovaný pomoci EditValueChanged. Tak to mosím vyřešit pomocí události ItemCheck
                else if (c is CheckedListBoxControl)
                {
                    (c as CheckedListBoxControl).ItemCheck += new ItemCheckEventHandler(AbstractSettingUniPanel_ItemCheck);
                }
                else if (c is TreeList)
                {
                    (c as TreeList).CellValueChanging += new CellValueChangedEventHandler(AbstractSettingUniPanel_CellValueChanging);
                }
                else
                {
                    AddChangeDetect(c.Controls, deep);
                }
            }
        }

        private void AbstractSettingUniPanel_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!ChangeDetectionEnabled)
                return;

            // Events from controls that GetVisibleState2 reports as not visible do not mark the
            // panel changed.
            if (!GuiHelper.GetVisibleState2(sender as Control))
                return;

            Changed = true;
        }


        /// <summary>
        /// The handler is attached to CellValueChanging, so it runs while a cell is being edited,
        /// before the value is committed.
        /// </summary>
        private void AbstractSettingUniPanel_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (!ChangeDetectionEnabled)
                return;

            if (!GuiHelper.GetVisibleState2(sender as Control))
                return;

            Changed = true;
        }

        private void AbstractSettingUniPanel_EditValueChanged(object sender, EventArgs e)
        {
            if (!ChangeDetectionEnabled)
                return;

            if (!GuiHelper.GetVisibleState2(sender as Control))
                return;

            Changed = true;
        }

        /// <summary>
        /// The empty virtual method is a hook for subclasses; the base does nothing.
        /// </summary>
        public virtual void SetNoConnection()
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.SuspendLayout();
            // 
            // AbstractSettingUniPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AbstractSettingUniPanel";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
