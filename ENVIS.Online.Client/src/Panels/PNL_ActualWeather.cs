/*
 * Shows one weather snapshot as a grid of caption and value labels. Assigning the weather property
 * stores the snapshot and calls RefreshGUI, which first blanks every value through ClearAll and
 * then fills only the fields whose nested parts are non-null. From the tabular list it picks the
 * period whose end time is closest to the current time shifted by the location's UTC offset. A
 * one-second timer uses the same offset to keep the local-time label ticking. The credit link
 * opens only absolute http or https addresses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Remoting.Structures;

namespace Client.Panels
{
    public class PNL_ActualWeather : XtraUserControl
    {
        /// <summary>
        /// Snapshot last assigned through the weather setter; RefreshGUI reads only this field, so
        /// a null value leaves the panel blank.
        /// </summary>
        private weatherdata _data;
        /// <summary>
        /// Offset in minutes added to UTC for the location's local time. RefreshGUI sets it from
        /// the timezone and ClearAll resets it to 0; timer1_Tick and GetClosestForecast both read
        /// it.
        /// </summary>
        private int utcoffset;

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private Label label1;
        private Label label7;
        private Label LBL_Country;
        private Label label5;
        private Label LBL_Tmzn;
        private Label Timezone;
        private Label LBL_Place;
        private Label label10;
        private Label label9;
        private Label LBL_Location;
        private Label LBL_Press;
        private Label LBL_Wind;
        private Label label15;
        private Label label16;
        private Label LBL_Forecast;
        private Label LBL_Temp;
        private Label LBL_WindD;
        private Label label20;
        private Label LBL_WindS;
        private Label label18;
        private Label LBL_Precip;
        private Label label22;
        private Label LBL_Alt;
        private Label label4;
        private Label LBL_Type;
        private Label label3;
        private Label LBL_GMT;
        private LinkLabel LLBL_url;
        private TextBox LBL_src;
        private Label LBL_Set;
        private Label label11;
        private Label LBL_Raise;
        private Label label6;
        private Label LBL_time;
        private Label label2;
        /// <summary>
        /// Ticks every 1000 ms (set in InitializeComponent), and is enabled only while the current
        /// snapshot carries a timezone.
        /// </summary>
        private Timer timer1;
        private Label LBL_Nextup;
        private Label label14;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Label Separator;
        private Label label13;
        private Label LBL_Date;
        private Label label8;
        private Label label12;
        private Label LBL_timerange;
        #region Translate

        /// <summary>
        /// Sets caption labels from the resource strings. The value labels also get the Place text
        /// here, but the constructor calls ClearAll right afterwards, so that text is never left
        /// visible.
        /// </summary>
        private void Translate()
        {
            groupControl1.Text = Resources.GlobalTR.ActualWeather;
            label1.Text = Resources.GlobalTR.Place + ":";
            label10.Text = Resources.GlobalTR.Forecast + ":";
            label11.Text = Resources.GlobalTR.Sunset + ":";
            label12.Text = Resources.GlobalTR.TimeRange + ":";
            label14.Text = Resources.GlobalTR.NextUpdate + ":";
            label15.Text = Resources.GlobalTR.Pressure + ":";
            label16.Text = Resources.GlobalTR.Wind + ":";
            label18.Text = Resources.GlobalTR.WindSpeed + ":";
            label2.Text = Resources.GlobalTR.LocalTime + ":";
            label20.Text = Resources.GlobalTR.WindDirection + ":";
            label22.Text = Resources.GlobalTR.Precipitation + ":";
            label3.Text = Resources.GlobalTR.Type + ":";
            label4.Text = Resources.GlobalTR.Altitude + ":";
            label5.Text = Resources.GlobalTR.Country + ":";
            label6.Text = Resources.GlobalTR.Sunrise + ":";
            label7.Text = Resources.GlobalTR.Location + ":";
            label8.Text = Resources.GlobalTR.ForecastDate + ":";
            label9.Text = Resources.GlobalTR.Temperature + ":";
            LBL_Alt.Text = Resources.GlobalTR.Place + ":";
            LBL_Country.Text = Resources.GlobalTR.Place + ":";
            LBL_Date.Text = Resources.GlobalTR.Place + ":";
            LBL_Forecast.Text = Resources.GlobalTR.Place + ":";
            LBL_GMT.Text = Resources.GlobalTR.Place + ":";
            LBL_Location.Text = Resources.GlobalTR.Place + ":";
            LBL_Nextup.Text = Resources.GlobalTR.Place + ":";
            LBL_Place.Text = Resources.GlobalTR.Place + ":";
            LBL_Precip.Text = Resources.GlobalTR.Place + ":";
            LBL_Press.Text = Resources.GlobalTR.Place + ":";
            LBL_Raise.Text = Resources.GlobalTR.Place + ":";
            LBL_Set.Text = Resources.GlobalTR.Place + ":";
            LBL_Temp.Text = Resources.GlobalTR.Place + ":";
            LBL_time.Text = Resources.GlobalTR.Place + ":";
            LBL_timerange.Text = Resources.GlobalTR.Place + ":";
            LBL_Tmzn.Text = Resources.GlobalTR.Place + ":";
            LBL_Type.Text = Resources.GlobalTR.Place + ":";
            LBL_Wind.Text = Resources.GlobalTR.Place + ":";
            LBL_WindD.Text = Resources.GlobalTR.Place + ":";
            LBL_WindS.Text = Resources.GlobalTR.Place + ":";
            Timezone.Text = Resources.GlobalTR.TimeZone + ":";
        }

        #endregion Translate

        /// <summary>
        /// InitializeComponent has to run first because Translate and ClearAll write to the
        /// controls it creates. ClearAll runs last so the value labels start empty.
        /// </summary>
        public PNL_ActualWeather()
        {
            InitializeComponent();
            Translate();
            ClearAll();
        }

        /// <summary>
        /// Write-only. Every assignment redraws the panel, and assigning null clears it.
        /// </summary>
        public weatherdata weather
        {
            set
            {
                _data = value;
                RefreshGUI();
            }
        }

        /// <summary>
        /// Resets every value label, stops the clock and zeroes the offset. A snapshot without a
        /// timezone therefore does not keep ticking with the previous location's offset.
        /// </summary>
        private void ClearAll()
        {
            // When called off the UI thread, work is handed to the UI thread through Invoke, and
            // this call returns without touching the controls itself.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshGUI));
                return;
            }
            LBL_Country.Text = "";
            LBL_Forecast.Text = "";
            LBL_Location.Text = "";
            LBL_Place.Text = "";
            LBL_Precip.Text = "";
            LBL_Press.Text = "";
            LBL_Tmzn.Text = "";
            LBL_Temp.Text = "";
            LBL_Wind.Text = "";
            LBL_WindD.Text = "";
            LBL_WindS.Text = "";
            LBL_Type.Text = "";
            LBL_Alt.Text = "";
            LBL_Tmzn.Text = "";
            LBL_GMT.Text = "";
            LBL_src.Text = "";
            LLBL_url.Text = "";
            LBL_Set.Text = "";
            LBL_Raise.Text = "";
            LBL_timerange.Text = "";
            timer1.Enabled = false;
            LBL_time.Text = "";
            LBL_Date.Text = "";
            LBL_Nextup.Text = "";
            utcoffset = 0;
        }

        /// <summary>
        /// Fills the labels from _data in nesting order: location first, then timezone, meta,
        /// coordinates, credit and forecast. Each level is checked for null before its children are
        /// read.
        /// </summary>
        private void RefreshGUI()
        {
            // The setter may run on any thread. Invoke blocks until the UI thread has run
            // RefreshGUI, then this call returns.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshGUI));
                return;
            }
            // Clearing first ensures that a field missing from the new snapshot does not keep the
            // old snapshot's value.
            ClearAll();
            // Without a location nothing else is shown, including forecast, sun and credit,
            // because all of them sit inside this block.
            if (_data != null && _data.location != null)
            {
                LBL_Country.Text = _data.location.country;
                LBL_Place.Text = _data.location.name;
                LBL_Type.Text = _data.location.type;
                if (_data.location.timezone != null)
                {
                    LBL_Tmzn.Text = _data.location.timezone.ID;
                    LBL_GMT.Text = _data.location.timezone.UTC;
                    utcoffset = _data.location.timezone.utcoffset;
                    // The clock label is filled at once so it does not stay empty until the first
                    // tick. Example: utcoffset 120 at 10:15:00 UTC shows 12:15:00.
                    timer1.Enabled = true;
                    LBL_time.Text = DateTime.UtcNow.AddMinutes(utcoffset).ToString("dd/MM/yyyy HH:mm:ss");

                }
                if (_data.meta != null)
                    LBL_Nextup.Text = _data.meta.nextupdate.ToString("g");
                if (_data.location.Location != null)
                {
                    LBL_Location.Text = _data.location.Location.latitudeString + " " + _data.location.Location.longitudeString;
                    // Altitude is printed with a fixed " m" suffix, whatever unit the data uses.
                    LBL_Alt.Text = _data.location.Location.altitude.ToString() + " m";
                }
                if (_data.credit != null && _data.credit.link != null)
                {
                    LBL_src.Text = _data.credit.link.text;
                    LLBL_url.Text = _data.credit.link.url;
                }
                // Sunrise and sunset appear only when a forecast is present, even though they are
                // read from _data.sun.
                if (_data.forecast != null)
                {
                    if (_data.sun != null)
                    {
                        LBL_Set.Text = _data.sun.set.ToShortTimeString();
                        LBL_Raise.Text = _data.sun.rise.ToShortTimeString();
                    }
                    // A non-empty list is required. GetClosestForecast returns 0 for an empty
                    // list, and indexing that would fail.
                    if (_data.forecast.tabular != null && _data.forecast.tabular.tabular != null && _data.forecast.tabular.tabular.Count > 0)
                    {
                        int l = 0;
                        l = GetClosestForecast(_data.forecast.tabular.tabular, (short)utcoffset);
                        // A null entry at the chosen index leaves all forecast labels blank rather
                        // than falling back to another entry.
                        if (_data.forecast.tabular.tabular[l] != null)
                        {
                            LBL_Date.Text = _data.forecast.tabular.tabular[l].from.ToShortDateString();
                            if (_data.forecast.tabular.tabular[l].precipitation != null)
                            {
                                LBL_Precip.Text = _data.forecast.tabular.tabular[l].precipitation.value.ToString() + " mm";
                            }
                            if (_data.forecast.tabular.tabular[l].pressure != null)
                            {
                                LBL_Press.Text = _data.forecast.tabular.tabular[l].pressure.value + " " + _data.forecast.tabular.tabular[l].pressure.unit;
                            }
                            if (_data.forecast.tabular.tabular[l].temperature != null)
                            {
                                LBL_Temp.Text = _data.forecast.tabular.tabular[l].temperature.value + " " + _data.forecast.tabular.tabular[l].temperature.unit;
                            }
                            if (_data.forecast.tabular.tabular[l].symbol != null)
                            {
                                LBL_Forecast.Text = _data.forecast.tabular.tabular[l].symbol.name;
                            }
                            if (_data.forecast.tabular.tabular[l].windDirection != null)
                            {
                                LBL_WindD.Text = _data.forecast.tabular.tabular[l].windDirection.deg + "° " + _data.forecast.tabular.tabular[l].windDirection.name;
                            }
                            // The time range is written whenever the entry exists, unlike the
                            // neighbouring fields, which each need their own sub-object.
                            LBL_timerange.Text = _data.forecast.tabular.tabular[l].from.ToShortTimeString() + " - " + _data.forecast.tabular.tabular[l].to.ToShortTimeString();
                            if (_data.forecast.tabular.tabular[l].windSpeed != null)
                            {
                                LBL_WindS.Text = _data.forecast.tabular.tabular[l].windSpeed.mps + " m/s";
                                LBL_Wind.Text = _data.forecast.tabular.tabular[l].windSpeed.name;
                            }
                            
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Linear scan that returns the index of the entry whose end time is nearest, in absolute
        /// ticks, to now shifted by utcoff. The strict less-than keeps the earliest index on ties.
        /// Example: shifted now 12:15 with entries ending 12:00 and 18:00 gives differences of 15
        /// min and 5 h 45 min, so it returns 0. An empty list returns 0.
        /// </summary>
        private int GetClosestForecast(List<time> list, short utcoff)
        {
            // Equivalent to UTC now plus utcoff minutes. The result is compared directly with each
            // entry's to value.
            DateTime c = DateTime.Now.ToUniversalTime().AddMinutes(utcoff);
            long minimumDifference = Int64.MaxValue;
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                // Distance is measured to the end of each period, not its start, so a period that
                // is about to end can win over one that has just begun.
                long diff = Math.Abs((c - list[i].to).Ticks);
                if (diff < minimumDifference)
                {
                    index = i;
                    minimumDifference = diff;
                }
            }
            return index;
        }

        /// <summary>
        /// Recomputes from UTC on every tick instead of adding a second to the previous value, so
        /// missed or late ticks do not accumulate drift.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            LBL_time.Text = DateTime.UtcNow.AddMinutes(utcoffset).ToString("dd/MM/yyyy HH:mm:ss");
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the credit link only when its text parses as an absolute URI with the http or
        /// https scheme. Any other text is ignored without a message.
        /// </summary>
        private void LLBL_url_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri uri;
            if (Uri.TryCreate(LLBL_url.Text, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }

        private void label14_Click(object sender, EventArgs e)
        {

        }

        #region Designer Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timer1 because the timer is created with that container, so
            // disposing it here also releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label2 = new System.Windows.Forms.Label();
            LBL_Nextup = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            LBL_time = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            LBL_Set = new System.Windows.Forms.Label();
            LBL_Place = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            LBL_Raise = new System.Windows.Forms.Label();
            LBL_Type = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            LBL_Country = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            LBL_WindD = new System.Windows.Forms.Label();
            LBL_Precip = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            LBL_GMT = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            LBL_WindS = new System.Windows.Forms.Label();
            LBL_Wind = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            LBL_Location = new System.Windows.Forms.Label();
            LBL_Press = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            LBL_Alt = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            Timezone = new System.Windows.Forms.Label();
            LBL_Tmzn = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            LBL_Forecast = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            LBL_Temp = new System.Windows.Forms.Label();
            Separator = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            LBL_Date = new System.Windows.Forms.Label();
            LBL_timerange = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            LBL_src = new System.Windows.Forms.TextBox();
            LLBL_url = new System.Windows.Forms.LinkLabel();
            timer1 = new System.Windows.Forms.Timer(components);
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(tableLayoutPanel1);
            groupControl1.Controls.Add(LBL_src);
            groupControl1.Controls.Add(LLBL_url);
            groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupControl1.Location = new System.Drawing.Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(368, 606);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "Actual Weather";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(label2, 0, 0);
            tableLayoutPanel1.Controls.Add(LBL_Nextup, 2, 1);
            tableLayoutPanel1.Controls.Add(label14, 0, 1);
            tableLayoutPanel1.Controls.Add(LBL_time, 2, 0);
            tableLayoutPanel1.Controls.Add(label1, 0, 5);
            tableLayoutPanel1.Controls.Add(LBL_Set, 2, 21);
            tableLayoutPanel1.Controls.Add(LBL_Place, 2, 5);
            tableLayoutPanel1.Controls.Add(label11, 0, 21);
            tableLayoutPanel1.Controls.Add(label3, 0, 6);
            tableLayoutPanel1.Controls.Add(LBL_Raise, 2, 20);
            tableLayoutPanel1.Controls.Add(LBL_Type, 2, 6);
            tableLayoutPanel1.Controls.Add(label6, 0, 20);
            tableLayoutPanel1.Controls.Add(label5, 0, 7);
            tableLayoutPanel1.Controls.Add(LBL_Country, 2, 7);
            tableLayoutPanel1.Controls.Add(label7, 0, 8);
            tableLayoutPanel1.Controls.Add(LBL_WindD, 2, 19);
            tableLayoutPanel1.Controls.Add(LBL_Precip, 2, 15);
            tableLayoutPanel1.Controls.Add(label20, 0, 19);
            tableLayoutPanel1.Controls.Add(LBL_GMT, 2, 11);
            tableLayoutPanel1.Controls.Add(label18, 0, 18);
            tableLayoutPanel1.Controls.Add(LBL_WindS, 2, 18);
            tableLayoutPanel1.Controls.Add(LBL_Wind, 2, 17);
            tableLayoutPanel1.Controls.Add(label22, 0, 15);
            tableLayoutPanel1.Controls.Add(LBL_Location, 2, 8);
            tableLayoutPanel1.Controls.Add(LBL_Press, 2, 16);
            tableLayoutPanel1.Controls.Add(label16, 0, 17);
            tableLayoutPanel1.Controls.Add(LBL_Alt, 2, 9);
            tableLayoutPanel1.Controls.Add(label4, 0, 9);
            tableLayoutPanel1.Controls.Add(label15, 0, 16);
            tableLayoutPanel1.Controls.Add(Timezone, 0, 10);
            tableLayoutPanel1.Controls.Add(LBL_Tmzn, 2, 10);
            tableLayoutPanel1.Controls.Add(label10, 0, 13);
            tableLayoutPanel1.Controls.Add(LBL_Forecast, 2, 13);
            tableLayoutPanel1.Controls.Add(label9, 0, 14);
            tableLayoutPanel1.Controls.Add(LBL_Temp, 2, 14);
            tableLayoutPanel1.Controls.Add(Separator, 0, 4);
            tableLayoutPanel1.Controls.Add(label8, 0, 2);
            tableLayoutPanel1.Controls.Add(label12, 0, 3);
            tableLayoutPanel1.Controls.Add(LBL_Date, 2, 2);
            tableLayoutPanel1.Controls.Add(LBL_timerange, 2, 3);
            tableLayoutPanel1.Controls.Add(label13, 0, 12);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(2, 20);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 22;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.545455F));
            tableLayoutPanel1.Size = new System.Drawing.Size(364, 534);
            tableLayoutPanel1.TabIndex = 44;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label2.Location = new System.Drawing.Point(0, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            label2.Size = new System.Drawing.Size(66, 13);
            label2.TabIndex = 40;
            label2.Text = "Local Time:";
            // 
            // LBL_Nextup
            // 
            LBL_Nextup.AutoSize = true;
            LBL_Nextup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Nextup.Location = new System.Drawing.Point(94, 24);
            LBL_Nextup.Name = "LBL_Nextup";
            LBL_Nextup.Size = new System.Drawing.Size(36, 13);
            LBL_Nextup.TabIndex = 43;
            LBL_Nextup.Text = "Place:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label14.Location = new System.Drawing.Point(3, 24);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(72, 13);
            label14.TabIndex = 42;
            label14.Text = "Next Update:";
            label14.Click += label14_Click;
            // 
            // LBL_time
            // 
            LBL_time.AutoSize = true;
            LBL_time.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_time.Location = new System.Drawing.Point(94, 0);
            LBL_time.Name = "LBL_time";
            LBL_time.Size = new System.Drawing.Size(36, 13);
            LBL_time.TabIndex = 41;
            LBL_time.Text = "Place:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label1.Location = new System.Drawing.Point(3, 120);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(36, 13);
            label1.TabIndex = 0;
            label1.Text = "Place:";
            // 
            // LBL_Set
            // 
            LBL_Set.AutoSize = true;
            LBL_Set.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Set.Location = new System.Drawing.Point(94, 504);
            LBL_Set.Name = "LBL_Set";
            LBL_Set.Size = new System.Drawing.Size(36, 13);
            LBL_Set.TabIndex = 35;
            LBL_Set.Text = "Place:";
            // 
            // LBL_Place
            // 
            LBL_Place.AutoSize = true;
            LBL_Place.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Place.Location = new System.Drawing.Point(94, 120);
            LBL_Place.Name = "LBL_Place";
            LBL_Place.Size = new System.Drawing.Size(36, 13);
            LBL_Place.TabIndex = 1;
            LBL_Place.Text = "Place:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label11.Location = new System.Drawing.Point(3, 504);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(44, 13);
            label11.TabIndex = 34;
            label11.Text = "Sunset:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label3.Location = new System.Drawing.Point(3, 144);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(35, 13);
            label3.TabIndex = 24;
            label3.Text = "Type:";
            // 
            // LBL_Raise
            // 
            LBL_Raise.AutoSize = true;
            LBL_Raise.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Raise.Location = new System.Drawing.Point(94, 480);
            LBL_Raise.Name = "LBL_Raise";
            LBL_Raise.Size = new System.Drawing.Size(36, 13);
            LBL_Raise.TabIndex = 33;
            LBL_Raise.Text = "Place:";
            // 
            // LBL_Type
            // 
            LBL_Type.AutoSize = true;
            LBL_Type.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Type.Location = new System.Drawing.Point(94, 144);
            LBL_Type.Name = "LBL_Type";
            LBL_Type.Size = new System.Drawing.Size(36, 13);
            LBL_Type.TabIndex = 25;
            LBL_Type.Text = "Place:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label6.Location = new System.Drawing.Point(3, 480);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(46, 13);
            label6.TabIndex = 32;
            label6.Text = "Sunrise:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label5.Location = new System.Drawing.Point(3, 168);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(50, 13);
            label5.TabIndex = 4;
            label5.Text = "Country:";
            // 
            // LBL_Country
            // 
            LBL_Country.AutoSize = true;
            LBL_Country.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Country.Location = new System.Drawing.Point(94, 168);
            LBL_Country.Name = "LBL_Country";
            LBL_Country.Size = new System.Drawing.Size(36, 13);
            LBL_Country.TabIndex = 5;
            LBL_Country.Text = "Place:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label7.Location = new System.Drawing.Point(3, 192);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(51, 13);
            label7.TabIndex = 6;
            label7.Text = "Location:";
            // 
            // LBL_WindD
            // 
            LBL_WindD.AutoSize = true;
            LBL_WindD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_WindD.Location = new System.Drawing.Point(94, 456);
            LBL_WindD.Name = "LBL_WindD";
            LBL_WindD.Size = new System.Drawing.Size(36, 13);
            LBL_WindD.TabIndex = 19;
            LBL_WindD.Text = "Place:";
            // 
            // LBL_Precip
            // 
            LBL_Precip.AutoSize = true;
            LBL_Precip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Precip.Location = new System.Drawing.Point(94, 360);
            LBL_Precip.Name = "LBL_Precip";
            LBL_Precip.Size = new System.Drawing.Size(36, 13);
            LBL_Precip.TabIndex = 21;
            LBL_Precip.Text = "Place:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label20.Location = new System.Drawing.Point(3, 456);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(80, 13);
            label20.TabIndex = 18;
            label20.Text = "Wind Direction:";
            // 
            // LBL_GMT
            // 
            LBL_GMT.AutoSize = true;
            LBL_GMT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_GMT.Location = new System.Drawing.Point(94, 264);
            LBL_GMT.Name = "LBL_GMT";
            LBL_GMT.Size = new System.Drawing.Size(36, 13);
            LBL_GMT.TabIndex = 26;
            LBL_GMT.Text = "Place:";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label18.Location = new System.Drawing.Point(3, 432);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(68, 13);
            label18.TabIndex = 16;
            label18.Text = "Wind Speed:";
            // 
            // LBL_WindS
            // 
            LBL_WindS.AutoSize = true;
            LBL_WindS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_WindS.Location = new System.Drawing.Point(94, 432);
            LBL_WindS.Name = "LBL_WindS";
            LBL_WindS.Size = new System.Drawing.Size(36, 13);
            LBL_WindS.TabIndex = 17;
            LBL_WindS.Text = "Place:";
            // 
            // LBL_Wind
            // 
            LBL_Wind.AutoSize = true;
            LBL_Wind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Wind.Location = new System.Drawing.Point(94, 408);
            LBL_Wind.Name = "LBL_Wind";
            LBL_Wind.Size = new System.Drawing.Size(36, 13);
            LBL_Wind.TabIndex = 14;
            LBL_Wind.Text = "Place:";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label22.Location = new System.Drawing.Point(3, 360);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(70, 13);
            label22.TabIndex = 20;
            label22.Text = "Precipitation:";
            // 
            // LBL_Location
            // 
            LBL_Location.AutoSize = true;
            LBL_Location.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Location.Location = new System.Drawing.Point(94, 192);
            LBL_Location.Name = "LBL_Location";
            LBL_Location.Size = new System.Drawing.Size(36, 13);
            LBL_Location.TabIndex = 7;
            LBL_Location.Text = "Place:";
            // 
            // LBL_Press
            // 
            LBL_Press.AutoSize = true;
            LBL_Press.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Press.Location = new System.Drawing.Point(94, 384);
            LBL_Press.Name = "LBL_Press";
            LBL_Press.Size = new System.Drawing.Size(36, 13);
            LBL_Press.TabIndex = 15;
            LBL_Press.Text = "Place:";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label16.Location = new System.Drawing.Point(3, 408);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(35, 13);
            label16.TabIndex = 12;
            label16.Text = "Wind:";
            // 
            // LBL_Alt
            // 
            LBL_Alt.AutoSize = true;
            LBL_Alt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Alt.Location = new System.Drawing.Point(94, 216);
            LBL_Alt.Name = "LBL_Alt";
            LBL_Alt.Size = new System.Drawing.Size(36, 13);
            LBL_Alt.TabIndex = 23;
            LBL_Alt.Text = "Place:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label4.Location = new System.Drawing.Point(3, 216);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(48, 13);
            label4.TabIndex = 22;
            label4.Text = "Altitude:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label15.Location = new System.Drawing.Point(3, 384);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(53, 13);
            label15.TabIndex = 13;
            label15.Text = "Pressure:";
            // 
            // Timezone
            // 
            Timezone.AutoSize = true;
            Timezone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            Timezone.Location = new System.Drawing.Point(3, 240);
            Timezone.Name = "Timezone";
            Timezone.Size = new System.Drawing.Size(59, 13);
            Timezone.TabIndex = 2;
            Timezone.Text = "Time zone:";
            // 
            // LBL_Tmzn
            // 
            LBL_Tmzn.AutoSize = true;
            LBL_Tmzn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Tmzn.Location = new System.Drawing.Point(94, 240);
            LBL_Tmzn.Name = "LBL_Tmzn";
            LBL_Tmzn.Size = new System.Drawing.Size(36, 13);
            LBL_Tmzn.TabIndex = 3;
            LBL_Tmzn.Text = "Place:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label10.Location = new System.Drawing.Point(3, 312);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(53, 13);
            label10.TabIndex = 9;
            label10.Text = "Forecast:";
            // 
            // LBL_Forecast
            // 
            LBL_Forecast.AutoSize = true;
            LBL_Forecast.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Forecast.Location = new System.Drawing.Point(94, 312);
            LBL_Forecast.Name = "LBL_Forecast";
            LBL_Forecast.Size = new System.Drawing.Size(36, 13);
            LBL_Forecast.TabIndex = 11;
            LBL_Forecast.Text = "Place:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label9.Location = new System.Drawing.Point(3, 336);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(73, 13);
            label9.TabIndex = 8;
            label9.Text = "Temperature:";
            // 
            // LBL_Temp
            // 
            LBL_Temp.AutoSize = true;
            LBL_Temp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Temp.Location = new System.Drawing.Point(94, 336);
            LBL_Temp.Name = "LBL_Temp";
            LBL_Temp.Size = new System.Drawing.Size(36, 13);
            LBL_Temp.TabIndex = 10;
            LBL_Temp.Text = "Place:";
            // 
            // Separator
            // 
            Separator.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel1.SetColumnSpan(Separator, 3);
            Separator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            Separator.Location = new System.Drawing.Point(3, 107);
            Separator.Name = "Separator";
            Separator.Size = new System.Drawing.Size(358, 2);
            Separator.TabIndex = 44;
            Separator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label8.Location = new System.Drawing.Point(3, 48);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(79, 13);
            label8.TabIndex = 38;
            label8.Text = "Forecast Date:";
            label8.Click += label8_Click;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label12.Location = new System.Drawing.Point(3, 72);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(67, 13);
            label12.TabIndex = 36;
            label12.Text = "Time Range:";
            // 
            // LBL_Date
            // 
            LBL_Date.AutoSize = true;
            LBL_Date.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_Date.Location = new System.Drawing.Point(94, 48);
            LBL_Date.Name = "LBL_Date";
            LBL_Date.Size = new System.Drawing.Size(36, 13);
            LBL_Date.TabIndex = 39;
            LBL_Date.Text = "Place:";
            // 
            // LBL_timerange
            // 
            LBL_timerange.AutoSize = true;
            LBL_timerange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LBL_timerange.Location = new System.Drawing.Point(94, 72);
            LBL_timerange.Name = "LBL_timerange";
            LBL_timerange.Size = new System.Drawing.Size(36, 13);
            LBL_timerange.TabIndex = 37;
            LBL_timerange.Text = "Place:";
            // 
            // label13
            // 
            label13.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel1.SetColumnSpan(label13, 3);
            label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label13.Location = new System.Drawing.Point(3, 299);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(358, 2);
            label13.TabIndex = 45;
            label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_src
            // 
            LBL_src.BorderStyle = System.Windows.Forms.BorderStyle.None;
            LBL_src.Dock = System.Windows.Forms.DockStyle.Bottom;
            LBL_src.Location = new System.Drawing.Point(2, 554);
            LBL_src.Multiline = true;
            LBL_src.Name = "LBL_src";
            LBL_src.ReadOnly = true;
            LBL_src.Size = new System.Drawing.Size(364, 31);
            LBL_src.TabIndex = 31;
            LBL_src.TabStop = false;
            LBL_src.Text = "...";
            // 
            // LLBL_url
            // 
            LLBL_url.Dock = System.Windows.Forms.DockStyle.Bottom;
            LLBL_url.Font = new System.Drawing.Font("Tahoma", 5F);
            LLBL_url.Location = new System.Drawing.Point(2, 585);
            LLBL_url.Name = "LLBL_url";
            LLBL_url.Size = new System.Drawing.Size(364, 19);
            LLBL_url.TabIndex = 30;
            LLBL_url.TabStop = true;
            LLBL_url.Text = "linkLabel1";
            LLBL_url.LinkClicked += LLBL_url_LinkClicked;
            // 
            // timer1
            // 
            timer1.Interval = 1000;
            timer1.Tick += timer1_Tick;
            // 
            // PNL_ActualWeather
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(groupControl1);
            Name = "PNL_ActualWeather";
            Size = new System.Drawing.Size(368, 606);
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
