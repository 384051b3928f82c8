/*
 * Builds the four banded energy grids (tariff and phase breakdowns in four-column and six-column
 * layouts) from one SmpActDataC.Cel, and loads Cel objects from single records of device archive 6
 * chosen by time. ReadArchive and GetRecordTime share one lazy set-up that fills UAD,
 * ArchiveStartByte, ArchiveVersion and EccPB, gives the generated record type to ELF and ELT, and
 * sets ArchInitialized. The load button reads ELF and/or ELT from the archive and then calls
 * UpdateData. The clear button resets the device and rereads the first and last records. The nav
 * bar handler keeps the two collapsible panels in step.
 */
namespace QUADETOR.GUILib
{
    using DevExpress.Xpo;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
    using DevExpress.XtraNavBar;
    using ENVIS.Business;
    using ENVIS.Model;
    using QUADETOR.Lib;
    using QUADETOR.Structures;
    using QUADETOR.Structures.SMP;
    using GlobalTR = global::Resources.GlobalTR;
    using static QUADETOR.Structures.UniversalConfigs;
    using QUADETOR.Types;
    using log4net;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class ElmeterTabUNI : XtraUserControl
    {
        /// <summary>
        /// A null EL returns before the grids are touched. When platna is false, all four grids are
        /// bound to empty lists.
        /// </summary>
        public void UpdateData2(SmpActDataC.Cel EL, bool platna)
        {
            if (EL == null) {
                return;
            }
            this.pole1 = new List<g4q3pData>();
            this.pole2 = new List<g4q3pData>();
            this.pole3 = new List<g6q3pData>();
            this.pole4 = new List<g6q3pData>();
            if (platna) {
                // The loop bound comes from EL.Tcnt, and each row is labelled "Tariff n". The
                // phase rows below use EL.Icnt.
                int pocetKvadrantuEnergii = EL.Tcnt;
                int pocetFazi = EL.Icnt;
                for (int t = 0; t < pocetKvadrantuEnergii; t++) {
                    // pole1 adds Li to Le and Ci to Ce, giving the four-column layout. pole3 keeps
                    // all six values separate for the six-column grids.
                    this.pole1.Add(new g4q3pData(GlobalTR.Tariff + " " + (t + 1).ToString(), EL.SumI(EL.Pi, t), EL.SumI(EL.Pe, t), EL.SumI(EL.Li, t) + EL.SumI(EL.Le, t), EL.SumI(EL.Ci, t) + EL.SumI(EL.Ce, t)));
                    this.pole3.Add(new g6q3pData(GlobalTR.Tariff + " " + (t + 1).ToString(), EL.SumI(EL.Pi, t), EL.SumI(EL.Pe, t), EL.SumI(EL.Li, t), EL.SumI(EL.Le, t), EL.SumI(EL.Ci, t), EL.SumI(EL.Ce, t)));
                }
                // The Total row is added only when there are at least two tariff rows. With Tcnt =
                // 1 the single tariff row already holds the total.
                if (pocetKvadrantuEnergii > 1) {
                    this.pole1.Add(new g4q3pData(GlobalTR.Total, EL.SumIT(EL.Pi), EL.SumIT(EL.Pe), EL.SumIT(EL.Li) + EL.SumIT(EL.Le), EL.SumIT(EL.Ci) + EL.SumIT(EL.Ce)));
                    this.pole3.Add(new g6q3pData(GlobalTR.Total, EL.SumIT(EL.Pi), EL.SumIT(EL.Pe), EL.SumIT(EL.Li), EL.SumIT(EL.Le), EL.SumIT(EL.Ci), EL.SumIT(EL.Ce)));
                }
                // For Icnt = 3 this gives Phase1..Phase3 and then a "3p" row. Icnt = 1 gives only
                // the "3p" row. Icnt = 2 gives two phase rows and no "3p" row. Icnt = 0 gives no
                // rows at all.
                if (pocetFazi != 1) {
                    for (int i = 0; i < pocetFazi; i++) {
                        this.pole2.Add(new g4q3pData(GlobalTR.Phase + (i + 1).ToString(), EL.SumT(EL.Pi, i), EL.SumT(EL.Pe, i), EL.SumT(EL.Li, i) + EL.SumT(EL.Le, i), EL.SumT(EL.Ci, i) + EL.SumT(EL.Ce, i)));
                        this.pole4.Add(new g6q3pData(GlobalTR.Phase + (i + 1).ToString(), EL.SumT(EL.Pi, i), EL.SumT(EL.Pe, i), EL.SumT(EL.Li, i), EL.SumT(EL.Le, i), EL.SumT(EL.Ci, i), EL.SumT(EL.Ce, i)));
                    }
                }
                if (pocetFazi >= 3 || pocetFazi == 1) {
                    this.pole2.Add(new g4q3pData("3p", EL.SumIT(EL.Pi), EL.SumIT(EL.Pe), EL.SumIT(EL.Li) + EL.SumIT(EL.Le), EL.SumIT(EL.Ci) + EL.SumIT(EL.Ce)));
                    this.pole4.Add(new g6q3pData("3p", EL.SumIT(EL.Pi), EL.SumIT(EL.Pe), EL.SumIT(EL.Li), EL.SumIT(EL.Le), EL.SumIT(EL.Ci), EL.SumIT(EL.Ce)));
                }
            }
            // Column j is bound to property j by position, so each view needs its columns in the
            // same order as the data class properties, and at least as many columns, or the
            // indexer throws.
            this.g4q3p.DataSource = this.pole1;
            PropertyInfo[] p = typeof(g4q3pData).GetProperties();
            for (int j = 0; j < p.Length; j++) {
                this.advBandedGridView1.Columns[j].FieldName = p[j].Name;
            }
            this.g4qph.DataSource = this.pole2;
            p = typeof(g4q3pData).GetProperties();
            for (int k = 0; k < p.Length; k++) {
                this.advBandedGridView2.Columns[k].FieldName = p[k].Name;
            }
            this.g6q3p.DataSource = this.pole3;
            p = typeof(g6q3pData).GetProperties();
            for (int l = 0; l < p.Length; l++) {
                this.advBandedGridView3.Columns[l].FieldName = p[l].Name;
            }
            this.g6qph.DataSource = this.pole4;
            p = typeof(g6q3pData).GetProperties();
            for (int m = 0; m < p.Length; m++) {
                this.advBandedGridView4.Columns[m].FieldName = p[m].Name;
            }
            // The row height is read from the first band of view 1 and reused for all four grids.
            // It falls back to 20 when the view has no bands.
            AdvBandedGridViewInfo bgvi = this.advBandedGridView1.GetViewInfo() as AdvBandedGridViewInfo;
            int bandHeight = (bgvi.BandsInfo.Count == 0) ? 20 : bgvi.BandsInfo[0].Bounds.Height;
            // Each group is sized to rows + 2 band heights plus 4, plus the group's own chrome
            // (its height minus the grid's height). Example: band 20, 3 rows, group 200, grid 170
            // gives 20*5 + 4 + 30 = 134.
            this.groupControl1.Height = bandHeight * (this.pole1.Count + 2) + 4 + this.groupControl1.Height - this.g4q3p.Height;
            // The second group is stacked 6 px below the first, the clear button 6 px below that,
            // and the panel is stretched to the button's bottom. The 6-quadrant side repeats this.
            this.groupControl2.Top = this.groupControl1.Bottom + 6;
            this.groupControl2.Height = bandHeight * (this.pole2.Count + 2) + 4 + this.groupControl2.Height - this.g4qph.Height;
            this.bp4Clear.Top = this.groupControl2.Bottom + 6;
            this.pQ4.Height = this.bp4Clear.Bottom;
            this.groupControl4.Height = bandHeight * (this.pole3.Count + 2) + 4 + this.groupControl4.Height - this.g6q3p.Height;
            this.groupControl3.Top = this.groupControl4.Bottom + 6;
            this.groupControl3.Height = bandHeight * (this.pole4.Count + 2) + 4 + this.groupControl3.Height - this.g6qph.Height;
            this.bp6Clear.Top = this.groupControl3.Bottom + 6;
            this.pQ6.Height = this.bp6Clear.Bottom;
        }

        /// <summary>
        /// Limits decimals for large values: above 1000 at most one decimal, above 10000 none.
        /// Examples: 1500.456 with Mist 3 gives 1500.5, 12345.6 gives 12346, 500.123 with 2 gives
        /// 500.12. Negative values are never reduced.
        /// </summary>
        public static float FloatFormat(float value, int Mist)
        {
            if ((value > 1000f) && (Mist > 1)) {
                Mist = 1;
            }
            if (value > 10000f) {
                Mist = 0;
            }
            return (float)Math.Round((double)value, Mist);
        }

        /// <summary>
        /// Clears E first, so any early return or caught exception leaves E cleared. The archive
        /// number is fixed at 6.
        /// </summary>
        public void ReadArchive(SmpActDataC.Cel E, DateTime t, bool next)
        {
            try {
                E.Clear();
                int ia = 6;
                EArchiveType archiveType = this.devM.aList.GetByNumber(ia).ArchiveType;
                CAdvancedArchiveInformation Info = (this.devM.ServiceBll as ServiceBll).GetAdvancedArchiveInformationUNI(this.devM, ia);
                if (Info == null) {
                    return;
                }
                // A StopRec of zero is treated as nothing to read, and E stays cleared.
                if (Info.Info.StopRec == 0) {
                    return;
                }
                // This set-up runs once, shared with GetRecordTime. If Initialize2 fails the flag
                // stays false, and the next call tries again.
                if (!this.ArchInitialized) {
                    // If the archive description list is empty and the first GetData call returns
                    // false, GetData is tried once more.
                    if (this.devM.uniA.lInfoArchiveD.Count == 0 && !this.devM.uniA.GetData(ERezim.InfoData, EDataType.Archive)) {
                        this.devM.uniA.GetData(ERezim.InfoData, EDataType.Archive);
                    }
                    this.UAD = new ServiceBll.UniversalArchiveDownloader();
                    ArchiveProcessor tmpAP = new ArchiveProcessor();
                    if (!tmpAP.Initialize2(this.devM.uniA.lInfoArchiveC, this.devM.uniA.lInfoArchiveD, archiveType, this.devM.uni)) {
                        return;
                    }
                    // The record type built from the archive description is given to both ELF and
                    // ELT. Records are later constructed through ELF.t.
                    Type tp = new UniTypeDescription(this.devM.uniA.lInfoArchiveD, this.devM.uniA.lInfoArchiveC, tmpAP.ic, archiveType, 0, 0).Get();
                    this.ELF.InitiliazeP(tp);
                    this.ELT.InitiliazeP(tp);
                    // The payload offset depends on the archive version: 1 gives 4, 2 gives 8, 3
                    // and 4 give 8 + EccPB (EccPB 4 gives 12). Any other version leaves the
                    // previous ArchiveStartByte.
                    if (tmpAP.ArchiveVersion.Equals(1)) {
                        this.ArchiveStartByte = 4;
                    }
                    if (tmpAP.ArchiveVersion.Equals(2)) {
                        this.ArchiveStartByte = 8;
                    }
                    if (tmpAP.ArchiveVersion.Equals(3)) {
                        this.ArchiveStartByte = 8 + tmpAP.EccPB;
                    }
                    if (tmpAP.ArchiveVersion.Equals(4)) {
                        this.ArchiveStartByte = 8 + tmpAP.EccPB;
                    }
                    this.ArchiveVersion = tmpAP.ArchiveVersion;
                    this.EccPB = tmpAP.EccPB;
                    this.ArchInitialized = true;
                }
                // Locates the record for time t. With next set, the record after it is read
                // instead.
                SmpGetRecByTime r = this.UAD.GetRecByTime(t, ia, this.devM);
                // With CurRec = 100, an r.cur of 100 or 101 cancels the step forward, so record
                // r.cur itself is read.
                if (Info.Info.CurRec == r.cur) {
                    next = false;
                }
                if (Info.Info.CurRec == (r.cur - 1)) {
                    next = false;
                }
                int j = next ? (r.cur + 1) : r.cur;
                DownloadRequest DR = new DownloadRequest(this.devM, (byte) ia, (uint) j, 1, 1, Info.Info.ArchiveLength, this.ArchiveVersion, this.EccPB);
                List<ByteArray> arch = this.UAD.TryGetArchive(DR, new ServiceBll.UniversalArchiveDownloader.SortedRec.CheckStats());
                // If the next record cannot be fetched, it falls back to record r.cur. If that
                // also fails, E stays cleared.
                if (arch == null) {
                    if (next) {
                        j = r.cur;
                        DR = new DownloadRequest(this.devM, (byte) ia, (uint) j, 1, 1, Info.Info.ArchiveLength, this.ArchiveVersion, this.EccPB);
                        arch = this.UAD.TryGetArchive(DR, new ServiceBll.UniversalArchiveDownloader.SortedRec.CheckStats());
                    }
                    if (arch == null) {
                        return;
                    }
                }
                // The record object is built from the bytes after the version-dependent header,
                // using a constructor taking (bytes, Session). If the cast gives null, the
                // following line throws and the catch logs it.
                UniArchiveBase tmp = Activator.CreateInstance(this.ELF.t, new object[] { arch[0].read_ByteArray(this.ArchiveStartByte, arch[0].bytes.Length), Session.DefaultSession }) as UniArchiveBase;
                E.Time = tmp.Time;
                // The clear time is copied from the live data in ELA, not from the archive record.
                E.TimeClear = this.ELA.TimeClear;
                E.GetValuesFromArchive(tmp);
            } catch (Exception e) {
                log.Error(e);
            }
        }

        /// <summary>
        /// Uses the same lazy set-up as ReadArchive and returns the time of the record found for t.
        /// It returns DateTime.MinValue when uniA is null, when set-up fails, or on any exception.
        /// </summary>
        public DateTime GetRecordTime(DateTime t)
        {
            try {
                int ia = 6;
                EArchiveType archiveType = this.devM.aList.GetByNumber(ia).ArchiveType;
                if (this.devM.uniA == null) {
                    return DateTime.MinValue;
                }
                if (!this.ArchInitialized) {
                    if (this.devM.uniA.lInfoArchiveD.Count == 0 && !this.devM.uniA.GetData(ERezim.InfoData, EDataType.Archive)) {
                        this.devM.uniA.GetData(ERezim.InfoData, EDataType.Archive);
                    }
                    this.UAD = new ServiceBll.UniversalArchiveDownloader();
                    ArchiveProcessor tmpAP = new ArchiveProcessor();
                    if (!tmpAP.Initialize2(this.devM.uniA.lInfoArchiveC, this.devM.uniA.lInfoArchiveD, archiveType, this.devM.uni)) {
                        return DateTime.MinValue;
                    }
                    Type tp = new UniTypeDescription(this.devM.uniA.lInfoArchiveD, this.devM.uniA.lInfoArchiveC, tmpAP.ic, archiveType, 0, 0).Get();
                    this.ELF.InitiliazeP(tp);
                    this.ELT.InitiliazeP(tp);
                    if (tmpAP.ArchiveVersion.Equals(1)) {
                        this.ArchiveStartByte = 4;
                    }
                    if (tmpAP.ArchiveVersion.Equals(2)) {
                        this.ArchiveStartByte = 8;
                    }
                    if (tmpAP.ArchiveVersion.Equals(3)) {
                        this.ArchiveStartByte = 8 + tmpAP.EccPB;
                    }
                    if (tmpAP.ArchiveVersion.Equals(4)) {
                        this.ArchiveStartByte = 8 + tmpAP.EccPB;
                    }
                    this.ArchiveVersion = tmpAP.ArchiveVersion;
                    this.EccPB = tmpAP.EccPB;
                    this.ArchInitialized = true;
                }
                return this.UAD.GetRecByTime(t, ia, this.devM).time;
            } catch (Exception e) {
                log.Error(e);
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// isFrom is true when the first tab of tc4 is selected. Then only ELT is read, at the To
        /// time. Otherwise ELF is read at the record after From and ELT at To. Times are converted
        /// to UTC first.
        /// </summary>
        private void b4Load_Click(object sender, EventArgs e)
        {
            bool isFrom = this.tc4.SelectedTabPage == this.tc4.TabPages[0];
            bool FromRecordTime = false;
            DateTime tf;
            DateTime tt;
            // The chooser pair is taken from the active 4-quadrant or 6-quadrant page.
            if (this.TabControl.SelectedTabPage == this.TabControl.TabPages[0]) {
                FromRecordTime = isFrom & (this.timeChooserQ4T.Segment == TimeChooser2.ETimeSehment.Ted);
                tf = this.timeChooserQ4F.Time;
                tt = this.timeChooserQ4T.Time;
            } else {
                FromRecordTime = isFrom & (this.timeChooserQ6T.Segment == TimeChooser2.ETimeSehment.Ted);
                tf = this.timeChooserQ6F.Time;
                tt = this.timeChooserQ6T.Time;
            }
            // With the first tab selected and the To chooser in the Ted segment, the handler
            // returns without reading anything.
            if (FromRecordTime) {
                return;
            }
            if (isFrom) {
                this.ReadArchive(this.ELT, tt.ToUniversalTime(), false);
            } else {
                this.ReadArchive(this.ELF, tf.ToUniversalTime(), true);
                this.ReadArchive(this.ELT, tt.ToUniversalTime(), false);
            }
            this.UpdateData();
        }

        private void bp4Clear_Click(object sender, EventArgs e)
        {
            // Button2 makes No the default answer. Nothing changes unless the user confirms.
            if (AdvancedMessageBox.Show(GlobalTR.DoYouWantToClearAllElectricityMeterData, GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                this.devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_JALTARO);
                // Waits one second after the reset before re-reading live data.
                System.Threading.Thread.Sleep(1000);
                this.ELA.Time = DateTime.MinValue;
                this.ELF.Time = DateTime.MinValue;
                this.ELT.Time = DateTime.MinValue;
                this.ActDataC.UpdateData();
                // ELA is re-taken from ActDataC after UpdateData, so the times below come from the
                // fresh live data.
                this.ELA = this.ActDataC.EL;
                this.timeChooserQ4F.Segment = TimeChooser2.ETimeSehment.Cas;
                this.timeChooserQ6F.Segment = TimeChooser2.ETimeSehment.Cas;
                this.timeChooserQ4T.Segment = TimeChooser2.ETimeSehment.Ted;
                this.timeChooserQ6T.Segment = TimeChooser2.ETimeSehment.Ted;
                this.TimeTmpF = this.ELA.TimeClear.ToLocalTime();
                this.TimeTmpT = this.ELA.Time.ToLocalTime();
                this.timeChooserQ4F.Time = this.ELA.TimeClear.ToLocalTime();
                this.timeChooserQ6F.Time = this.ELA.TimeClear.ToLocalTime();
                this.timeChooserQ4T.Time = this.ELA.Time.ToLocalTime();
                this.timeChooserQ6T.Time = this.ELA.Time.ToLocalTime();
                this.ELF.Time = DateTime.MinValue;
                this.ELT.Time = DateTime.MinValue;
                // The last record is found from the current UTC time and the first from 1 January
                // 2000 (0x7d0). Both are then read with next set to true.
                this.Rec.LastTime = this.GetRecordTime(DateTime.Now.ToUniversalTime());
                this.Rec.FirstTime = this.GetRecordTime(new DateTime(0x7d0, 1, 1));
                this.timeChooserQ4T.Segment = TimeChooser2.ETimeSehment.Ted;
                this.timeChooserQ4T.Time = this.ELA.Time.ToLocalTime();
                this.ReadArchive(this.ELF, this.Rec.FirstTime, true);
                this.ReadArchive(this.ELT, this.Rec.LastTime, true);
                this.UpdateData1();
                this.CheckButtonVisibility();
            }
        }

        /// <summary>
        /// GUI2 blocks re-entry while this handler changes Expanded on both groups. The group in
        /// the sender's control decides the state, and both groups are set to match it.
        /// </summary>
        private void navBarControl3_GroupCollapsed(object sender, NavBarGroupEventArgs e)
        {
            if (!this.GUI2) {
                this.GUI2 = true;
                bool temp = this.nbQ6.Expanded;
                if (sender == this.navBarControl3) {
                    temp = this.nbQ4.Expanded;
                }
                if (temp) {
                    this.nbQ4.Expanded = true;
                    this.nbQ6.Expanded = true;
                    // The expanded state moves both panels down to 158 and shows the four time
                    // choosers above them. The collapsed state moves them up to 0x47 and hides the
                    // choosers.
                    this.pQ4.Top = 158;
                    this.pQ6.Top = 158;
                    this.timeChooserQ4F.Visible = true;
                    this.timeChooserQ4T.Visible = true;
                    this.timeChooserQ6F.Visible = true;
                    this.timeChooserQ6T.Visible = true;
                    this.timeChooserQ4T.BringToFront();
                    this.timeChooserQ6T.BringToFront();
                    this.timeChooserQ4F.BringToFront();
                    this.timeChooserQ6F.BringToFront();
                } else {
                    this.nbQ4.Expanded = false;
                    this.nbQ6.Expanded = false;
                    this.pQ4.Top = 0x47;
                    this.pQ6.Top = 0x47;
                    this.timeChooserQ4F.Visible = false;
                    this.timeChooserQ4T.Visible = false;
                    this.timeChooserQ6F.Visible = false;
                    this.timeChooserQ6T.Visible = false;
                }
                this.GUI2 = false;
            }
        }

        /// <summary>
        /// Disposes the designer components container only when called with disposing true, then
        /// lets the base control release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
