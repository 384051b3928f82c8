namespace QUADETOR.GUILib
{
    partial class Novar2500AlarmItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.lName = new DevExpress.XtraEditors.LabelControl();
            this.bLimit = new DevExpress.XtraEditors.SimpleButton();
            this.bControl = new DevExpress.XtraEditors.SimpleButton();
            this.bTime = new DevExpress.XtraEditors.SimpleButton();
            this.clbOutput = new DevExpress.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.clbOutput)).BeginInit();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lName.Appearance.Options.UseFont = true;
            this.lName.Location = new System.Drawing.Point(3, 3);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(26, 13);
            this.lName.TabIndex = 37;
            this.lName.Text = "U<<";
            // 
            // bLimit
            // 
            this.bLimit.Enabled = false;
            this.bLimit.Location = new System.Drawing.Point(68, 0);
            this.bLimit.Name = "bLimit";
            this.bLimit.Size = new System.Drawing.Size(54, 21);
            this.bLimit.TabIndex = 77;
            this.bLimit.Text = "20%";
            this.bLimit.Click += new System.EventHandler(this.bTime_Click);
            // 
            // bControl
            // 
            this.bControl.Enabled = false;
            this.bControl.Location = new System.Drawing.Point(128, 0);
            this.bControl.Name = "bControl";
            this.bControl.Size = new System.Drawing.Size(54, 21);
            this.bControl.TabIndex = 80;
            this.bControl.Text = "ULN";
            this.bControl.Click += new System.EventHandler(this.bTime_Click);
            // 
            // bTime
            // 
            this.bTime.Enabled = false;
            this.bTime.Location = new System.Drawing.Point(188, 0);
            this.bTime.Name = "bTime";
            this.bTime.Size = new System.Drawing.Size(54, 21);
            this.bTime.TabIndex = 81;
            this.bTime.Text = "20 ms";
            this.bTime.Click += new System.EventHandler(this.bTime_Click);
            // 
            // clbOutput
            // 
            this.clbOutput.CausesValidation = false;
            this.clbOutput.CheckOnClick = true;
            this.clbOutput.ColumnWidth = 33;
            this.clbOutput.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(true, "I"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(true, " "),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(true, " "),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(true, " "),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(true, "A")});
            this.clbOutput.Location = new System.Drawing.Point(248, 1);
            this.clbOutput.MultiColumn = true;
            this.clbOutput.Name = "clbOutput";
            this.clbOutput.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clbOutput.Size = new System.Drawing.Size(193, 20);
            this.clbOutput.TabIndex = 104;
            this.clbOutput.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbOutput_ItemCheck);
            // 
            // Novar2500AlarmItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clbOutput);
            this.Controls.Add(this.bTime);
            this.Controls.Add(this.bControl);
            this.Controls.Add(this.bLimit);
            this.Controls.Add(this.lName);
            this.Name = "Novar2500AlarmItem";
            this.Size = new System.Drawing.Size(444, 21);
            ((System.ComponentModel.ISupportInitialize)(this.clbOutput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public DevExpress.XtraEditors.LabelControl lName;
        public DevExpress.XtraEditors.SimpleButton bLimit;
        public DevExpress.XtraEditors.SimpleButton bControl;
        public DevExpress.XtraEditors.SimpleButton bTime;
        private DevExpress.XtraEditors.CheckedListBoxControl clbOutput;

        #endregion
    }
}
