/*
 * Builds the TimeChooser3 layout as one row of seven buttons, with back-by-month, week and day on
 * the left, then actual reading, then forward-by-day, week and month, each raising ChangeValue
 * through its click handler.
 */
using System;

namespace QUADETOR.GUILib
{
    partial class TimeChooser3
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when it exists and disposing is true; base.Dispose runs
            // in every case.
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
            this.baR = new DevExpress.XtraEditors.SimpleButton();
            this.bpD = new DevExpress.XtraEditors.SimpleButton();
            this.bpW = new DevExpress.XtraEditors.SimpleButton();
            this.bpM = new DevExpress.XtraEditors.SimpleButton();
            this.bnD = new DevExpress.XtraEditors.SimpleButton();
            this.bnW = new DevExpress.XtraEditors.SimpleButton();
            this.bnM = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // baR
            // 
            this.baR.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.baR.Appearance.Options.UseFont = true;
            this.baR.Appearance.Options.UseTextOptions = true;
            this.baR.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.baR.Location = new System.Drawing.Point(318, 3);
            this.baR.Name = "baR";
            this.baR.Size = new System.Drawing.Size(57, 32);
            this.baR.TabIndex = 0;
            this.baR.Text = "Actual Reading";
            this.baR.Click += new System.EventHandler(this.baR_Click);
            // 
            // bpD
            // 
            this.bpD.Location = new System.Drawing.Point(129, 3);
            this.bpD.Name = "bpD";
            this.bpD.Size = new System.Drawing.Size(57, 32);
            this.bpD.TabIndex = 1;
            this.bpD.Text = "<"+Environment.NewLine+"day";
            this.bpD.Click += new System.EventHandler(this.bpD_Click);
            // 
            // bpW
            // 
            this.bpW.Location = new System.Drawing.Point(66, 3);
            this.bpW.Name = "bpW";
            this.bpW.Size = new System.Drawing.Size(57, 32);
            this.bpW.TabIndex = 3;
            this.bpW.Text = "<<" + Environment.NewLine + "week";
            this.bpW.Click += new System.EventHandler(this.bpW_Click);
            // 
            // bpM
            // 
            this.bpM.Location = new System.Drawing.Point(3, 3);
            this.bpM.Name = "bpM";
            this.bpM.Size = new System.Drawing.Size(57, 32);
            this.bpM.TabIndex = 5;
            this.bpM.Text = "<<<"+Environment.NewLine+"Month";
            this.bpM.Click += new System.EventHandler(this.bpM_Click);
            // 
            // bnD
            // 
            this.bnD.Location = new System.Drawing.Point(381, 3);
            this.bnD.Name = "bnD";
            this.bnD.Size = new System.Drawing.Size(57, 32);
            this.bnD.TabIndex = 7;
            this.bnD.Text = ">"+Environment.NewLine+"day";
            this.bnD.Click += new System.EventHandler(this.bnD_Click);
            // 
            // bnW
            // 
            this.bnW.Location = new System.Drawing.Point(444, 3);
            this.bnW.Name = "bnW";
            this.bnW.Size = new System.Drawing.Size(57, 32);
            this.bnW.TabIndex = 8;
            this.bnW.Text = ">>" + Environment.NewLine + "week";
            this.bnW.Click += new System.EventHandler(this.bnW_Click);
            // 
            // bnM
            // 
            this.bnM.Location = new System.Drawing.Point(507, 3);
            this.bnM.Name = "bnM";
            this.bnM.Size = new System.Drawing.Size(57, 32);
            this.bnM.TabIndex = 9;
            this.bnM.Text = ">>>"+Environment.NewLine+"month";
            this.bnM.Click += new System.EventHandler(this.bnM_Click);
            // 
            // TimeChooser3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bnM);
            this.Controls.Add(this.bnW);
            this.Controls.Add(this.bnD);
            this.Controls.Add(this.bpM);
            this.Controls.Add(this.bpW);
            this.Controls.Add(this.bpD);
            this.Controls.Add(this.baR);
            this.Name = "TimeChooser3";
            this.Size = new System.Drawing.Size(568, 38);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
