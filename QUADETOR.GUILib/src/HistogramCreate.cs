/*
 * Builds histograms of accumulated counts over a time window by walking archive rows backwards
 * from the window's end, and holds a small dialog for naming a function and its parameters.
 * HistogramCreate pairs an end row with the start row found at its clear time. Every active
 * HistogramData adds the difference of the two rows' count arrays to its totals, and the walk
 * steps back interval by interval until it reaches From. Which HistogramData take part is chosen
 * per row type by field lookup through reflection, and HistogramMMRow turns paired min and max
 * properties of the newest row into display strings. NewFunctionForm collects a name and a
 * comma-separated parameter list for the caller.
 */
using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
#pragma warning disable CS1591

namespace QUADETOR.GUILib
{
    public class HistogramCreate
    {
        /// <summary>
        /// Every HistogramData, active or not; each is cleared when CreateHistograms starts and has
        /// its Data published to its graph at the end.
        /// </summary>
        public List<HistogramGraph> Graphs;
        public List<HistogramData> Histograms;
        /// <summary>
        /// Clear times that separate one summed interval from the next earlier one, newest first.
        /// </summary>
        public List<DateTime> ClearTimes;
        /// <summary>
        /// Time of the last start row used, or MinValue when none was used; ToRow is the time of
        /// the first end row used.
        /// </summary>
        public DateTime FromRow;
        public DateTime ToRow;
        public DateTime LastClearRow;
        /// <summary>
        /// Time of a row at or before From that stopped the walk without being used, or MinValue.
        /// </summary>
        public DateTime NextRow;
        public List<HistogramMMRow> MinMax;


        /// <summary>
        /// Getter for the current row type's "Time_Clear Time" field, cached together with lType by
        /// Prepare; null when the type lacks the field.
        /// </summary>
        FieldAcces.FieldGetDelegate<DateTime> fClear;
        /// <summary>
        /// Same getter, but cached with llType by PrepareMM, so the min/max cache and the histogram
        /// cache are rebuilt independently.
        /// </summary>
        FieldAcces.FieldGetDelegate<DateTime> fClearL;
        /// <summary>
        /// Histograms whose field exists in row type lType; only these receive AddTo and AddFrom.
        /// </summary>
        List<HistogramData> ahd = new List<HistogramData>();
        TupleC<PropertyDescEx, PropertyDescEx>[] propMM;
        Type lType;
        Type llType;


        /// <summary>
        /// Example with From 9:00: the end row at 12:00 has clear time 10:00, so its counts minus
        /// those of the row found at 10:00 are added; the next end row at 9:50 has clear time 7:00,
        /// which is clamped to 9:00, its interval is added and the walk stops, giving ToRow 12:00
        /// and ClearTimes {10:00}.
        /// </summary>
        public void CreateHistograms(SmpMeasNameDB record, DateTime From, DateTime To, UniDataStore uds, DevExpress.Xpo.Session s, bool GetMinMax)
        {
            Type typ;
            UniArchiveBase row;
            DateTime rnxtTime;
            FromRow = DateTime.MinValue;
            ToRow = DateTime.MinValue;
            LastClearRow = DateTime.MinValue;
            NextRow = DateTime.MinValue;
            MinMax = null;
            var nd = DateTime.MinValue;
            var srt = DateTime.MinValue;
            // 10000 ticks is 1 ms; subtracting it makes the next end row search land before the
            // start row just used.
            var tss = new TimeSpan(10000);
            this.ClearTimes = new List<DateTime>();
            bool isFrom = false;

            // Resets totals and exist flags, so a histogram whose field is absent from every row
            // ends up null on its graph.
            foreach (var hd in Histograms)
                hd.Clear();

            var udt = new ArchDescriptionDB((byte)14, record.identifyDB);
            row = uds.FindRow(record, udt, true, To, s) as UniArchiveBase;
            if (row != null)
            {
                rnxtTime = row.Time;
                // When the newest row is at or before From, the window holds no interval; only its
                // time is reported, in NextRow.
                if (rnxtTime > From)
                {
                    srt = rnxtTime;
                    if (GetMinMax) PrepareMM(row);
                    typ = row.GetType();
                    // Clear reset every exist flag, and Prepare, which would set them again
                    // through SetType, runs only on a type change.
                    if (typ == lType)
                    {
                        foreach (var hd in ahd)
                            hd.exist = true;
                    }
                    while (true)
                    {
                        typ = row.GetType();
                        if (typ != lType) Prepare(typ);
                        foreach (var hd in ahd)
                            hd.AddTo(row);
                        // Without a clear-time field the value is MinValue, so the clamp below
                        // makes this the final interval.
                        rnxtTime = fClear == null ? DateTime.MinValue : fClear(row);
                        // The last interval is cut at From; isFrom ends the loop once this
                        // interval's start row is subtracted.
                        if (rnxtTime <= From) { rnxtTime = From; isFrom = true; }
                        row = uds.FindRow(record, udt, false, rnxtTime, s) as UniArchiveBase;
                        if (row == null)
                            break;
                        nd = row.Time;
                        typ = row.GetType();
                        if (typ != lType) Prepare(typ);
                        // A histogram activated only by a type change at this start row has no
                        // ToData, so AddFrom adds nothing for it.
                        foreach (var hd in ahd)
                            hd.AddFrom(row);
                        if (isFrom) break;
                        // Looks up the end row of the next earlier interval, 1 ms before the start
                        // row just used.
                        row = uds.FindRow(record, udt, true, nd.Subtract(tss), s) as UniArchiveBase;
                        if (row == null)
                            break;
                        if (row.Time <= From)
                        {
                            NextRow = row.Time;
                            break;
                        }
                        // Reached only when another interval follows; that interval's clear time
                        // is added on the next pass.
                        ClearTimes.Add(rnxtTime);
                    }
                }
                else NextRow = rnxtTime;
            }
            // Histograms whose field was never found publish null instead of an all-zero array.
            foreach (var hd in Histograms)
                hd.graf.Counts[hd.grID] = hd.exist ? hd.Data : null;
            foreach (var g in Graphs)
                g.RefreshData(-1);
            FromRow = nd;
            ToRow = srt;
        }
        /// <summary>
        /// Builds the min/max table from the newest row: per row type, properties with subgroup
        /// "min" or "max" are paired by userName, and each pair gives one HistogramMMRow whose
        /// other slot is null when only one side exists.
        /// </summary>
        void PrepareMM(UniArchiveBase row)
        {
            var typ = row.GetType();
            if (typ != llType)
            {
                var dicPD = new Dictionary<string, TupleC<PropertyDescEx, PropertyDescEx>>();
                foreach (var pd in PropertyDescEx.GetProperties(typ, null))
                {
                    if (pd.QuantityAtribute.subgroup == "min")
                    {
                        // When the max with the same userName came first, the min goes into Item1
                        // of that entry.
                        if (dicPD.TryGetValue(pd.QuantityAtribute.userName, out var pdi))
                            pdi.Item1 = pd;
                        else
                            dicPD.Add(pd.QuantityAtribute.userName, new TupleC<PropertyDescEx, PropertyDescEx>(pd, null));
                    }
                    else if (pd.QuantityAtribute.subgroup == "max")
                    {
                        if (dicPD.TryGetValue(pd.QuantityAtribute.userName, out var pdi))
                            pdi.Item2 = pd;
                        else
                            dicPD.Add(pd.QuantityAtribute.userName, new TupleC<PropertyDescEx, PropertyDescEx>(null, pd));
                    }
                }
                // Table order follows the dictionary's enumeration of its values.
                this.propMM = new TupleC<PropertyDescEx, PropertyDescEx>[dicPD.Count];
                dicPD.Values.CopyTo(this.propMM, 0);
                var clFi = typ.GetField("Time_Clear Time");
                this.fClearL = clFi == null ? null : FieldAcces.GetFieldGetDelegate<DateTime>(clFi);
                llType = typ;
            }
            this.LastClearRow = this.fClearL == null ? DateTime.MinValue : this.fClearL(row);
            var MM = new List<HistogramMMRow>();
            foreach (var p in this.propMM)
                MM.Add(new HistogramMMRow(p.Item1, p.Item2, row));
            this.MinMax = MM;
        }

        /// <summary>
        /// Rebuilds ahd for a new row type; SetType returns false and clears fget when the field is
        /// missing, so such histograms are skipped for rows of this type.
        /// </summary>
        void Prepare(Type typ)
        {
            this.ahd.Clear();
            ahd = new List<HistogramData>();
            foreach (var hd in Histograms)
            {
                if (hd.SetType(typ))
                    ahd.Add(hd);
            }
            var fi = typ.GetField("Time_Clear Time");
            this.fClear = fi == null ? null : FieldAcces.GetFieldGetDelegate<DateTime>(fi);
            lType = typ;
        }

    }
    /// <summary>
    /// One curve of a HistogramGraph: a row field read as cnt counters, totals in Data, and an end
    /// row's counters kept in ToData between AddTo and AddFrom.
    /// </summary>
    public class HistogramData
    {
        public string fname, Name, Unit;
        public float Min, Max;
        public int cnt;
        public uint[] Data;
        public uint[] ToData;

        /// <summary>
        /// Index into graf.Counts; the first curve keeps 0, any other gets the index returned by
        /// AddCurve.
        /// </summary>
        public int grID;
        public HistogramGraph graf;
        public FieldAcces.FieldGetDelegate<Byte[]> fget;
        public bool exist;

        public HistogramData(string fname, string Name, string Unit, float Min, float Max, int cnt, HistogramGraph histogram, bool firstCurve)
        {
            this.fname = fname;
            this.Name = Name;
            this.Unit = Unit;
            this.Min = Min;
            this.Max = Max;
            this.cnt = cnt;
            this.Data = new uint[cnt];
            if (!firstCurve)
                grID = histogram.AddCurve(Name);

            graf = histogram;
        }
        public bool SetType(Type t)
        {
            var fi = t.GetField(fname);
            if (fi == null)
            {
                fget = null;
                return false;
            }
            // A failed lookup leaves exist unchanged, so a histogram found in any row type during
            // the walk stays published.
            exist = true;
            fget = FieldAcces.GetFieldGetDelegate<byte[]>(fi);
            return true;
        }
        public void AddFrom(UniArchiveBase from)
        {
            if (ToData == null) return;
            // The start row's field is read with read_u32Array_BE as cnt values.
            var ia = new ByteArray(fget(from)).read_u32Array_BE(cnt);
            for (int i = 0; i < cnt; i++)
            {
                // Example: end 50 and start 20 adds 30; end 10 and start 20 adds the end value 10
                // as it stands.
                Data[i] += ToData[i] >= ia[i] ? ToData[i] - ia[i] : ToData[i];
            }
            // Dropping ToData means a start row without a matching end row adds nothing.
            ToData = null;
        }
        public void AddTo(UniArchiveBase to)
        {
            // Relies on fget being set, so it is only called for histograms in ahd.
            var ba = new ByteArray(fget(to));
            ToData = ba.read_u32Array_BE(cnt);
        }
        public void Clear()
        {
            Array.Clear(Data, 0, Data.Length);
            this.ToData = null;
            exist = false;
        }
    }

    /// <summary>
    /// One display row of the min/max table: a name with unit, both values as strings, and the raw
    /// values in min and max.
    /// </summary>
    public class HistogramMMRow
    {
        public string Name { get; set; }  //Get and Set should exist for displaying
        public string Min { get; set; }   //Get and Set should exist for displaying
        public string Max { get; set; }   //Get and Set should exist for displaying
        public float min, max;
        public HistogramMMRow(PropertyDescEx minP, PropertyDescEx maxP, object obj)
        {
            // A missing side stays NegativeInfinity and contributes magnitude 0 to the choice of
            // unit prefix.
            float minune = 0, maxune = 0, minv = float.NegativeInfinity, maxv = float.NegativeInfinity;
            string unit = null, uname = null;
            if (minP != null)
            {
                minv = (float)minP.GetValue(obj);
                minune = minv < 0 ? -minv : minv;
                uname = minP.QuantityAtribute.userName;
                unit = minP.QuantityAtribute.unit;
            }
            if (maxP != null)
            {
                maxv = (float)maxP.GetValue(obj);
                maxune = maxv < 0 ? -maxv : maxv;
                if (minP == null)
                {
                    uname = maxP.QuantityAtribute.userName;
                    unit = maxP.QuantityAtribute.unit;
                }
            }
            double sh = 1;
            // The prefix is chosen from the larger magnitude so both strings share one unit;
            // GetPrefixUnit returns the scale in sh, and min and max keep the unscaled values.
            unit = QUADETORConvert.GetPrefixUnit(unit, minune > maxune ? minune : maxune, ref sh);
            this.Name = uname + " [" + unit + "]";
            this.Min = QUADETORConvert.DoubleToString2(minv * sh, GridFunctions.Digits);
            this.Max = QUADETORConvert.DoubleToString2(maxv * sh, GridFunctions.Digits);
            this.min = minv;
            this.max = maxv;
        }
    }


    /// <summary>
    /// Dialog whose OK stores the name in FncName and the parameter list in Params.
    /// </summary>
    public class NewFunctionForm : DevExpress.XtraEditors.XtraForm
    {
        public string FncName;
        public List<string> Params;
        List<string> Funcs;
        List<int> Pars;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl lblFuncName;
        private DevExpress.XtraEditors.LabelControl lblParams;
        private DevExpress.XtraEditors.TextEdit teParams;

        void Translate()
        {
            this.Text = global::Resources.GlobalTR.NewFunction;
            this.btnCancel.Text = global::Resources.GlobalTR.Cancel;
            this.btnOK.Text = global::Resources.GlobalTR.OK;
            this.lblFuncName.Text = global::Resources.GlobalTR.FunctionName + ":";
            this.lblParams.Text = global::Resources.GlobalTR.Parameters + ":";
            this.teName.ToolTip = global::Resources.GlobalTR.FunctionNameMustBeUniqueStartWithAlphabetAndCanContainAlphabetNumbersAndUnderscore;
            this.teParams.ToolTip = global::Resources.GlobalTR.ParameterNamesSeparatedByCommas;
        }

        /// <summary>
        /// With Funcs null the name box is disabled and teName_EditValueChanged no longer checks
        /// the name.
        /// </summary>
        public NewFunctionForm(string Fnc, List<string> Funcs, List<int> Pars) : this()
        {
            if (Funcs == null) this.teName.Enabled = false;
            this.Funcs = Funcs;
            this.Pars = Pars;
            this.teName.Text = Fnc;
        }
        public NewFunctionForm()
        {
            InitializeComponent();
            Translate();
            // Runs after Translate, so the example is appended to the translated tooltip.
            this.teParams.ToolTip += " e.g:x, x0, x1, f_x1";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FncName = this.teName.Text;
            Params = getParams();
        }
        /// <summary>
        /// Example: " x, ,y1 " gives [x, y1]; empty pieces are dropped.
        /// </summary>
        List<string> getParams()
        {
            var par = new List<string>();
            var ss = this.teParams.Text.Trim().Split(',');
            for (int i = 0, c = ss.Length; i < c; i++)
            {
                var p = ss[i].Trim();
                if (p != "") par.Add(p);
            }
            return par;
        }

        private void teName_EditValueChanged(object sender, EventArgs e)
        {
            // Example: with Pars {1, 2}, entering "x, y" gives two parameters and disables OK,
            // whatever the name.
            var b = (!this.teName.Enabled || ((Funcs == null || !Funcs.Contains(this.teName.Text)) && this.teName.Text.Trim() != ""));
            this.btnOK.Enabled = (this.Pars != null && this.Pars.Contains(this.getParams().Count)) ? false : b;
        }
        private void teParams_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Turns '.' and ';' into the comma the parameter mask expects.
            if (e.KeyChar == '.' || e.KeyChar == ';') e.KeyChar = ',';
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.lblFuncName = new DevExpress.XtraEditors.LabelControl();
            this.lblParams = new DevExpress.XtraEditors.LabelControl();
            this.teParams = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teParams.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(286, 69);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // teName
            // 
            this.teName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.teName.Location = new System.Drawing.Point(119, 12);
            this.teName.Name = "teName";
            this.teName.Properties.Mask.EditMask = "[a-zA-Z][a-zA-Z0-9_]*";
            this.teName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teName.Size = new System.Drawing.Size(242, 20);
            this.teName.TabIndex = 1;
            this.teName.ToolTip = "Function name must be unique, start with alphabet and can contain alphabet, numbers and underscore.";
            this.teName.EditValueChanged += new EventHandler(this.teName_EditValueChanged);
            // 
            // lblFuncName
            // 
            this.lblFuncName.Appearance.Options.UseTextOptions = true;
            this.lblFuncName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFuncName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFuncName.Location = new System.Drawing.Point(12, 15);
            this.lblFuncName.Name = "lblFuncName";
            this.lblFuncName.Size = new System.Drawing.Size(101, 13);
            this.lblFuncName.TabIndex = 0;
            this.lblFuncName.Text = "Function Name:";
            // 
            // lblParams
            // 
            this.lblParams.Appearance.Options.UseTextOptions = true;
            this.lblParams.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParams.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblParams.Location = new System.Drawing.Point(5, 41);
            this.lblParams.Name = "lblParams";
            this.lblParams.Size = new System.Drawing.Size(108, 13);
            this.lblParams.TabIndex = 2;
            this.lblParams.Text = "Parameters:";
            // 
            // teParams
            // 
            this.teParams.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.teParams.Location = new System.Drawing.Point(119, 38);
            this.teParams.Name = "teParams";
            this.teParams.Properties.Mask.EditMask = "([a-zA-Z][a-zA-Z0-9_]*, )*([a-zA-Z][a-zA-Z0-9_]*)?";
            this.teParams.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teParams.Size = new System.Drawing.Size(242, 20);
            this.teParams.TabIndex = 3;
            this.teParams.ToolTip = "Parameter names separated by commas.";
            this.teParams.EditValueChanged += new EventHandler(this.teName_EditValueChanged);
            this.teParams.KeyPress += new KeyPressEventHandler(this.teParams_KeyPress);
            // 
            // NewFunctionForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(373, 104);
            this.Controls.Add(this.teParams);
            this.Controls.Add(this.lblParams);
            this.Controls.Add(this.lblFuncName);
            this.Controls.Add(this.teName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFunctionForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Function";
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teParams.Properties)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
