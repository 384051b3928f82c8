/*
 * Parses a raw calibration byte block into UniversalConstants and shows five of its sections side
 * by side in read-only property grids. The constructor first builds the grids, then binds one
 * section object to each, records the client width and captions the first row of every grid. The
 * Resize handler then keeps the five grids sharing the client width, using the recorded width to
 * tell a width change from a height-only one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Read-only view of calibration constants parsed from a raw byte block, with one property grid
    /// per section.
    /// </summary>
    public class CalibrationConstantsForm : XtraForm
    {
        /// <summary>
        /// Client width the panels were last laid out for; a height-only resize changes neither it
        /// nor the panels.
        /// </summary>
        private int lWidth;

        private IContainer components;
        private DevExpress.XtraVerticalGrid.PropertyGridControl pgHeader;
        private DevExpress.XtraVerticalGrid.PropertyGridControl pgBasic;
        private DevExpress.XtraVerticalGrid.PropertyGridControl pgMain;
        private DevExpress.XtraVerticalGrid.PropertyGridControl pgCorrection;
        private DevExpress.XtraVerticalGrid.PropertyGridControl pgSpecial;

        public CalibrationConstantsForm(byte[] data)
        {
            // Must run first: the grid fields are created here and are null until then.
            InitializeComponent();
            GuiHelper.AddMinimizeParent(this);

            // Each grid shows one section. Main, correction and special expose their inner d
            // object.
            UniversalConstants constants = new UniversalConstants(new ByteArray(data));
            pgHeader.SelectedObject = constants.header;
            pgBasic.SelectedObject = constants.basic;
            pgMain.SelectedObject = constants.main.d;
            pgCorrection.SelectedObject = constants.corection.d;
            pgSpecial.SelectedObject = constants.special.d;

            // Baseline width. Resize lays the panels out again only when the client width differs
            // from it.
            lWidth = ClientSize.Width;

            // Rows[0] throws on a grid without rows. The empty catch lets the form open, but the
            // captions after the failing one are skipped.
            try
            {
                pgHeader.Rows[0].Properties.Caption = "Header";
                pgBasic.Rows[0].Properties.Caption = "Basic";
                pgMain.Rows[0].Properties.Caption = "Main";
                pgCorrection.Rows[0].Properties.Caption = "Correction";
                pgSpecial.Rows[0].Properties.Caption = "Special";
            }
            catch { }
        }

        /// <summary>
        /// Splits the width into five equal panels and gives the remainder to the last, so they
        /// fill the window exactly. For example, 1003 gives four panels of 200 and a last of 203 at
        /// left 800. Height follows the Top|Bottom anchors.
        /// </summary>
        private void CalibrationConstantsForm_Resize(object sender, EventArgs e)
        {
            int width = ClientSize.Width;

            if (width != lWidth)
            {
                lWidth = width;
                // The remainder is taken before width is overwritten with the panel width;
                // reversing these two lines would compute it from the wrong number.
                int remainder = width % 5;
                width /= 5;

                // pgHeader keeps its designer Left of 0, so only its width changes.
                pgHeader.Width = width;
                pgBasic.Width = width;
                pgBasic.Left = width;
                pgMain.Width = width;
                pgMain.Left = 2 * width;
                pgCorrection.Width = width;
                pgCorrection.Left = 3 * width;
                pgSpecial.Width = width + remainder;
                pgSpecial.Left = 4 * width;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five grids non-editable, 200 by 547 at x 0, 200, 400, 600 and 800 in a 1000
        /// by 547 client, the same layout Resize computes for width 1000 (1000 % 5 = 0, so 200
        /// each). The grids are anchored Top, Bottom and Left, and the Resize handler is wired up
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pgHeader = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.pgBasic = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.pgMain = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.pgCorrection = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.pgSpecial = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.pgHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgBasic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgCorrection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgSpecial)).BeginInit();
            this.SuspendLayout();
            // 
            // pgHeader
            // 
            this.pgHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pgHeader.Cursor = System.Windows.Forms.Cursors.Default;
            this.pgHeader.Location = new System.Drawing.Point(0, 0);
            this.pgHeader.Name = "pgHeader";
            this.pgHeader.OptionsBehavior.Editable = false;
            this.pgHeader.Size = new System.Drawing.Size(200, 547);
            this.pgHeader.TabIndex = 0;
            // 
            // pgBasic
            // 
            this.pgBasic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pgBasic.Cursor = System.Windows.Forms.Cursors.Default;
            this.pgBasic.Location = new System.Drawing.Point(200, 0);
            this.pgBasic.Name = "pgBasic";
            this.pgBasic.OptionsBehavior.Editable = false;
            this.pgBasic.Size = new System.Drawing.Size(200, 547);
            this.pgBasic.TabIndex = 1;
            // 
            // pgMain
            // 
            this.pgMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pgMain.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pgMain.Location = new System.Drawing.Point(400, 0);
            this.pgMain.Name = "pgMain";
            this.pgMain.OptionsBehavior.Editable = false;
            this.pgMain.Size = new System.Drawing.Size(200, 547);
            this.pgMain.TabIndex = 2;
            // 
            // pgCorrection
            // 
            this.pgCorrection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pgCorrection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pgCorrection.Location = new System.Drawing.Point(600, 0);
            this.pgCorrection.Name = "pgCorrection";
            this.pgCorrection.OptionsBehavior.Editable = false;
            this.pgCorrection.Size = new System.Drawing.Size(200, 547);
            this.pgCorrection.TabIndex = 3;
            // 
            // pgSpecial
            // 
            this.pgSpecial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pgSpecial.Cursor = System.Windows.Forms.Cursors.Default;
            this.pgSpecial.Location = new System.Drawing.Point(800, 0);
            this.pgSpecial.Name = "pgSpecial";
            this.pgSpecial.OptionsBehavior.Editable = false;
            this.pgSpecial.Size = new System.Drawing.Size(200, 547);
            this.pgSpecial.TabIndex = 4;
            // 
            // CalibrationConstantsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 547);
            this.Controls.Add(this.pgSpecial);
            this.Controls.Add(this.pgCorrection);
            this.Controls.Add(this.pgMain);
            this.Controls.Add(this.pgBasic);
            this.Controls.Add(this.pgHeader);
            this.Name = "CalibrationConstantsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calibration";
            this.Resize += new System.EventHandler(this.CalibrationConstantsForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pgHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgBasic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgCorrection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgSpecial)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
