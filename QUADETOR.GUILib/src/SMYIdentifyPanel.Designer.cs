using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace QUADETOR.GUILib
{
    public partial class SMYIdentifyPanel
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;
        public LabelControl lConfIdentifyDA;
        private LabelControl labelControl11;
        public LabelControl lConfIdentifyDN;
        private LabelControl labelControl10;
        public LabelControl lConfIdentifyIdent;
        private LabelControl labelControl9;
        public LabelControl lConfIdentifySV;
        private LabelControl labelControl5;
        public TextEdit teConfIdentifyMeasName;
        public TextEdit teConfIdentifyObject;
        public SimpleButton bConfIdentifySet;
        public SimpleButton bConfIdentifyReceive;
        public LabelControl labelControl3;
        public LabelControl labelControl2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.lConfIdentifyDA = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.lConfIdentifyDN = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.lConfIdentifyIdent = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lConfIdentifySV = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.teConfIdentifyMeasName = new DevExpress.XtraEditors.TextEdit();
            this.teConfIdentifyObject = new DevExpress.XtraEditors.TextEdit();
            this.bConfIdentifySet = new DevExpress.XtraEditors.SimpleButton();
            this.bConfIdentifyReceive = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lConfIdentifyDA
            // 
            this.lConfIdentifyDA.Location = new System.Drawing.Point(351, 34);
            this.lConfIdentifyDA.Name = "lConfIdentifyDA";
            this.lConfIdentifyDA.Size = new System.Drawing.Size(0, 13);
            this.lConfIdentifyDA.TabIndex = 54;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(249, 34);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(78, 13);
            this.labelControl11.TabIndex = 53;
            this.labelControl11.Text = "Device Address:";
            // 
            // lConfIdentifyDN
            // 
            this.lConfIdentifyDN.Location = new System.Drawing.Point(351, 12);
            this.lConfIdentifyDN.Name = "lConfIdentifyDN";
            this.lConfIdentifyDN.Size = new System.Drawing.Size(18, 13);
            this.lConfIdentifyDN.TabIndex = 52;
            this.lConfIdentifyDN.Text = "N/A";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(249, 12);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(76, 13);
            this.labelControl10.TabIndex = 51;
            this.labelControl10.Text = "Device Number:";
            // 
            // lConfIdentifyIdent
            // 
            this.lConfIdentifyIdent.Location = new System.Drawing.Point(95, 12);
            this.lConfIdentifyIdent.Name = "lConfIdentifyIdent";
            this.lConfIdentifyIdent.Size = new System.Drawing.Size(18, 13);
            this.lConfIdentifyIdent.TabIndex = 50;
            this.lConfIdentifyIdent.Text = "N/A";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(12, 12);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(42, 13);
            this.labelControl9.TabIndex = 49;
            this.labelControl9.Text = "Identify:";
            // 
            // lConfIdentifySV
            // 
            this.lConfIdentifySV.Location = new System.Drawing.Point(351, 57);
            this.lConfIdentifySV.Name = "lConfIdentifySV";
            this.lConfIdentifySV.Size = new System.Drawing.Size(18, 13);
            this.lConfIdentifySV.TabIndex = 46;
            this.lConfIdentifySV.Text = "N/A";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(249, 57);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(86, 13);
            this.labelControl5.TabIndex = 44;
            this.labelControl5.Text = "Software Version:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 59);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(68, 13);
            this.labelControl3.TabIndex = 55;
            this.labelControl3.Text = "Record Name:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 34);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 13);
            this.labelControl2.TabIndex = 41;
            this.labelControl2.Text = "Object:";
            // 
            // teConfIdentifyMeasName
            // 
            this.teConfIdentifyMeasName.Location = new System.Drawing.Point(95, 56);
            this.teConfIdentifyMeasName.Name = "teConfIdentifyMeasName";
            this.teConfIdentifyMeasName.Size = new System.Drawing.Size(135, 20);
            this.teConfIdentifyMeasName.TabIndex = 40;

            this.teConfIdentifyObject.EditValue = "";
            this.teConfIdentifyObject.Location = new System.Drawing.Point(95, 31);
            this.teConfIdentifyObject.Name = "teConfIdentifyObject";
            this.teConfIdentifyObject.Size = new System.Drawing.Size(135, 20);
            this.teConfIdentifyObject.TabIndex = 39;

            this.bConfIdentifySet.Location = new System.Drawing.Point(95, 82);
            this.bConfIdentifySet.Name = "bConfIdentifySet";
            this.bConfIdentifySet.Size = new System.Drawing.Size(61, 23);
            this.bConfIdentifySet.TabIndex = 38;
            this.bConfIdentifySet.Text = "Send";
            this.bConfIdentifySet.ToolTip = "Write to device Object and Record Name";
            // 
            // bConfIdentifyReceive
            // 
            this.bConfIdentifyReceive.Location = new System.Drawing.Point(169, 82);
            this.bConfIdentifyReceive.Name = "bConfIdentifyReceive";
            this.bConfIdentifyReceive.Size = new System.Drawing.Size(61, 23);
            this.bConfIdentifyReceive.TabIndex = 56;
            this.bConfIdentifyReceive.Text = "Receive";
            this.bConfIdentifyReceive.ToolTip = "Write to device Object and Record Name";
            // 
            // SMYIdentifyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bConfIdentifyReceive);
            this.Controls.Add(this.lConfIdentifyDA);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.lConfIdentifyDN);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.lConfIdentifyIdent);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.lConfIdentifySV);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.teConfIdentifyMeasName);
            this.Controls.Add(this.teConfIdentifyObject);
            this.Controls.Add(this.bConfIdentifySet);
            this.Name = "SMYIdentifyPanel";
            this.Size = new System.Drawing.Size(553, 116);
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Translate
        private void Translate()
        {
            bConfIdentifyReceive.Text = global::Resources.GlobalTR.Receive;
            bConfIdentifyReceive.ToolTip = global::Resources.GlobalTR.ReadFromDeviceObjectAndRecordName;
            bConfIdentifySet.Text = global::Resources.GlobalTR.Send;
            bConfIdentifySet.ToolTip = global::Resources.GlobalTR.WriteToDeviceObjectAndRecordName;
            labelControl10.Text = global::Resources.GlobalTR.DeviceNumber + ":";
            labelControl11.Text = global::Resources.GlobalTR.DeviceAddress + ":";
            labelControl2.Text = global::Resources.GlobalTR.Object + ":";
            labelControl3.Text = global::Resources.GlobalTR.RecordName + ":";
            labelControl5.Text = global::Resources.GlobalTR.SoftwareVersion + ":";
            labelControl9.Text = global::Resources.GlobalTR.Identify + ":";
            lConfIdentifyDN.Text = global::Resources.GlobalTR.NA;
            lConfIdentifyIdent.Text = global::Resources.GlobalTR.NA;
            lConfIdentifySV.Text = global::Resources.GlobalTR.NA;
        }

        #endregion
    }
}
