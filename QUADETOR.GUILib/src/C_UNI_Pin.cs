/*
 * A small fixed tool window with one text field and an OK button compares a typed number against
 * the DeviceManager's ident.DeviceNo. Clicking OK parses the text, sets the public Result and pin
 * fields, warns on a mismatch, clears the field and closes the form. Localized captions replace
 * the designer defaults right after the controls are built.
 */
using QUADETOR.Lib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Unlocks protected functions when the typed PIN equals the device serial number; callers read
    /// Result and pin after it closes.
    /// </summary>
    public class C_UNI_Pin : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set only by the constructor that takes a DeviceManager; bPin_Click reads its
        /// ident.DeviceNo.
        /// </summary>
        DeviceManager devM;

        public bool Result;
        public int pin;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton bPin;
        private DevExpress.XtraEditors.TextEdit tPin;

        private void Translate()
        {
            this.Text = global::Resources.GlobalTR.Pin;
            this.bPin.Text = global::Resources.GlobalTR.OK;
        }
        public C_UNI_Pin()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which assigns the designer captions "Pin" and "OK"
            // that Translate then overwrites.
            Translate();
        }

        public C_UNI_Pin(DeviceManager devM)
        {
            InitializeComponent();
            Translate();
            this.devM = devM;
        }

        private void bPin_Click(object sender, EventArgs e)
        {
            // Each press starts as a failed attempt; the field is cleared and the dialog closes
            // whether or not the PIN matched.
            Result = false;
            // Stored before the comparison, so pin holds the entered value even when it does not
            // match.
            pin = (int)Zapamatuj.ToFloat(tPin.Text);

            // The cast to int drops any fractional part before comparing.
            if (devM.ident.DeviceNo == (int)Zapamatuj.ToFloat(tPin.Text))
            {
                Result = true;
            }
            if (!Result)
            {
                AdvancedMessageBox.Show(this, global::Resources.GlobalTR.WrongPin, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
            }
            tPin.Text = "";
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null here and only the
            // base dispose runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is set to bPin, so pressing Enter in the text field runs the same click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.bPin = new DevExpress.XtraEditors.SimpleButton();
            this.tPin = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tPin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bPin
            // 
            this.bPin.Location = new System.Drawing.Point(118, 8);
            this.bPin.Name = "bPin";
            this.bPin.Size = new System.Drawing.Size(46, 23);
            this.bPin.TabIndex = 1;
            this.bPin.Text = "OK";
            this.bPin.Click += new System.EventHandler(this.bPin_Click);
            // 
            // tPin
            // 
            this.tPin.Location = new System.Drawing.Point(12, 9);
            this.tPin.Name = "tPin";
            this.tPin.Size = new System.Drawing.Size(100, 20);
            this.tPin.TabIndex = 0;
            // 
            // C_UNI_Pin
            // 
            this.AcceptButton = this.bPin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(178, 39);
            this.Controls.Add(this.tPin);
            this.Controls.Add(this.bPin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "C_UNI_Pin";
            this.Text = "Pin";
            ((System.ComponentModel.ISupportInitialize)(this.tPin.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
