/*
 * Dialog for editing minimum and maximum limits held in public ushort fields: twelve K parameters
 * and the E1–E3 and A1–A2 parameters, 34 values in all. The caller fills the fields and shows the
 * form. On Shown, each value is copied into its text box. The OK button parses every box back into
 * its field. If any box fails, the form stays open with those boxes showing "ERR". Only when all
 * 34 boxes parse does it set OK to true and close, so the caller should read the fields only when
 * OK is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NovarKalibrator.Panels
{
    /// <summary>Form for editing minimum and maximum parameter limits</summary>
    public class MezeForm : System.Windows.Forms.Form
    {
        private IContainer components;
        /// <summary>If with OK exit</summary>
        public bool OK;
        /// <summary>K1 Parameter minimum</summary>
        public ushort k1min;
        /// <summary>K2 Parameter minimum</summary>
        public ushort k2min;
        /// <summary>K3 Parameter minimum</summary>
        public ushort k3min;
        /// <summary>K4 Parameter minimum</summary>
        public ushort k4min;
        /// <summary>K5 Parameter minimum</summary>
        public ushort k5min;
        /// <summary>K6 Parameter minimum</summary>
        public ushort k6min;
        /// <summary>K7 Parameter minimum</summary>
        public ushort k7min;
        /// <summary>K8 Parameter minimum</summary>
        public ushort k8min;
        /// <summary>K9 Parameter minimum</summary>
        public ushort k9min;
        /// <summary>K10 Parameter minimum</summary>
        public ushort k10min;
        /// <summary>K11 Parameter minimum</summary>
        public ushort k11min;
        /// <summary>K12 Parameter minimum</summary>
        public ushort k12min;

        /// <summary>K1 Parameter maximum</summary>
        public ushort k1max;
        /// <summary>K2 Parameter maximum</summary>
        public ushort k2max;
        /// <summary>K3 Parameter maximum</summary>
        public ushort k3max;
        /// <summary>K4 Parameter maximum</summary>
        public ushort k4max;
        /// <summary>K5 Parameter maximum</summary>
        public ushort k5max;
        /// <summary>K6 Parameter maximum</summary>
        public ushort k6max;
        /// <summary>K7 Parameter maximum</summary>
        public ushort k7max;
        /// <summary>K8 Parameter maximum</summary>
        public ushort k8max;
        /// <summary>K9 Parameter maximum</summary>
        public ushort k9max;
        /// <summary>K10 Parameter maximum</summary>
        public ushort k10max;
        /// <summary>K11 Parameter maximum</summary>
        public ushort k11max;
        /// <summary>K12 Parameter maximum</summary>
        public ushort k12max;

        /// <summary>E1 Parameter minimum</summary>
        public ushort e1min;
        /// <summary>E2 Parameter minimum</summary>
        public ushort e2min;
        /// <summary>E3 Parameter minimum</summary>
        public ushort e3min;
        /// <summary>A1 Parameter minimum</summary>
        public ushort a1min;
        /// <summary>A2 Parameter minimum</summary>
        public ushort a2min;

        /// <summary>E1 Parameter maximum</summary>
        public ushort e1max;
        /// <summary>E2 Parameter maximum</summary>
        public ushort e2max;
        /// <summary>E3 Parameter maximum</summary>
        public ushort e3max;
        /// <summary>A1 Parameter maximum</summary>
        public ushort a1max;
        /// <summary>A2 Parameter maximum</summary>
        public ushort a2max;

        private Label label4;
        private Label label3;
        /// <summary>
        /// Each text box is tied to its field only by the explicit calls in MezeForm_Shown and
        /// button1_Click, so a new parameter needs a line in both.
        /// </summary>
        private TextBox k5_max;
        private TextBox k4_max;
        private TextBox k3_max;
        private TextBox k2_max;
        private TextBox k1_max;
        private TextBox k5_min;
        private TextBox k4_min;
        private TextBox k3_min;
        private TextBox k2_min;
        private TextBox k1_min;
        private Label label21;
        private Label label20;
        private Label label6;
        private Label label2;
        private Label label1;
        private Button button1;
        private TextBox k8_max;
        private TextBox k7_max;
        private TextBox k6_max;
        private TextBox k8_min;
        private TextBox k7_min;
        private TextBox k6_min;
        private Label label14;
        private Label label15;
        private Label label16;
        private TextBox k11_max;
        private TextBox k10_max;
        private TextBox k9_max;
        private TextBox k11_min;
        private TextBox k10_min;
        private TextBox k9_min;
        private Label label22;
        private Label label23;
        private Label label24;
        private TextBox k12_max;
        private TextBox k12_min;
        private Label label26;
        private TextBox E1_max;
        private TextBox E1_min;
        private Label label28;
        private TextBox E2_max;
        private TextBox E2_min;
        private Label label30;
        private TextBox E3_max;
        private TextBox E3_min;
        private Label label32;
        private TextBox A1_max;
        private TextBox A1_min;
        private Label label34;
        private TextBox A2_max;
        private TextBox A2_min;
        private Label label36;
        /// <summary>Folder with the data set</summary>
        public string Folder = "";

        /// <summary>Constructor</summary>
        public MezeForm()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The flag starts true and tryConvert can only clear it.
            bool ok = true;
            // Every box is converted even after a failure, so one click marks all bad boxes.
            // Fields for the boxes that did parse are updated even when the form stays open.
            tryConvert(k1_min, ref k1min, ref ok);
            tryConvert(k1_max, ref k1max, ref ok);
            tryConvert(k2_min, ref k2min, ref ok);
            tryConvert(k2_max, ref k2max, ref ok);
            tryConvert(k3_min, ref k3min, ref ok);
            tryConvert(k3_max, ref k3max, ref ok);
            tryConvert(k4_min, ref k4min, ref ok);
            tryConvert(k4_max, ref k4max, ref ok);
            tryConvert(k5_min, ref k5min, ref ok);
            tryConvert(k5_max, ref k5max, ref ok);
            tryConvert(k6_min, ref k6min, ref ok);
            tryConvert(k6_max, ref k6max, ref ok);
            tryConvert(k7_min, ref k7min, ref ok);
            tryConvert(k7_max, ref k7max, ref ok);
            tryConvert(k8_min, ref k8min, ref ok);
            tryConvert(k8_max, ref k8max, ref ok);
            tryConvert(k9_min, ref k9min, ref ok);
            tryConvert(k9_max, ref k9max, ref ok);
            tryConvert(k10_min, ref k10min, ref ok);
            tryConvert(k10_max, ref k10max, ref ok);
            tryConvert(k11_min, ref k11min, ref ok);
            tryConvert(k11_max, ref k11max, ref ok);
            tryConvert(k12_min, ref k12min, ref ok);
            tryConvert(k12_max, ref k12max, ref ok);
            tryConvert(E1_min, ref e1min, ref ok);
            tryConvert(E1_max, ref e1max, ref ok);
            tryConvert(E2_min, ref e2min, ref ok);
            tryConvert(E2_max, ref e2max, ref ok);
            tryConvert(E3_min, ref e3min, ref ok);
            tryConvert(E3_max, ref e3max, ref ok);
            tryConvert(A1_min, ref a1min, ref ok);
            tryConvert(A1_max, ref a1max, ref ok);
            tryConvert(A2_min, ref a2min, ref ok);
            tryConvert(A2_max, ref a2max, ref ok);
            // OK is set true only here, so closing the window any other way leaves it as the
            // caller had it.
            if (ok)
            {
                OK = true;
                this.Close();
            }
        }

        /// <summary>Trying converting</summary>
        private void tryConvert(TextBox t, ref ushort k, ref bool ok)
        {
            // Convert.ToUInt16 accepts only whole numbers from 0 to 65535. For example, "70000"
            // overflows and "abc" or an empty box is a format error. Both end in the catch.
            try
            {
                k = Convert.ToUInt16(t.Text);
            }
            catch
            {
                // A failed box resets its field to 0 and shows "ERR". That text fails again on the
                // next click unless the user replaces it.
                k = 0;
                t.Text = "ERR";
                ok = false;
            }
        }
        /// <summary>
        /// Shown runs only the first time the form is displayed, so the fields must be set before
        /// Show or ShowDialog. Values changed later are not copied into the boxes.
        /// </summary>
        private void MezeForm_Shown(object sender, System.EventArgs e)
        {
            k1_min.Text = k1min.ToString();
            k1_max.Text = k1max.ToString();
            k2_min.Text = k2min.ToString();
            k2_max.Text = k2max.ToString();
            k3_min.Text = k3min.ToString();
            k3_max.Text = k3max.ToString();
            k4_min.Text = k4min.ToString();
            k4_max.Text = k4max.ToString();
            k5_min.Text = k5min.ToString();
            k5_max.Text = k5max.ToString();
            k6_min.Text = k6min.ToString();
            k6_max.Text = k6max.ToString();
            k7_min.Text = k7min.ToString();
            k7_max.Text = k7max.ToString();
            k8_min.Text = k8min.ToString();
            k8_max.Text = k8max.ToString();
            k9_min.Text = k9min.ToString();
            k9_max.Text = k9max.ToString();
            k10_min.Text = k10min.ToString();
            k10_max.Text = k10max.ToString();
            k11_min.Text = k11min.ToString();
            k11_max.Text = k11max.ToString();
            k12_min.Text = k12min.ToString();
            k12_max.Text = k12max.ToString();
            E1_min.Text = e1min.ToString();
            E1_max.Text = e1max.ToString();
            E2_min.Text = e2min.ToString();
            E2_max.Text = e2max.ToString();
            E3_min.Text = e3min.ToString();
            E3_max.Text = e3max.ToString();
            A1_min.Text = a1min.ToString();
            A1_max.Text = a1max.ToString();
            A2_min.Text = a2min.ToString();
            A2_max.Text = a2max.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the K rows in two columns, min at x 56 and max at x 133, 26 pixels apart from y
        /// 30. The E and A rows sit at x 272 and 349, with a one-row gap between E3 and A1. Tab
        /// indexes run min then max for each row, 0 to 33, so Tab moves across a row and then down.
        /// This method also wires the OK button's Click and the form's Shown events, which drive
        /// the whole edit cycle.
        /// </summary>
        private void InitializeComponent()
        {
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            k5_max = new System.Windows.Forms.TextBox();
            k4_max = new System.Windows.Forms.TextBox();
            k3_max = new System.Windows.Forms.TextBox();
            k2_max = new System.Windows.Forms.TextBox();
            k1_max = new System.Windows.Forms.TextBox();
            k5_min = new System.Windows.Forms.TextBox();
            k4_min = new System.Windows.Forms.TextBox();
            k3_min = new System.Windows.Forms.TextBox();
            k2_min = new System.Windows.Forms.TextBox();
            k1_min = new System.Windows.Forms.TextBox();
            label21 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            k8_max = new System.Windows.Forms.TextBox();
            k7_max = new System.Windows.Forms.TextBox();
            k6_max = new System.Windows.Forms.TextBox();
            k8_min = new System.Windows.Forms.TextBox();
            k7_min = new System.Windows.Forms.TextBox();
            k6_min = new System.Windows.Forms.TextBox();
            label14 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            k11_max = new System.Windows.Forms.TextBox();
            k10_max = new System.Windows.Forms.TextBox();
            k9_max = new System.Windows.Forms.TextBox();
            k11_min = new System.Windows.Forms.TextBox();
            k10_min = new System.Windows.Forms.TextBox();
            k9_min = new System.Windows.Forms.TextBox();
            label22 = new System.Windows.Forms.Label();
            label23 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            k12_max = new System.Windows.Forms.TextBox();
            k12_min = new System.Windows.Forms.TextBox();
            label26 = new System.Windows.Forms.Label();
            E1_max = new System.Windows.Forms.TextBox();
            E1_min = new System.Windows.Forms.TextBox();
            label28 = new System.Windows.Forms.Label();
            E2_max = new System.Windows.Forms.TextBox();
            E2_min = new System.Windows.Forms.TextBox();
            label30 = new System.Windows.Forms.Label();
            E3_max = new System.Windows.Forms.TextBox();
            E3_min = new System.Windows.Forms.TextBox();
            label32 = new System.Windows.Forms.Label();
            A1_max = new System.Windows.Forms.TextBox();
            A1_min = new System.Windows.Forms.TextBox();
            label34 = new System.Windows.Forms.Label();
            A2_max = new System.Windows.Forms.TextBox();
            A2_min = new System.Windows.Forms.TextBox();
            label36 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label4.Location = new System.Drawing.Point(152, 14);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(30, 13);
            label4.TabIndex = 49;
            label4.Text = "Max";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label3.Location = new System.Drawing.Point(78, 14);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(27, 13);
            label3.TabIndex = 48;
            label3.Text = "Min";
            // 
            // k5_max
            // 
            k5_max.Location = new System.Drawing.Point(133, 134);
            k5_max.Name = "k5_max";
            k5_max.Size = new System.Drawing.Size(71, 20);
            k5_max.TabIndex = 9;
            // 
            // k4_max
            // 
            k4_max.Location = new System.Drawing.Point(133, 108);
            k4_max.Name = "k4_max";
            k4_max.Size = new System.Drawing.Size(71, 20);
            k4_max.TabIndex = 7;
            // 
            // k3_max
            // 
            k3_max.Location = new System.Drawing.Point(133, 82);
            k3_max.Name = "k3_max";
            k3_max.Size = new System.Drawing.Size(71, 20);
            k3_max.TabIndex = 5;
            // 
            // k2_max
            // 
            k2_max.Location = new System.Drawing.Point(133, 56);
            k2_max.Name = "k2_max";
            k2_max.Size = new System.Drawing.Size(71, 20);
            k2_max.TabIndex = 3;
            // 
            // k1_max
            // 
            k1_max.Location = new System.Drawing.Point(133, 30);
            k1_max.Name = "k1_max";
            k1_max.Size = new System.Drawing.Size(71, 20);
            k1_max.TabIndex = 1;
            // 
            // k5_min
            // 
            k5_min.Location = new System.Drawing.Point(56, 134);
            k5_min.Name = "k5_min";
            k5_min.Size = new System.Drawing.Size(71, 20);
            k5_min.TabIndex = 8;
            // 
            // k4_min
            // 
            k4_min.Location = new System.Drawing.Point(56, 108);
            k4_min.Name = "k4_min";
            k4_min.Size = new System.Drawing.Size(71, 20);
            k4_min.TabIndex = 6;
            // 
            // k3_min
            // 
            k3_min.Location = new System.Drawing.Point(56, 82);
            k3_min.Name = "k3_min";
            k3_min.Size = new System.Drawing.Size(71, 20);
            k3_min.TabIndex = 4;
            // 
            // k2_min
            // 
            k2_min.Location = new System.Drawing.Point(56, 56);
            k2_min.Name = "k2_min";
            k2_min.Size = new System.Drawing.Size(71, 20);
            k2_min.TabIndex = 2;
            // 
            // k1_min
            // 
            k1_min.Location = new System.Drawing.Point(56, 30);
            k1_min.Name = "k1_min";
            k1_min.Size = new System.Drawing.Size(71, 20);
            k1_min.TabIndex = 0;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label21.Location = new System.Drawing.Point(15, 137);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(26, 13);
            label21.TabIndex = 37;
            label21.Text = "K5:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label20.Location = new System.Drawing.Point(15, 111);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(26, 13);
            label20.TabIndex = 36;
            label20.Text = "K4:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label6.Location = new System.Drawing.Point(15, 85);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(26, 13);
            label6.TabIndex = 35;
            label6.Text = "K3:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label2.Location = new System.Drawing.Point(15, 59);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(26, 13);
            label2.TabIndex = 34;
            label2.Text = "K2:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label1.Location = new System.Drawing.Point(15, 33);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(26, 13);
            label1.TabIndex = 33;
            label1.Text = "K1:";
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(310, 194);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 50;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // k8_max
            // 
            k8_max.Location = new System.Drawing.Point(133, 212);
            k8_max.Name = "k8_max";
            k8_max.Size = new System.Drawing.Size(71, 20);
            k8_max.TabIndex = 15;
            // 
            // k7_max
            // 
            k7_max.Location = new System.Drawing.Point(133, 186);
            k7_max.Name = "k7_max";
            k7_max.Size = new System.Drawing.Size(71, 20);
            k7_max.TabIndex = 13;
            // 
            // k6_max
            // 
            k6_max.Location = new System.Drawing.Point(133, 160);
            k6_max.Name = "k6_max";
            k6_max.Size = new System.Drawing.Size(71, 20);
            k6_max.TabIndex = 11;
            // 
            // k8_min
            // 
            k8_min.Location = new System.Drawing.Point(56, 212);
            k8_min.Name = "k8_min";
            k8_min.Size = new System.Drawing.Size(71, 20);
            k8_min.TabIndex = 14;
            // 
            // k7_min
            // 
            k7_min.Location = new System.Drawing.Point(56, 186);
            k7_min.Name = "k7_min";
            k7_min.Size = new System.Drawing.Size(71, 20);
            k7_min.TabIndex = 12;
            // 
            // k6_min
            // 
            k6_min.Location = new System.Drawing.Point(56, 160);
            k6_min.Name = "k6_min";
            k6_min.Size = new System.Drawing.Size(71, 20);
            k6_min.TabIndex = 10;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label14.Location = new System.Drawing.Point(15, 215);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(26, 13);
            label14.TabIndex = 58;
            label14.Text = "K8:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label15.Location = new System.Drawing.Point(15, 189);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(26, 13);
            label15.TabIndex = 57;
            label15.Text = "K7:";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label16.Location = new System.Drawing.Point(15, 163);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(26, 13);
            label16.TabIndex = 56;
            label16.Text = "K6:";
            // 
            // k11_max
            // 
            k11_max.Location = new System.Drawing.Point(133, 290);
            k11_max.Name = "k11_max";
            k11_max.Size = new System.Drawing.Size(71, 20);
            k11_max.TabIndex = 21;
            // 
            // k10_max
            // 
            k10_max.Location = new System.Drawing.Point(133, 264);
            k10_max.Name = "k10_max";
            k10_max.Size = new System.Drawing.Size(71, 20);
            k10_max.TabIndex = 19;
            // 
            // k9_max
            // 
            k9_max.Location = new System.Drawing.Point(133, 238);
            k9_max.Name = "k9_max";
            k9_max.Size = new System.Drawing.Size(71, 20);
            k9_max.TabIndex = 17;
            // 
            // k11_min
            // 
            k11_min.Location = new System.Drawing.Point(56, 290);
            k11_min.Name = "k11_min";
            k11_min.Size = new System.Drawing.Size(71, 20);
            k11_min.TabIndex = 20;
            // 
            // k10_min
            // 
            k10_min.Location = new System.Drawing.Point(56, 264);
            k10_min.Name = "k10_min";
            k10_min.Size = new System.Drawing.Size(71, 20);
            k10_min.TabIndex = 18;
            // 
            // k9_min
            // 
            k9_min.Location = new System.Drawing.Point(56, 238);
            k9_min.Name = "k9_min";
            k9_min.Size = new System.Drawing.Size(71, 20);
            k9_min.TabIndex = 16;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label22.Location = new System.Drawing.Point(15, 293);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(33, 13);
            label22.TabIndex = 70;
            label22.Text = "K11:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label23.Location = new System.Drawing.Point(15, 267);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(33, 13);
            label23.TabIndex = 69;
            label23.Text = "K10:";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label24.Location = new System.Drawing.Point(15, 241);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(26, 13);
            label24.TabIndex = 68;
            label24.Text = "K9:";
            // 
            // k12_max
            // 
            k12_max.Location = new System.Drawing.Point(133, 316);
            k12_max.Name = "k12_max";
            k12_max.Size = new System.Drawing.Size(71, 20);
            k12_max.TabIndex = 23;
            // 
            // k12_min
            // 
            k12_min.Location = new System.Drawing.Point(56, 316);
            k12_min.Name = "k12_min";
            k12_min.Size = new System.Drawing.Size(71, 20);
            k12_min.TabIndex = 22;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label26.Location = new System.Drawing.Point(15, 319);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(33, 13);
            label26.TabIndex = 80;
            label26.Text = "K12:";
            // 
            // E1_max
            // 
            E1_max.Location = new System.Drawing.Point(349, 30);
            E1_max.Name = "E1_max";
            E1_max.Size = new System.Drawing.Size(71, 20);
            E1_max.TabIndex = 25;
            // 
            // E1_min
            // 
            E1_min.Location = new System.Drawing.Point(272, 30);
            E1_min.Name = "E1_min";
            E1_min.Size = new System.Drawing.Size(71, 20);
            E1_min.TabIndex = 24;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label28.Location = new System.Drawing.Point(231, 33);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(26, 13);
            label28.TabIndex = 84;
            label28.Text = "E1:";
            // 
            // E2_max
            // 
            E2_max.Location = new System.Drawing.Point(349, 56);
            E2_max.Name = "E2_max";
            E2_max.Size = new System.Drawing.Size(71, 20);
            E2_max.TabIndex = 27;
            // 
            // E2_min
            // 
            E2_min.Location = new System.Drawing.Point(272, 56);
            E2_min.Name = "E2_min";
            E2_min.Size = new System.Drawing.Size(71, 20);
            E2_min.TabIndex = 26;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label30.Location = new System.Drawing.Point(231, 59);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(26, 13);
            label30.TabIndex = 88;
            label30.Text = "E2:";
            // 
            // E3_max
            // 
            E3_max.Location = new System.Drawing.Point(349, 82);
            E3_max.Name = "E3_max";
            E3_max.Size = new System.Drawing.Size(71, 20);
            E3_max.TabIndex = 29;
            // 
            // E3_min
            // 
            E3_min.Location = new System.Drawing.Point(272, 82);
            E3_min.Name = "E3_min";
            E3_min.Size = new System.Drawing.Size(71, 20);
            E3_min.TabIndex = 28;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label32.Location = new System.Drawing.Point(231, 85);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(26, 13);
            label32.TabIndex = 92;
            label32.Text = "E3:";
            // 
            // A1_max
            // 
            A1_max.Location = new System.Drawing.Point(349, 134);
            A1_max.Name = "A1_max";
            A1_max.Size = new System.Drawing.Size(71, 20);
            A1_max.TabIndex = 31;
            // 
            // A1_min
            // 
            A1_min.Location = new System.Drawing.Point(272, 134);
            A1_min.Name = "A1_min";
            A1_min.Size = new System.Drawing.Size(71, 20);
            A1_min.TabIndex = 30;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label34.Location = new System.Drawing.Point(231, 137);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(26, 13);
            label34.TabIndex = 96;
            label34.Text = "A1:";
            // 
            // A2_max
            // 
            A2_max.Location = new System.Drawing.Point(349, 160);
            A2_max.Name = "A2_max";
            A2_max.Size = new System.Drawing.Size(71, 20);
            A2_max.TabIndex = 33;
            // 
            // A2_min
            // 
            A2_min.Location = new System.Drawing.Point(272, 160);
            A2_min.Name = "A2_min";
            A2_min.Size = new System.Drawing.Size(71, 20);
            A2_min.TabIndex = 32;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label36.Location = new System.Drawing.Point(231, 163);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(26, 13);
            label36.TabIndex = 100;
            label36.Text = "A2:";
            // 
            // MezeForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(448, 344);
            Controls.Add(A2_max);
            Controls.Add(A2_min);
            Controls.Add(label36);
            Controls.Add(A1_max);
            Controls.Add(A1_min);
            Controls.Add(label34);
            Controls.Add(E3_max);
            Controls.Add(E3_min);
            Controls.Add(label32);
            Controls.Add(E2_max);
            Controls.Add(E2_min);
            Controls.Add(label30);
            Controls.Add(E1_max);
            Controls.Add(E1_min);
            Controls.Add(label28);
            Controls.Add(k12_max);
            Controls.Add(k12_min);
            Controls.Add(label26);
            Controls.Add(k11_max);
            Controls.Add(k10_max);
            Controls.Add(k9_max);
            Controls.Add(k11_min);
            Controls.Add(k10_min);
            Controls.Add(k9_min);
            Controls.Add(label22);
            Controls.Add(label23);
            Controls.Add(label24);
            Controls.Add(k8_max);
            Controls.Add(k7_max);
            Controls.Add(k6_max);
            Controls.Add(k8_min);
            Controls.Add(k7_min);
            Controls.Add(k6_min);
            Controls.Add(label14);
            Controls.Add(label15);
            Controls.Add(label16);
            Controls.Add(button1);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(k5_max);
            Controls.Add(k4_max);
            Controls.Add(k3_max);
            Controls.Add(k2_max);
            Controls.Add(k1_max);
            Controls.Add(k5_min);
            Controls.Add(k4_min);
            Controls.Add(k3_min);
            Controls.Add(k2_min);
            Controls.Add(k1_min);
            Controls.Add(label21);
            Controls.Add(label20);
            Controls.Add(label6);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "MezeForm";
            Text = "MezeForm";
            Shown += new System.EventHandler(this.MezeForm_Shown);
            ResumeLayout(false);
            PerformLayout();

        }


    }
}
