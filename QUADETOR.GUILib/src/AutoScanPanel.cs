/*
 * Edits a list of device addresses from 1 to 255 with a spin box and Add and Remove buttons.
 * LB_devices is public, so the scan loop can read the addresses from it. Items are stored as
 * bytes, and an address already in the list is not added again.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>Device addresses scanned one after the other by a GPRS auto-scan loop.</summary>
    public class AutoScanPanel : XtraUserControl
    {
        public ListBoxControl LB_devices;
        SpinEdit seAddress;
        SimpleButton bAdd;
        SimpleButton bRemove;

        public AutoScanPanel()
        {
            LB_devices = new ListBoxControl();
            seAddress = new SpinEdit();
            bAdd = new SimpleButton();
            bRemove = new SimpleButton();
            SuspendLayout();
            LB_devices.Location = new Point(3, 3);
            LB_devices.Size = new Size(120, 130);
            seAddress.Location = new Point(130, 3);
            seAddress.Width = 70;
            // Whole numbers from 1 to 255 only, so the byte cast on Add never truncates.
            seAddress.Properties.IsFloatValue = false;
            seAddress.Properties.MinValue = 1;
            seAddress.Properties.MaxValue = 255;
            seAddress.Value = 1;
            bAdd.Text = "Add";
            bAdd.Location = new Point(130, 30);
            bAdd.Click += delegate
            {
                byte a = (byte)seAddress.Value;
                // Contains compares the boxed byte, so a repeat of an address is caught only
                // because every item is added as a byte.
                if (!LB_devices.Items.Contains(a))
                    LB_devices.Items.Add(a);
            };
            bRemove.Text = "Remove";
            bRemove.Location = new Point(130, 56);
            bRemove.Click += delegate
            {
                // Only the selected item is removed; with nothing selected, nothing happens.
                if (LB_devices.SelectedIndex >= 0)
                    LB_devices.Items.RemoveAt(LB_devices.SelectedIndex);
            };
            Controls.Add(LB_devices);
            Controls.Add(seAddress);
            Controls.Add(bAdd);
            Controls.Add(bRemove);
            Name = "AutoScanPanel";
            Size = new Size(289, 140);
            ResumeLayout(false);
        }
    }
}
