namespace Client.Panels.Sched
{
    partial class PNL_TimeBase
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.l_0 = new System.Windows.Forms.Label();
            this.l_15 = new System.Windows.Forms.Label();
            this.l_16 = new System.Windows.Forms.Label();
            this.l_23 = new System.Windows.Forms.Label();
            this.l_14 = new System.Windows.Forms.Label();
            this.l_22 = new System.Windows.Forms.Label();
            this.l_21 = new System.Windows.Forms.Label();
            this.l_17 = new System.Windows.Forms.Label();
            this.l_1 = new System.Windows.Forms.Label();
            this.l_20 = new System.Windows.Forms.Label();
            this.l_2 = new System.Windows.Forms.Label();
            this.l_19 = new System.Windows.Forms.Label();
            this.l_18 = new System.Windows.Forms.Label();
            this.l_3 = new System.Windows.Forms.Label();
            this.l_4 = new System.Windows.Forms.Label();
            this.l_5 = new System.Windows.Forms.Label();
            this.l_6 = new System.Windows.Forms.Label();
            this.l_13 = new System.Windows.Forms.Label();
            this.l_12 = new System.Windows.Forms.Label();
            this.l_11 = new System.Windows.Forms.Label();
            this.l_7 = new System.Windows.Forms.Label();
            this.l_8 = new System.Windows.Forms.Label();
            this.l_9 = new System.Windows.Forms.Label();
            this.l_10 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.p_scroll = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 24;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.166667F));
            this.tableLayoutPanel1.Controls.Add(this.l_0, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_15, 15, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_16, 16, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_23, 23, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_14, 14, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_22, 22, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_21, 21, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_17, 17, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_20, 20, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_19, 19, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_18, 18, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_3, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_4, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_5, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_6, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_13, 13, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_12, 12, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_11, 11, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_7, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_8, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_9, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.l_10, 10, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(88, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1030, 25);
            this.tableLayoutPanel1.TabIndex = 31;
            // 
            // l_0
            // 
            this.l_0.BackColor = System.Drawing.Color.Yellow;
            this.l_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_0.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_0.Location = new System.Drawing.Point(0, 0);
            this.l_0.Margin = new System.Windows.Forms.Padding(0);
            this.l_0.Name = "l_0";
            this.l_0.Size = new System.Drawing.Size(42, 25);
            this.l_0.TabIndex = 14;
            this.l_0.Text = "00:00";
            this.l_0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_15
            // 
            this.l_15.BackColor = System.Drawing.Color.Yellow;
            this.l_15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_15.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_15.Location = new System.Drawing.Point(630, 0);
            this.l_15.Margin = new System.Windows.Forms.Padding(0);
            this.l_15.Name = "l_15";
            this.l_15.Size = new System.Drawing.Size(42, 25);
            this.l_15.TabIndex = 29;
            this.l_15.Text = "15:00";
            this.l_15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_16
            // 
            this.l_16.BackColor = System.Drawing.Color.Yellow;
            this.l_16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_16.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_16.Location = new System.Drawing.Point(672, 0);
            this.l_16.Margin = new System.Windows.Forms.Padding(0);
            this.l_16.Name = "l_16";
            this.l_16.Size = new System.Drawing.Size(42, 25);
            this.l_16.TabIndex = 28;
            this.l_16.Text = "16:00";
            this.l_16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_23
            // 
            this.l_23.BackColor = System.Drawing.Color.Yellow;
            this.l_23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_23.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_23.Location = new System.Drawing.Point(966, 0);
            this.l_23.Margin = new System.Windows.Forms.Padding(0);
            this.l_23.Name = "l_23";
            this.l_23.Size = new System.Drawing.Size(64, 25);
            this.l_23.TabIndex = 27;
            this.l_23.Text = "23:00";
            this.l_23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_14
            // 
            this.l_14.BackColor = System.Drawing.Color.Yellow;
            this.l_14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_14.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_14.Location = new System.Drawing.Point(588, 0);
            this.l_14.Margin = new System.Windows.Forms.Padding(0);
            this.l_14.Name = "l_14";
            this.l_14.Size = new System.Drawing.Size(42, 25);
            this.l_14.TabIndex = 30;
            this.l_14.Text = "14:00";
            this.l_14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_22
            // 
            this.l_22.BackColor = System.Drawing.Color.Yellow;
            this.l_22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_22.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_22.Location = new System.Drawing.Point(924, 0);
            this.l_22.Margin = new System.Windows.Forms.Padding(0);
            this.l_22.Name = "l_22";
            this.l_22.Size = new System.Drawing.Size(42, 25);
            this.l_22.TabIndex = 22;
            this.l_22.Text = "22:00";
            this.l_22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_21
            // 
            this.l_21.BackColor = System.Drawing.Color.Yellow;
            this.l_21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_21.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_21.Location = new System.Drawing.Point(882, 0);
            this.l_21.Margin = new System.Windows.Forms.Padding(0);
            this.l_21.Name = "l_21";
            this.l_21.Size = new System.Drawing.Size(42, 25);
            this.l_21.TabIndex = 23;
            this.l_21.Text = "21:00";
            this.l_21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_17
            // 
            this.l_17.BackColor = System.Drawing.Color.Yellow;
            this.l_17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_17.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_17.Location = new System.Drawing.Point(714, 0);
            this.l_17.Margin = new System.Windows.Forms.Padding(0);
            this.l_17.Name = "l_17";
            this.l_17.Size = new System.Drawing.Size(42, 25);
            this.l_17.TabIndex = 24;
            this.l_17.Text = "17:00";
            this.l_17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_1
            // 
            this.l_1.BackColor = System.Drawing.Color.Yellow;
            this.l_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_1.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_1.Location = new System.Drawing.Point(42, 0);
            this.l_1.Margin = new System.Windows.Forms.Padding(0);
            this.l_1.Name = "l_1";
            this.l_1.Size = new System.Drawing.Size(42, 25);
            this.l_1.TabIndex = 13;
            this.l_1.Text = "01:00";
            this.l_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_20
            // 
            this.l_20.BackColor = System.Drawing.Color.Yellow;
            this.l_20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_20.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_20.Location = new System.Drawing.Point(840, 0);
            this.l_20.Margin = new System.Windows.Forms.Padding(0);
            this.l_20.Name = "l_20";
            this.l_20.Size = new System.Drawing.Size(42, 25);
            this.l_20.TabIndex = 21;
            this.l_20.Text = "20:00";
            this.l_20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_2
            // 
            this.l_2.BackColor = System.Drawing.Color.Yellow;
            this.l_2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_2.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_2.Location = new System.Drawing.Point(84, 0);
            this.l_2.Margin = new System.Windows.Forms.Padding(0);
            this.l_2.Name = "l_2";
            this.l_2.Size = new System.Drawing.Size(42, 25);
            this.l_2.TabIndex = 15;
            this.l_2.Text = "02:00";
            this.l_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_19
            // 
            this.l_19.BackColor = System.Drawing.Color.Yellow;
            this.l_19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_19.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_19.Location = new System.Drawing.Point(798, 0);
            this.l_19.Margin = new System.Windows.Forms.Padding(0);
            this.l_19.Name = "l_19";
            this.l_19.Size = new System.Drawing.Size(42, 25);
            this.l_19.TabIndex = 19;
            this.l_19.Text = "19:00";
            this.l_19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_18
            // 
            this.l_18.BackColor = System.Drawing.Color.Yellow;
            this.l_18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_18.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_18.Location = new System.Drawing.Point(756, 0);
            this.l_18.Margin = new System.Windows.Forms.Padding(0);
            this.l_18.Name = "l_18";
            this.l_18.Size = new System.Drawing.Size(42, 25);
            this.l_18.TabIndex = 20;
            this.l_18.Text = "18:00";
            this.l_18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_3
            // 
            this.l_3.BackColor = System.Drawing.Color.Yellow;
            this.l_3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_3.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_3.Location = new System.Drawing.Point(126, 0);
            this.l_3.Margin = new System.Windows.Forms.Padding(0);
            this.l_3.Name = "l_3";
            this.l_3.Size = new System.Drawing.Size(42, 25);
            this.l_3.TabIndex = 17;
            this.l_3.Text = "03:00";
            this.l_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_4
            // 
            this.l_4.BackColor = System.Drawing.Color.Yellow;
            this.l_4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_4.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_4.Location = new System.Drawing.Point(168, 0);
            this.l_4.Margin = new System.Windows.Forms.Padding(0);
            this.l_4.Name = "l_4";
            this.l_4.Size = new System.Drawing.Size(42, 25);
            this.l_4.TabIndex = 16;
            this.l_4.Text = "04:00";
            this.l_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_5
            // 
            this.l_5.BackColor = System.Drawing.Color.Yellow;
            this.l_5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_5.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_5.Location = new System.Drawing.Point(210, 0);
            this.l_5.Margin = new System.Windows.Forms.Padding(0);
            this.l_5.Name = "l_5";
            this.l_5.Size = new System.Drawing.Size(42, 25);
            this.l_5.TabIndex = 12;
            this.l_5.Text = "05:00";
            this.l_5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_6
            // 
            this.l_6.BackColor = System.Drawing.Color.Yellow;
            this.l_6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_6.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_6.Location = new System.Drawing.Point(252, 0);
            this.l_6.Margin = new System.Windows.Forms.Padding(0);
            this.l_6.Name = "l_6";
            this.l_6.Size = new System.Drawing.Size(42, 25);
            this.l_6.TabIndex = 8;
            this.l_6.Text = "06:00";
            this.l_6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_13
            // 
            this.l_13.BackColor = System.Drawing.Color.Yellow;
            this.l_13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_13.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_13.Location = new System.Drawing.Point(546, 0);
            this.l_13.Margin = new System.Windows.Forms.Padding(0);
            this.l_13.Name = "l_13";
            this.l_13.Size = new System.Drawing.Size(42, 25);
            this.l_13.TabIndex = 25;
            this.l_13.Text = "13:00";
            this.l_13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_12
            // 
            this.l_12.BackColor = System.Drawing.Color.Yellow;
            this.l_12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_12.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_12.Location = new System.Drawing.Point(504, 0);
            this.l_12.Margin = new System.Windows.Forms.Padding(0);
            this.l_12.Name = "l_12";
            this.l_12.Size = new System.Drawing.Size(42, 25);
            this.l_12.TabIndex = 26;
            this.l_12.Text = "12:00";
            this.l_12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_11
            // 
            this.l_11.BackColor = System.Drawing.Color.Yellow;
            this.l_11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_11.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_11.Location = new System.Drawing.Point(462, 0);
            this.l_11.Margin = new System.Windows.Forms.Padding(0);
            this.l_11.Name = "l_11";
            this.l_11.Size = new System.Drawing.Size(42, 25);
            this.l_11.TabIndex = 18;
            this.l_11.Text = "11:00";
            this.l_11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_7
            // 
            this.l_7.BackColor = System.Drawing.Color.Yellow;
            this.l_7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_7.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_7.Location = new System.Drawing.Point(294, 0);
            this.l_7.Margin = new System.Windows.Forms.Padding(0);
            this.l_7.Name = "l_7";
            this.l_7.Size = new System.Drawing.Size(42, 25);
            this.l_7.TabIndex = 7;
            this.l_7.Text = "07:00";
            this.l_7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_8
            // 
            this.l_8.BackColor = System.Drawing.Color.Yellow;
            this.l_8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_8.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_8.Location = new System.Drawing.Point(336, 0);
            this.l_8.Margin = new System.Windows.Forms.Padding(0);
            this.l_8.Name = "l_8";
            this.l_8.Size = new System.Drawing.Size(42, 25);
            this.l_8.TabIndex = 9;
            this.l_8.Text = "08:00";
            this.l_8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_9
            // 
            this.l_9.BackColor = System.Drawing.Color.Yellow;
            this.l_9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_9.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_9.Location = new System.Drawing.Point(378, 0);
            this.l_9.Margin = new System.Windows.Forms.Padding(0);
            this.l_9.Name = "l_9";
            this.l_9.Size = new System.Drawing.Size(42, 25);
            this.l_9.TabIndex = 11;
            this.l_9.Text = "09:00";
            this.l_9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_10
            // 
            this.l_10.BackColor = System.Drawing.Color.Yellow;
            this.l_10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_10.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.l_10.Location = new System.Drawing.Point(420, 0);
            this.l_10.Margin = new System.Windows.Forms.Padding(0);
            this.l_10.Name = "l_10";
            this.l_10.Size = new System.Drawing.Size(42, 25);
            this.l_10.TabIndex = 10;
            this.l_10.Text = "10:00";
            this.l_10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.YellowGreen;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(1);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(88, 25);
            this.panel5.TabIndex = 1;
            // 
            // p_scroll
            // 
            this.p_scroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.p_scroll.Location = new System.Drawing.Point(1118, 0);
            this.p_scroll.Name = "p_scroll";
            this.p_scroll.Size = new System.Drawing.Size(18, 25);
            this.p_scroll.TabIndex = 0;
            this.p_scroll.Visible = false;
            // 
            // PNL_TimeBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.p_scroll);
            this.Controls.Add(this.panel5);
            this.Name = "PNL_TimeBase";
            this.Size = new System.Drawing.Size(1136, 25);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.Panel p_scroll;
        public System.Windows.Forms.Label l_0;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.Label l_15;
        public System.Windows.Forms.Label l_16;
        public System.Windows.Forms.Label l_23;
        public System.Windows.Forms.Label l_14;
        public System.Windows.Forms.Label l_22;
        public System.Windows.Forms.Label l_21;
        public System.Windows.Forms.Label l_17;
        public System.Windows.Forms.Label l_1;
        public System.Windows.Forms.Label l_20;
        public System.Windows.Forms.Label l_2;
        public System.Windows.Forms.Label l_19;
        public System.Windows.Forms.Label l_18;
        public System.Windows.Forms.Label l_3;
        public System.Windows.Forms.Label l_4;
        public System.Windows.Forms.Label l_5;
        public System.Windows.Forms.Label l_6;
        public System.Windows.Forms.Label l_13;
        public System.Windows.Forms.Label l_12;
        public System.Windows.Forms.Label l_11;
        public System.Windows.Forms.Label l_7;
        public System.Windows.Forms.Label l_8;
        public System.Windows.Forms.Label l_9;
        public System.Windows.Forms.Label l_10;

    }
}
