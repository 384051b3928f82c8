using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using DevExpress.XtraEditors;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

public class GuiLibTests
{
    static UniversalConfigs CommConfig()
    {
        // A Communication group (idx 5) with the device address and COM1 settings, as a device describes it.
        var uni = new UniversalConfigs();
        var conf = new UniversalConfigs.InfoConfig(5, 0, "Communication");
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("Locked", 5, 0, 0, 0) { val = (byte)0 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("Pin", 5, 1, 1, 0) { val = (ushort)0 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("DeviceAddr", 5, 0, 3, 0) { val = (byte)7 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("Speed_0", 5, 2, 4, 0) { val = (uint)9600 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("Parity_0", 5, 0, 8, 0) { val = (byte)1 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("DataBi_0", 5, 0, 9, 0) { val = (byte)1 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("StopBi_0", 5, 0, 10, 0) { val = (byte)0 });
        uni.lInfoConfig.Add(conf);
        return uni;
    }

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    [Fact]
    public void CommunicationPanelShowsConfigAndWritesEditBack() { ENVIS.Tests.WindowThread.Run(CommunicationPanelShowsConfigAndWritesEditBack_); }

    void CommunicationPanelShowsConfigAndWritesEditBack_()
    {
        var uni = CommConfig();
        var panel = new C_UNI_Comm(new DeviceManager(), uni);
        panel.Initialize(new List<AbstractSettingUniPanel> { panel });
        panel.SetToGUI(uni);

        Assert.Equal(7m, Field<SpinEdit>(panel, "numAddress").Value);
        Assert.Equal("9600", Field<ComboBoxEdit>(panel, "cbSpeed").Text);
        Assert.Equal(2, Field<ComboBoxEdit>(panel, "cbProtocol").SelectedIndex); // parity 1, data bits 1, stop 0 = preset 2

        Field<SpinEdit>(panel, "numAddress").Value = 12;
        panel.SetFromGUI(uni);
        Assert.Equal(12, uni.GetValue<byte>(5, "DeviceAddr", 0));
        Assert.Equal(9600u, uni.GetValue<uint>(5, "Speed_0", 0));
    }

    /// <summary>
    /// Novar 2500 configuration (C_UNI_PFC) ▸ Control: ReqPF, an angle in rad, shown in the form chosen in "Power factor as"
    /// (cos φ with the angle's sign, tg φ); an edit is read back in the form shown, an unedited one keeps its value.
    /// </summary>
    [Fact]
    public void PfcControlShowsReqPFInTheChosenFormAndWritesEditBack() { ENVIS.Tests.WindowThread.Run(PfcControlShowsReqPFInTheChosenFormAndWritesEditBack_); }

    void PfcControlShowsReqPFInTheChosenFormAndWritesEditBack_()
    {
        var uni = new UniversalConfigs();
        var conf = new UniversalConfigs.InfoConfig(9, 0, "Device");
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("PFC_C_AvgRegTime", 9, 0, 0, 0) { val = (byte)10 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("PFC_C_R1_ReqPF", 9, 4, 1, 0) { val = (float)Math.Acos(0.95) });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("PFC_C_R2_ReqPF", 9, 4, 5, 0) { val = (float)-Math.Acos(0.9) });
        uni.lInfoConfig.Add(conf);
        var page = new C_UNI_PFC(new DeviceManager { uni = uni, ident = new SmpIdentify() }, uni);
        page.SetToGUI(uni);
        var control = Field<Novar2500ConfigPanelPFCcontrol>(page, "novar2500ConfigPanelPFCcontrol1");

        Assert.Equal(10m, Field<SpinEdit>(control, "seAvgRegTime").Value);
        Assert.Equal(0.95m, Field<SpinEdit>(control, "seRP1ReqPF").Value);
        Assert.Equal(-0.9m, Field<SpinEdit>(control, "seRP2ReqPF").Value);
        control.cPC_CS.SelectedIndex = 1; // tg φ
        Assert.Equal(0.33m, Field<SpinEdit>(control, "seRP1ReqPF").Value);
        Assert.Equal(-0.48m, Field<SpinEdit>(control, "seRP2ReqPF").Value);

        Field<SpinEdit>(control, "seRP1ReqPF").Value = 0.5m;
        Field<SpinEdit>(control, "seAvgRegTime").Value = 20;
        page.SetFromGUI(uni);
        Assert.Equal((float)Math.Atan(0.5), uni.GetValue<float>(9, "PFC_C_R1_ReqPF", 0));
        Assert.Equal((float)-Math.Acos(0.9), uni.GetValue<float>(9, "PFC_C_R2_ReqPF", 0));
        Assert.Equal(20, uni.GetValue<byte>(9, "PFC_C_AvgRegTime", 0));
    }

    /// <summary>
    /// The settings form (SettingFormUNI) on a Novar 2500's configuration, whose GUI slot lists page 16 (the PFC "Device"
    /// group): the PFC tab with its outputs K1… (18 on this model), and the summary as the last tab with the PFC rows.
    /// </summary>
    [Fact]
    public void SettingsFormOnNovar2500ShowsPfcTabWithOutputsAndSummary() { ENVIS.Tests.WindowThread.Run(SettingsFormOnNovar2500ShowsPfcTabWithOutputsAndSummary_); }

    void SettingsFormOnNovar2500ShowsPfcTabWithOutputsAndSummary_()
    {
        // GUI slot 0 lists page 16, the "Device" group that holds the PFC values; Install holds TU and TI.
        var read = new UniversalConfigs();
        read.lInfoConfig.Add(new UniversalConfigs.InfoConfig(0, 0, "Device"));
        read.lInfoConfig.Add(new UniversalConfigs.InfoConfig(1, 0, "Install"));
        read.lInfoData.AddRange(new[]
        {
            new UniversalConfigs.InfoData("GUI_0", 0, 8, 0, 0) { val = 16 },
            new UniversalConfigs.InfoData("GUI_0S", 0, 8, 4, 0) { val = 0 },
            new UniversalConfigs.InfoData("TU", 1, 4, 0, 0) { val = 1f },
            new UniversalConfigs.InfoData("TI", 1, 4, 4, 0) { val = 1f },
        });
        var uni = new UniversalConfigs(read); // each value in its group, as a config read from the device
        var ident = new SmpIdentify { Identifycation = new CIdentification(0x40, 0x1204) }; // Novar, 0x12xx: DT2_M_2500, 0x..04: DT2_M_18

        using (var sf = new SettingFormUNI(uni, ident, "Novar 2500", null, true, 0))
        {
            sf.Show();
            var pfc = Assert.IsType<C_UNI_PFC>(sf.TabControl.TabPages[0].Controls[0]);
            var outputs = Field<Novar2500ConfigPanelOutputs>(pfc, "novar2500ConfigPanelOutputs1");
            Assert.Equal("K1", outputs.o1.lNumber.Text);
            Assert.True(GuiHelper.GetVisibleState(outputs.o1));
            Assert.True(GuiHelper.GetVisibleState(outputs.o18));

            var summary = Assert.IsType<C_UNI_Summary>(sf.TabControl.TabPages[sf.TabControl.TabPages.Count - 1].Controls[0]);
            Assert.Contains(summary.ListR, r => r != null && r.cName == "PFC Output");
        }
    }

    /// <summary>
    /// Novar 2500 configuration (C_UNI_PFC) ▸ Outputs, filled before its window is shown as the settings form does it:
    /// a 16-output model (DT2_M_16) shows K1…K7 and K10…K16 (o8/o9 are hidden for this model, o17/o18 lie past its outputs).
    /// </summary>
    [Fact]
    public void PfcOutputsShowTheModelsOutputs() { ENVIS.Tests.WindowThread.Run(PfcOutputsShowTheModelsOutputs_); }

    void PfcOutputsShowTheModelsOutputs_()
    {
        var uni = new UniversalConfigs();
        uni.lInfoConfig.Add(new UniversalConfigs.InfoConfig(9, 0, "Device"));
        var ident = new SmpIdentify { Identifycation = new CIdentification((ushort)EPropsType.Novar, 0x1203) };
        var page = new C_UNI_PFC(new DeviceManager { uni = uni, ident = ident }, uni);
        page.SetToGUI(uni);
        using (var form = new System.Windows.Forms.Form())
        {
            form.Controls.Add(page);
            form.Show();
            Field<DevExpress.XtraTab.XtraTabControl>(page, "TabControl").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(page, "TabCompens");
            var outputs = Field<Novar2500ConfigPanelOutputs>(page, "novar2500ConfigPanelOutputs1");
            var shown = new List<string>();
            foreach (Novar2500StepItem o in outputs.Controls[0].Controls)
                if (o.Visible)
                    shown.Add(o.lNumber.Text);
            Assert.Equal("K1 K2 K3 K4 K5 K6 K7 K10 K11 K12 K13 K14 K15 K16", string.Join(" ", shown));
        }
    }

    /// <summary>
    /// Unbalance (C_UNI_UNB), MZSP: each set's trigger is shown as its stored modeI code (0 ΔI2, 1 U0, 2 ΔI2 &amp; U0,
    /// 3 ΔI2 | U0) and written back; a config without modeI shows the default ΔI2 &amp; U0 for both sets.
    /// </summary>
    [Fact]
    public void UnbalanceTriggersShowAndWriteBackEachSetsCode() { ENVIS.Tests.WindowThread.Run(UnbalanceTriggersShowAndWriteBackEachSetsCode_); }

    void UnbalanceTriggersShowAndWriteBackEachSetsCode_()
    {
        var uni = new UniversalConfigs();
        var conf = new UniversalConfigs.InfoConfig(6, 0, "Unbalance");
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("mode", 6, 0, 0, 0) { val = (byte)1 });
        conf.lDataInfo.Add(new UniversalConfigs.InfoData("modeI", 6, 10, 2, 0) { val = new int[] { 1, 3 } });
        uni.lInfoConfig.Add(conf);
        var page = new C_UNI_UNB(new DeviceManager(), uni, "GUI_0");
        page.SetToGUI(uni);
        Assert.Equal(1, page.cbox_Trigger.SelectedIndex);
        Assert.Equal(3, page.cbox_Trigger2.SelectedIndex);
        page.SetFromGUI(uni);
        Assert.Equal(new byte[] { 1, 3 }, uni.GetValue<byte[]>(6, "modeI", null));

        conf.lDataInfo.RemoveAt(1);
        page = new C_UNI_UNB(new DeviceManager(), uni, "GUI_0");
        page.SetToGUI(uni);
        Assert.Equal(2, page.cbox_Trigger.SelectedIndex);
        Assert.Equal(2, page.cbox_Trigger2.SelectedIndex);
    }

    [Fact]
    public void CalibrationHarmonicRowsHoldReadingsAndDeviationOfTheirOwnRow() { ENVIS.Tests.WindowThread.Run(CalibrationHarmonicRowsHoldReadingsAndDeviationOfTheirOwnRow_); }

    void CalibrationHarmonicRowsHoldReadingsAndDeviationOfTheirOwnRow_()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        var cal = new Calibration_EN_61557_12(new DeviceManager(), null);
        // The meter read the 3rd voltage harmonic (bin 2 of the sum channel) as 9.5 and 10.5 V for a 10 V setting.
        var h3 = cal.M.r.Hu[4, 2];
        h3.Add(9.5f);
        h3.Add(10.5f);
        h3.Compute(2);
        var p = new Calibration_EN_61557_12.Mpoint(50, 230, 230, 230, 0, 120, 240, 5, 5, 5, 0, 120, 240);

        cal.AddH3(true, "Hu", 10f, p, 0, true, true, new[] { "", "", "1", "2", "5" });

        var row = cal.data[26]; // the first result row, row 27 of the sheet
        Assert.Equal("3", row[2]);
        Assert.Equal("10", row[3]);
        Assert.Equal("10.5", row[4]);
        Assert.Equal("9.5", row[5]);
        Assert.Equal("=E27-B27", row[8]);
        Assert.Equal("=F27-B27", row[9]);
        Assert.Equal("=(K27/B27)*100", row[11]);
        Assert.Equal("1", row[13]);
        Assert.Equal("=E28-B28", cal.data[27][8]); // the 9th harmonic row refers to its own row
    }

    /// <summary>
    /// The METEX window (TesterMainForm connection-panel command "METEX"): a PA33 panel over a fresh SmpActDataC, its graph
    /// set up by GrafINI; the reading written into uLN[0] (as updatedata does) becomes the U1 curve's point.
    /// </summary>
    [Fact]
    public void MetexReadingIsPlottedOnThePa33Graph() { ENVIS.Tests.WindowThread.Run(MetexReadingIsPlottedOnThePa33Graph_); }

    void MetexReadingIsPlottedOnThePa33Graph_()
    {
        using (var panel = new ActDataPanel_PA33())
        {
            panel.ActDataC = new SmpActDataC();
            panel.devM = new DeviceManager();
            panel.GrafINI();

            panel.ActDataC.uLN[0] = 229.9f;
            panel.UpdateGraf();

            var u1 = Field<Graf>(panel, "graf1").ZedGraf.GraphPane.CurveList["U1[V]"];
            Assert.Equal(1, u1.Points.Count);
            Assert.Equal(229.9, u1.Points[0].Y, 3);
        }
    }

    /// <summary>
    /// A Yes/No question with the second button as its default (AdvancedMessageBox.Show): the box opens with No as its
    /// active button, so Enter answers No.
    /// </summary>
    [Fact]
    public void MessageBoxDefaultSecondButtonAnswersEnterWithNo() { ENVIS.Tests.WindowThread.Run(MessageBoxDefaultSecondButtonAnswersEnterWithNo_); }

    void MessageBoxDefaultSecondButtonAnswersEnterWithNo_()
    {
        var answer = System.Windows.Forms.DialogResult.None;
        ENVIS.Tests.MainJobs.MainJobsTests.WithDialogs(f =>
        {
            if (!(f is AdvancedMessageBox)) return null;
            var active = f.ActiveControl as System.Windows.Forms.IButtonControl;
            if (active == null) return System.Windows.Forms.DialogResult.Cancel;
            active.PerformClick(); // Enter presses the active button, which closes the box
            return null;
        }, () => answer = AdvancedMessageBox.Show("Delete?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo,
            System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2));
        Assert.Equal(System.Windows.Forms.DialogResult.No, answer);
    }

    /// <summary>
    /// A calibration measurement (Calibration_EN_61557_12.MeasureD) over readings whose actual data carry no harmonics
    /// for L2, then none at all: each phase's voltage still counts every reading (230, 231 and 232 V on L1..L3).
    /// </summary>
    [Fact]
    public void CalibrationReadingWithoutL2HarmonicsCountsForEveryPhase()
    {
        var r = new Calibration_EN_61557_12.ResultData();
        var d = new SmpActDataC { uLN = new[] { 230f, 231f, 232f }, Uf = new float[3], uTHD = new float[3], If = new float[3], iTHD = new float[3],
            S = new float[3], PF = new float[3], HDO = new float[3, 4], HsgU = new[] { new float[64], null, new float[64] },
            HsgI = new[] { new float[64], null, new float[64] }, IHsgU = new float[3][] };
        r.Add(d);
        d.HsgU = null; // a reading with no harmonics at all
        r.Add(d);
        r.Compute();

        Assert.Equal(231.0, r.U[1].avg, 3);
        Assert.Equal(232.0, r.U[2].avg, 3);
        Assert.Equal(231.0, r.U[4].avg, 3);
    }

    /// <summary>
    /// The encryption dialog of the communication settings (C_UNI_Comm ▸ key) for a device whose UID is short ("1234",
    /// the default salt): Generate says the key cannot be derived from that salt and leaves the key empty.
    /// </summary>
    [Fact]
    public void EncryptionGenerateWithShortSaltSaysSoAndMakesNoKey() { ENVIS.Tests.WindowThread.Run(EncryptionGenerateWithShortSaltSaysSoAndMakesNoKey_); }

    void EncryptionGenerateWithShortSaltSaysSoAndMakesNoKey_()
    {
        using (var form = new EncryptionForm())
        {
            form.Setuid("1234", true);
            form.Show();
            Field<TextEdit>(form, "tPassword").Text = "secret";
            string shown = null;
            ENVIS.Tests.MainJobs.MainJobsTests.WithDialogs(f =>
            {
                if (!(f is AdvancedMessageBox)) return null;
                shown = f.Text;
                return System.Windows.Forms.DialogResult.Cancel;
            }, () => Field<SimpleButton>(form, "bGenerate").PerformClick());

            Assert.Equal("Key derivation problem", shown);
            Assert.Equal("", Field<TextEdit>(form, "tKey").Text);
        }
    }

    /// <summary>
    /// The Modbus master's quantity name editor (C_UNI_MM's MMquantityPanel) on a line-to-line voltage: "U_U12" reads back
    /// as value ULL, phase 1; choosing phase 2 and then 3 names U23 and U31.
    /// </summary>
    [Fact]
    public void ModbusQuantityEditorNamesLineToLineVoltagesByTheirPhasePair() { ENVIS.Tests.WindowThread.Run(ModbusQuantityEditorNamesLineToLineVoltagesByTheirPhasePair_); }

    void ModbusQuantityEditorNamesLineToLineVoltagesByTheirPhasePair_()
    {
        using (var editor = new MMquantityPanel())
        {
            editor.Set("U_U12", "V");
            var phase = Field<RadioGroup>(editor, "rgPhase");
            Assert.Equal("ULL", Field<ComboBoxEdit>(editor, "cValue").Text);
            Assert.Equal(1, phase.SelectedIndex);

            phase.SelectedIndex = 2;
            Assert.Equal("U_U23", editor.Result);
            phase.SelectedIndex = 3;
            Assert.Equal("U_U31", editor.Result);
            phase.SelectedIndex = 1;
            Assert.Equal("U_U12", editor.Result);
        }
    }

    /// <summary>
    /// The phasor diagram of a delta connection (PanelCursorGraph shows it only when setPhasorDiagram returns true): three
    /// line voltages of 400 V and a fourth voltage, with the currents; the diagram is drawn.
    /// </summary>
    [Fact]
    public void PhasorDiagramOfADeltaConnectionWithAFourthVoltageIsDrawn() { ENVIS.Tests.WindowThread.Run(PhasorDiagramOfADeltaConnectionWithAFourthVoltageIsDrawn_); }

    void PhasorDiagramOfADeltaConnectionWithAFourthVoltageIsDrawn_()
    {
        using (var diagram = new PhasorDiagram())
        {
            var u = new[] { new System.Drawing.PointF(30, 400), new System.Drawing.PointF(150, 400), new System.Drawing.PointF(270, 400), new System.Drawing.PointF(0, 2) };
            var i = new[] { new System.Drawing.PointF(-10, 5), new System.Drawing.PointF(110, 5), new System.Drawing.PointF(230, 5), new System.Drawing.PointF(0, 0.1f) };
            var all = new[] { true, true, true, true };
            Assert.True(diagram.setPhasorDiagram(u, i, all, new[] { true, true, true, true }, null, null, null, false, true));
        }
    }

    /// <summary>
    /// The factory calibration's report panel (TesterCalibrationForm's KRP.StartBW): a step whose work fails, e.g. the
    /// device stops answering, ends with the error marked FALSE and no "Completed" OK.
    /// </summary>
    [Fact]
    public void CalibrationReportMarksAFailedStepAsFailed() { ENVIS.Tests.WindowThread.Run(CalibrationReportMarksAFailedStepAsFailed_); }

    void CalibrationReportMarksAFailedStepAsFailed_()
    {
        using (var form = new System.Windows.Forms.Form())
        {
            var krp = new KalibrationReportPanel();
            form.Controls.Add(krp);
            form.Show();
            bool stopped = false;
            krp.Stoped += delegate { stopped = true; };
            krp.StartBW("KLASA", delegate
            {
                krp.Report.AddAction("U 230 V");
                throw new System.IO.IOException("The device does not answer");
            });
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!stopped && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(stopped);
            var rows = Field<System.Collections.IList>(krp, "aDgridDataPole");
            var last = rows[rows.Count - 1];
            Assert.Equal("FALSE", last.GetType().GetProperty("Result").GetValue(last));
            foreach (var r in rows)
                Assert.NotEqual("Completed", r.GetType().GetProperty("Action").GetValue(r));
        }
    }

    /// <summary>
    /// The Modbus master page's UDP set description listing (C_UNI_MM): a first set named "AB" lists its characters at
    /// bytes 22 and 23 and the closing 0 at 24; the second set's number follows at 25.
    /// </summary>
    [Fact]
    public void ModbusSetDescriptionGivesEachNameCharacterItsOwnByte() { ENVIS.Tests.WindowThread.Run(ModbusSetDescriptionGivesEachNameCharacterItsOwnByte_); }

    void ModbusSetDescriptionGivesEachNameCharacterItsOwnByte_()
    {
        var uni = new DeviceStandIn.StandIn(0, DateTime.UtcNow).UniConfig;
        using (var page = new C_UNI_MM(new DeviceManager { uni = uni }, uni, "GUI_0"))
        {
            page.Initialize(new List<AbstractSettingUniPanel> { page });
            foreach (var set in page.cs.list) set.Name = "";
            page.cs.list[0].Name = "AB";
            typeof(C_UNI_MM).GetMethod("SetUDPmessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);

            string text = Field<MemoEdit>(page, "mUDPdt").Text;
            Assert.Contains("22:SET_1_Name='A' 65\r\n23:SET_1_Name='B' 66\r\n24:SET_1_Name=0\r\n25:SET_2_Number=1", text);
        }
    }

    /// <summary>
    /// The electricity-meter tab (ElmeterTabUNI) after a reading without powers dropped the live counters (ActDataC.EL
    /// null, as ActDataPanel_KLASA does): picking an archived end time in the To chooser shows the period from the
    /// shown clear time to that record.
    /// </summary>
    [Fact]
    public void ElectricityMeterArchivedEndWithoutLiveCountersShowsThePeriod()
    {
        DateTime start = DateTime.UtcNow.AddMinutes(-60);
        var device = new DeviceStandIn.StandIn(0, new DateTime(start.Ticks - start.Ticks % (15 * TimeSpan.TicksPerMinute), DateTimeKind.Utc));
        device.Start();
        var devM = new DeviceManager(ENVIS.Business.ServiceBll.serviceBll.quadetorDeviceOperation, ENVIS.Business.EnvisBusiness.m_retisBll, ENVIS.Business.ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
        try
        {
            devM.AssignDevice(new QUADETOR.Communication.DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1"));
            Assert.True(devM.Connect(false, false));
            devM.IdentifyDevice(false, false);
            var act = new SmpActDataC(devM);
            act.UpdateData();
            ENVIS.Tests.WindowThread.Run(() =>
            {
                using (var tab = new ElmeterTabUNI())
                {
                    tab.InitEL(devM, act);
                    act.EL = null;
                    var chooser = Field<TimeChooser2>(tab, "timeChooserQ4T");
                    typeof(ElmeterTabUNI).GetMethod("timeChooserQ4F_ChangeValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, new object[] { chooser, EventArgs.Empty });

                    string caption = Field<DevExpress.XtraNavBar.NavBarGroup>(tab, "nbQ4").Caption;
                    Assert.Contains(tab.ELA.TimeClear.ToLocalTime().ToString("F"), caption);
                    Assert.Contains(tab.ELT.Time.ToLocalTime().ToString("F"), caption);
                }
            });
        }
        finally
        {
            devM.Disconnect(false);
            device.Stop();
        }
    }

    /// <summary>
    /// The Fluke panel's clipboard button (SmpActDataPanel) after a harmonic sweep, whose table holds no '|': the table
    /// goes to the clipboard.
    /// </summary>
    [Fact]
    public void FlukeClipboardButtonCopiesTheSweepTable() { ENVIS.Tests.WindowThread.Run(FlukeClipboardButtonCopiesTheSweepTable_); }

    void FlukeClipboardButtonCopiesTheSweepTable_()
    {
        using (var panel = new SmpActDataPanel())
        {
            typeof(SmpActDataPanel).GetField("Zaloha", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, "0.12\t3.4\t");
            typeof(SmpActDataPanel).GetMethod("button2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });
            Assert.Equal("0.12\t3.4\t", System.Windows.Forms.Clipboard.GetText());
        }
    }
}
