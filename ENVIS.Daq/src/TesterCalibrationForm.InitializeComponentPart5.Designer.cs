namespace ENVIS.Daq
{
    partial class TesterCalibrationForm
    {
        private void InitializeComponentPart5()
        {
            this.groupControl15.Controls.Add(this.cF4FlexSD1);
            this.groupControl15.Controls.Add(this.lF4FlexDT);
            this.groupControl15.Controls.Add(this.cF4FlexType);
            this.groupControl15.Controls.Add(this.labelControl128);
            this.groupControl15.Controls.Add(this.tF4FlexSN);
            this.groupControl15.Controls.Add(this.labelControl106);
            this.groupControl15.Controls.Add(this.labelControl127);
            this.groupControl15.Controls.Add(this.labelControl126);
            this.groupControl15.Controls.Add(this.bf4FlexSet);
            this.groupControl15.Controls.Add(this.cF4FlexB);
            this.groupControl15.Controls.Add(this.bf4FlexGet);
            this.groupControl15.Controls.Add(this.cF4FlexTypeNew);
            this.groupControl15.Controls.Add(this.cF4FlexIcnt);
            this.groupControl15.Controls.Add(this.bF4FlexCalibratiion);
            this.groupControl15.Location = new System.Drawing.Point(261, 263);
            this.groupControl15.Name = "groupControl15";
            this.groupControl15.Size = new System.Drawing.Size(485, 149);
            this.groupControl15.TabIndex = 112;
            this.groupControl15.Text = "Sondy";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelControl104);
            this.groupBox1.Controls.Add(this.bReportSondy);
            this.groupBox1.Controls.Add(this.cSonda);
            this.groupBox1.Controls.Add(this.labelControl103);
            this.groupBox1.Controls.Add(this.cSondaR);
            this.groupBox1.Location = new System.Drawing.Point(263, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(217, 71);
            this.groupBox1.TabIndex = 119;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Protokol";
            // 
            // labelControl104
            // 
            this.labelControl104.Location = new System.Drawing.Point(7, 20);
            this.labelControl104.Name = "labelControl104";
            this.labelControl104.Size = new System.Drawing.Size(51, 13);
            this.labelControl104.TabIndex = 119;
            this.labelControl104.Text = "Typ Sondy";
            // 
            // bReportSondy
            // 
            this.bReportSondy.Appearance.Options.UseTextOptions = true;
            this.bReportSondy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.bReportSondy.Location = new System.Drawing.Point(154, 18);
            this.bReportSondy.Name = "bReportSondy";
            this.bReportSondy.Size = new System.Drawing.Size(57, 43);
            this.bReportSondy.TabIndex = 117;
            this.bReportSondy.Text = "Sondy protokol";
            this.bReportSondy.Click += new System.EventHandler(this.bReportSondy_Click);
            // 
            // cSonda
            // 
            this.cSonda.EditValue = "SPQ-I10000";
            this.cSonda.Location = new System.Drawing.Point(64, 17);
            this.cSonda.Name = "cSonda";
            this.cSonda.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cSonda.Properties.Items.AddRange(new object[] {
            "SPQ-I10000",
            "SPQ-I3000",
            "SPQ-I1000",
            "SPQ-I300",
            "SPQ-I250",
            "SPQ-I75",
            "SPQ-P005",
            "SPQ-P050",
            "SPQ-P100",
            "SPQ-P250",
            "SPQ-P600",
            "",
            "CSA-I10000",
            "CSA-I3000",
            "CSA-I1000",
            "CSA-I300",
            "CSA-I250",
            "CSA-I75",
            "CSA-P005",
            "CSA-P050",
            "CSA-P100",
            "CSA-P250",
            "CSA-P600"});
            this.cSonda.Size = new System.Drawing.Size(85, 20);
            this.cSonda.TabIndex = 68;
            this.cSonda.SelectedIndexChanged += new System.EventHandler(this.cSonda_SelectedIndexChanged);
            // 
            // labelControl103
            // 
            this.labelControl103.Location = new System.Drawing.Point(23, 44);
            this.labelControl103.Name = "labelControl103";
            this.labelControl103.Size = new System.Drawing.Size(35, 13);
            this.labelControl103.TabIndex = 137;
            this.labelControl103.Text = "Rozsah";
            // 
            // cSondaR
            // 
            this.cSondaR.EditValue = "10000";
            this.cSondaR.Location = new System.Drawing.Point(64, 41);
            this.cSondaR.Name = "cSondaR";
            this.cSondaR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cSondaR.Properties.Items.AddRange(new object[] {
            "10000",
            "3000",
            "1000",
            "300",
            "250",
            "100",
            "50",
            "30",
            "10",
            "2"});
            this.cSondaR.Size = new System.Drawing.Size(85, 20);
            this.cSondaR.TabIndex = 69;
            // 
            // labelControl154
            // 
            this.labelControl154.Location = new System.Drawing.Point(77, 26);
            this.labelControl154.Name = "labelControl154";
            this.labelControl154.Size = new System.Drawing.Size(18, 13);
            this.labelControl154.TabIndex = 118;
            this.labelControl154.Text = "Typ";
            // 
            // cF4FlexTypeNew2
            // 
            this.cF4FlexTypeNew2.EditValue = "SI";
            this.cF4FlexTypeNew2.Location = new System.Drawing.Point(57, 44);
            this.cF4FlexTypeNew2.Name = "cF4FlexTypeNew2";
            this.cF4FlexTypeNew2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4FlexTypeNew2.Properties.DropDownRows = 20;
            this.cF4FlexTypeNew2.Properties.Items.AddRange(new object[] {
            "SI",
            "SIXL"});
            this.cF4FlexTypeNew2.Size = new System.Drawing.Size(67, 20);
            this.cF4FlexTypeNew2.TabIndex = 117;
            this.cF4FlexTypeNew2.EditValueChanged += new System.EventHandler(this.cF4FlexTypeNew_EditValueChanged);
            // 
            // cF4FlexSD1
            // 
            this.cF4FlexSD1.EditValue = "10000";
            this.cF4FlexSD1.Location = new System.Drawing.Point(201, 44);
            this.cF4FlexSD1.Name = "cF4FlexSD1";
            this.cF4FlexSD1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4FlexSD1.Properties.DropDownRows = 20;
            this.cF4FlexSD1.Properties.Items.AddRange(new object[] {
            "10000",
            "3000",
            "1000",
            "300",
            "250",
            "600"});
            this.cF4FlexSD1.Size = new System.Drawing.Size(53, 20);
            this.cF4FlexSD1.TabIndex = 116;
            this.cF4FlexSD1.EditValueChanged += new System.EventHandler(this.cF4FlexTypeNew_EditValueChanged);
            // 
            // lF4FlexDT
            // 
            this.lF4FlexDT.Location = new System.Drawing.Point(10, 70);
            this.lF4FlexDT.Name = "lF4FlexDT";
            this.lF4FlexDT.Size = new System.Drawing.Size(30, 13);
            this.lF4FlexDT.TabIndex = 113;
            this.lF4FlexDT.Text = "Sonda";
            // 
            // cF4FlexType
            // 
            this.cF4FlexType.EditValue = "I 3000";
            this.cF4FlexType.Location = new System.Drawing.Point(10, 118);
            this.cF4FlexType.Name = "cF4FlexType";
            this.cF4FlexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4FlexType.Properties.DropDownRows = 20;
            this.cF4FlexType.Properties.Items.AddRange(new object[] {
            "I 3000",
            "I 1000",
            "I 300",
            "I 10000",
            "I 250",
            "I 75",
            "I 100",
            "P 5",
            "P 50",
            "P 100",
            "P 250",
            "P 600"});
            this.cF4FlexType.Size = new System.Drawing.Size(129, 20);
            this.cF4FlexType.TabIndex = 105;
            // 
            // labelControl128
            // 
            this.labelControl128.Location = new System.Drawing.Point(329, 25);
            this.labelControl128.Name = "labelControl128";
            this.labelControl128.Size = new System.Drawing.Size(6, 13);
            this.labelControl128.TabIndex = 115;
            this.labelControl128.Text = "b";
            // 
            // tF4FlexSN
            // 
            this.tF4FlexSN.EditValue = "1";
            this.tF4FlexSN.Location = new System.Drawing.Point(10, 44);
            this.tF4FlexSN.Name = "tF4FlexSN";
            this.tF4FlexSN.Size = new System.Drawing.Size(41, 20);
            this.tF4FlexSN.TabIndex = 107;
            // 
            // labelControl106
            // 
            this.labelControl106.Location = new System.Drawing.Point(10, 25);
            this.labelControl106.Name = "labelControl106";
            this.labelControl106.Size = new System.Drawing.Size(11, 13);
            this.labelControl106.TabIndex = 108;
            this.labelControl106.Text = "sn";
            // 
            // labelControl127
            // 
            this.labelControl127.Location = new System.Drawing.Point(270, 25);
            this.labelControl127.Name = "labelControl127";
            this.labelControl127.Size = new System.Drawing.Size(10, 13);
            this.labelControl127.TabIndex = 114;
            this.labelControl127.Text = "I*";
            // 
            // labelControl126
            // 
            this.labelControl126.Location = new System.Drawing.Point(147, 26);
            this.labelControl126.Name = "labelControl126";
            this.labelControl126.Size = new System.Drawing.Size(18, 13);
            this.labelControl126.TabIndex = 113;
            this.labelControl126.Text = "Typ";
            // 
            // bf4FlexSet
            // 
            this.bf4FlexSet.Location = new System.Drawing.Point(145, 118);
            this.bf4FlexSet.Name = "bf4FlexSet";
            this.bf4FlexSet.Size = new System.Drawing.Size(112, 23);
            this.bf4FlexSet.TabIndex = 104;
            this.bf4FlexSet.Text = "Flex Set";
            this.bf4FlexSet.Click += new System.EventHandler(this.bf4FlexSet_Click);
            // 
            // cF4FlexB
            // 
            this.cF4FlexB.EditValue = "1";
            this.cF4FlexB.Location = new System.Drawing.Point(308, 44);
            this.cF4FlexB.Name = "cF4FlexB";
            this.cF4FlexB.Size = new System.Drawing.Size(48, 20);
            this.cF4FlexB.TabIndex = 111;
            this.cF4FlexB.EditValueChanged += new System.EventHandler(this.cF4FlexTypeNew_EditValueChanged);
            // 
            // bf4FlexGet
            // 
            this.bf4FlexGet.Location = new System.Drawing.Point(145, 89);
            this.bf4FlexGet.Name = "bf4FlexGet";
            this.bf4FlexGet.Size = new System.Drawing.Size(112, 23);
            this.bf4FlexGet.TabIndex = 103;
            this.bf4FlexGet.Text = "Flex Get";
            this.bf4FlexGet.Click += new System.EventHandler(this.bf4FlexGet_Click);
            // 
            // cF4FlexTypeNew
            // 
            this.cF4FlexTypeNew.EditValue = "JRF";
            this.cF4FlexTypeNew.Location = new System.Drawing.Point(128, 44);
            this.cF4FlexTypeNew.Name = "cF4FlexTypeNew";
            this.cF4FlexTypeNew.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4FlexTypeNew.Properties.DropDownRows = 20;
            this.cF4FlexTypeNew.Properties.Items.AddRange(new object[] {
            "JRF",
            "MFC",
            "JCLA",
            "JC10",
            "JCP",
            "JCP_DC"});
            this.cF4FlexTypeNew.Size = new System.Drawing.Size(67, 20);
            this.cF4FlexTypeNew.TabIndex = 110;
            this.cF4FlexTypeNew.EditValueChanged += new System.EventHandler(this.cF4FlexTypeNew_EditValueChanged);
            // 
            // cF4FlexIcnt
            // 
            this.cF4FlexIcnt.EditValue = "1";
            this.cF4FlexIcnt.Location = new System.Drawing.Point(260, 44);
            this.cF4FlexIcnt.Name = "cF4FlexIcnt";
            this.cF4FlexIcnt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4FlexIcnt.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cF4FlexIcnt.Size = new System.Drawing.Size(42, 20);
            this.cF4FlexIcnt.TabIndex = 106;
            this.cF4FlexIcnt.EditValueChanged += new System.EventHandler(this.cF4FlexTypeNew_EditValueChanged);
            // 
            // bF4FlexCalibratiion
            // 
            this.bF4FlexCalibratiion.Location = new System.Drawing.Point(10, 89);
            this.bF4FlexCalibratiion.Name = "bF4FlexCalibratiion";
            this.bF4FlexCalibratiion.Size = new System.Drawing.Size(129, 23);
            this.bF4FlexCalibratiion.TabIndex = 109;
            this.bF4FlexCalibratiion.Text = "Calibration";
            this.bF4FlexCalibratiion.Click += new System.EventHandler(this.bF4FlexCalibratiion_Click);
            // 
            // groupControl16
            // 
            this.groupControl16.Controls.Add(this.simpleButton26);
            this.groupControl16.Controls.Add(this.simpleButton21);
            this.groupControl16.Controls.Add(this.bReportEMIp);
            this.groupControl16.Controls.Add(this.bF4EMICalibration);
            this.groupControl16.Controls.Add(this.cF4EMI);
            this.groupControl16.Controls.Add(this.bF4EMIrefresh);
            this.groupControl16.Controls.Add(this.bF4EMISet);
            this.groupControl16.Controls.Add(this.bF4EMIGet);
            this.groupControl16.Location = new System.Drawing.Point(5, 263);
            this.groupControl16.Name = "groupControl16";
            this.groupControl16.Size = new System.Drawing.Size(250, 149);
            this.groupControl16.TabIndex = 113;
            this.groupControl16.Text = "EMI";
            // 
            // simpleButton26
            // 
            this.simpleButton26.Location = new System.Drawing.Point(177, 88);
            this.simpleButton26.Name = "simpleButton26";
            this.simpleButton26.Size = new System.Drawing.Size(56, 23);
            this.simpleButton26.TabIndex = 116;
            this.simpleButton26.Text = "Stop M";
            this.simpleButton26.Click += new System.EventHandler(this.simpleButton25_Click);
            // 
            // simpleButton21
            // 
            this.simpleButton21.Location = new System.Drawing.Point(120, 88);
            this.simpleButton21.Name = "simpleButton21";
            this.simpleButton21.Size = new System.Drawing.Size(51, 23);
            this.simpleButton21.TabIndex = 110;
            this.simpleButton21.Text = "Act Data";
            this.simpleButton21.Click += new System.EventHandler(this.bActData_Click);
            // 
            // bReportEMIp
            // 
            this.bReportEMIp.Location = new System.Drawing.Point(12, 117);
            this.bReportEMIp.Name = "bReportEMIp";
            this.bReportEMIp.Size = new System.Drawing.Size(102, 23);
            this.bReportEMIp.TabIndex = 109;
            this.bReportEMIp.Text = "EMI protokol";
            this.bReportEMIp.Click += new System.EventHandler(this.bReportEMIp_Click);
            // 
            // bF4EMICalibration
            // 
            this.bF4EMICalibration.Location = new System.Drawing.Point(12, 88);
            this.bF4EMICalibration.Name = "bF4EMICalibration";
            this.bF4EMICalibration.Size = new System.Drawing.Size(102, 23);
            this.bF4EMICalibration.TabIndex = 108;
            this.bF4EMICalibration.Text = "Calibration";
            this.bF4EMICalibration.Click += new System.EventHandler(this.bF4EMICalibration_Click);
            // 
            // cF4EMI
            // 
            this.cF4EMI.EditValue = "";
            this.cF4EMI.Location = new System.Drawing.Point(120, 32);
            this.cF4EMI.Name = "cF4EMI";
            this.cF4EMI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cF4EMI.Properties.DropDownRows = 20;
            this.cF4EMI.Size = new System.Drawing.Size(113, 20);
            this.cF4EMI.TabIndex = 107;
            // 
            // bF4EMIrefresh
            // 
            this.bF4EMIrefresh.Location = new System.Drawing.Point(12, 30);
            this.bF4EMIrefresh.Name = "bF4EMIrefresh";
            this.bF4EMIrefresh.Size = new System.Drawing.Size(102, 23);
            this.bF4EMIrefresh.TabIndex = 106;
            this.bF4EMIrefresh.Text = "Refresh";
            this.bF4EMIrefresh.Click += new System.EventHandler(this.bF4EMIrefresh_Click);
            // 
            // bF4EMISet
            // 
            this.bF4EMISet.Location = new System.Drawing.Point(120, 59);
            this.bF4EMISet.Name = "bF4EMISet";
            this.bF4EMISet.Size = new System.Drawing.Size(113, 23);
            this.bF4EMISet.TabIndex = 105;
            this.bF4EMISet.Text = "Set";
            this.bF4EMISet.Click += new System.EventHandler(this.bF4EMISet_Click);
            // 
            // bF4EMIGet
            // 
            this.bF4EMIGet.Location = new System.Drawing.Point(12, 59);
            this.bF4EMIGet.Name = "bF4EMIGet";
            this.bF4EMIGet.Size = new System.Drawing.Size(102, 23);
            this.bF4EMIGet.TabIndex = 104;
            this.bF4EMIGet.Text = "Get";
            this.bF4EMIGet.Click += new System.EventHandler(this.bF4EMIGet_Click);
            // 
            // simpleButton15
            // 
            this.simpleButton15.Location = new System.Drawing.Point(86, 196);
            this.simpleButton15.Name = "simpleButton15";
            this.simpleButton15.Size = new System.Drawing.Size(75, 23);
            this.simpleButton15.TabIndex = 117;
            this.simpleButton15.Text = "DRALETO Protokol";
            this.simpleButton15.Click += new System.EventHandler(this.simpleButton15_Click);
            // 
            // textIpAddress
            // 
            this.textIpAddress.Location = new System.Drawing.Point(331, 56);
            this.textIpAddress.Name = "textIpAddress";
            this.textIpAddress.Properties.AutoHeight = false;
            this.textIpAddress.Properties.Mask.EditMask = "(([0-1]?[0-9]{1,2}\\.)|(2[0-4][0-9]\\.)|(25[0-5]\\.)){3}(([0-1]?[0-9]{1,2})|(2[0-4][0-" +
    "9])|(25[0-5]))";
            this.textIpAddress.Properties.Mask.IgnoreMaskBlank = false;
            this.textIpAddress.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.textIpAddress.Properties.Mask.SaveLiteral = false;
            this.textIpAddress.Properties.Mask.ShowPlaceHolders = false;
            this.textIpAddress.Size = new System.Drawing.Size(156, 21);
            this.textIpAddress.TabIndex = 116;
            // 
            // simpleButton25
            // 
            this.simpleButton25.Location = new System.Drawing.Point(86, 83);
            this.simpleButton25.Name = "simpleButton25";
            this.simpleButton25.Size = new System.Drawing.Size(75, 23);
            this.simpleButton25.TabIndex = 115;
            this.simpleButton25.Text = "Stop Meatest";
            this.simpleButton25.Click += new System.EventHandler(this.simpleButton25_Click);
            // 
            // simpleButton24
            // 
            this.simpleButton24.Location = new System.Drawing.Point(5, 83);
            this.simpleButton24.Name = "simpleButton24";
            this.simpleButton24.Size = new System.Drawing.Size(75, 23);
            this.simpleButton24.TabIndex = 114;
            this.simpleButton24.Text = "Start Meatest";
            this.simpleButton24.Click += new System.EventHandler(this.simpleButton24_Click);
            // 
            // simpleButton20
            // 
            this.simpleButton20.Location = new System.Drawing.Point(412, 25);
            this.simpleButton20.Name = "simpleButton20";
            this.simpleButton20.Size = new System.Drawing.Size(75, 23);
            this.simpleButton20.TabIndex = 113;
            this.simpleButton20.Text = "IrcmX";
            this.simpleButton20.Click += new System.EventHandler(this.simpleButton20_Click);
            // 
            // bFactoryFW
            // 
            this.bFactoryFW.Location = new System.Drawing.Point(249, 196);
            this.bFactoryFW.Name = "bFactoryFW";
            this.bFactoryFW.Size = new System.Drawing.Size(75, 23);
            this.bFactoryFW.TabIndex = 112;
            this.bFactoryFW.Text = "Factory FW";
            this.bFactoryFW.Click += new System.EventHandler(this.bFactoryFW_Click);
            // 
            // bFreeTime
            // 
            this.bFreeTime.Location = new System.Drawing.Point(5, 112);
            this.bFreeTime.Name = "bFreeTime";
            this.bFreeTime.Size = new System.Drawing.Size(75, 23);
            this.bFreeTime.TabIndex = 111;
            this.bFreeTime.Text = "Status";
            this.bFreeTime.Click += new System.EventHandler(this.bFreeTime_Click);
            // 
            // bStitek
            // 
            this.bStitek.Location = new System.Drawing.Point(656, 54);
            this.bStitek.Name = "bStitek";
            this.bStitek.Size = new System.Drawing.Size(75, 23);
            this.bStitek.TabIndex = 110;
            this.bStitek.Text = "Stitek";
            this.bStitek.Click += new System.EventHandler(this.bStitek_Click);
            // 
            // cF4ss
            // 
            this.cF4ss.Location = new System.Drawing.Point(194, 27);
            this.cF4ss.Name = "cF4ss";
            this.cF4ss.Properties.Caption = "DC";
            this.cF4ss.Size = new System.Drawing.Size(49, 19);
            this.cF4ss.TabIndex = 108;
            // 
            // bf4IO
            // 
            this.bf4IO.Location = new System.Drawing.Point(331, 25);
            this.bf4IO.Name = "bf4IO";
            this.bf4IO.Size = new System.Drawing.Size(75, 23);
            this.bf4IO.TabIndex = 106;
            this.bf4IO.Text = "IO";
            this.bf4IO.Click += new System.EventHandler(this.bf4IO_Click);
            // 
            // bf4AI2
            // 
            this.bf4AI2.Location = new System.Drawing.Point(494, 25);
            this.bf4AI2.Name = "bf4AI2";
            this.bf4AI2.Size = new System.Drawing.Size(75, 23);
            this.bf4AI2.TabIndex = 107;
            this.bf4AI2.Text = "AI - 10V";
            this.bf4AI2.Click += new System.EventHandler(this.bf4AI2_Click);
            // 
            // bf4AO
            // 
            this.bf4AO.Location = new System.Drawing.Point(656, 25);
            this.bf4AO.Name = "bf4AO";
            this.bf4AO.Size = new System.Drawing.Size(75, 23);
            this.bf4AO.TabIndex = 103;
            this.bf4AO.Text = "AO";
            this.bf4AO.Click += new System.EventHandler(this.bf4AO_Click);
            // 
            // bf4AI
            // 
            this.bf4AI.Location = new System.Drawing.Point(575, 25);
            this.bf4AI.Name = "bf4AI";
            this.bf4AI.Size = new System.Drawing.Size(75, 23);
            this.bf4AI.TabIndex = 104;
            this.bf4AI.Text = "AI";
            this.bf4AI.Click += new System.EventHandler(this.bf4AI_Click);
            // 
            // bf4TE
            // 
            this.bf4TE.Location = new System.Drawing.Point(249, 25);
            this.bf4TE.Name = "bf4TE";
            this.bf4TE.Size = new System.Drawing.Size(75, 23);
            this.bf4TE.TabIndex = 105;
            this.bf4TE.Text = "Te";
            this.bf4TE.Click += new System.EventHandler(this.bf4TE_Click);
            // 
            // bF4Calibration
            // 
            this.bF4Calibration.Location = new System.Drawing.Point(5, 25);
            this.bF4Calibration.Name = "bF4Calibration";
            this.bF4Calibration.Size = new System.Drawing.Size(75, 23);
            this.bF4Calibration.TabIndex = 105;
            this.bF4Calibration.Text = "Calibration";
            this.bF4Calibration.Click += new System.EventHandler(this.bF4Calibration_Click);
            // 
            // bSetConfig
            // 
            this.bSetConfig.Location = new System.Drawing.Point(494, 54);
            this.bSetConfig.Name = "bSetConfig";
            this.bSetConfig.Size = new System.Drawing.Size(75, 23);
            this.bSetConfig.TabIndex = 104;
            this.bSetConfig.Text = "Config";
            this.bSetConfig.Click += new System.EventHandler(this.bSetConfig_Click);
            // 
            // cSetCon
            // 
            this.cSetCon.EditValue = "N26";
            this.cSetCon.Location = new System.Drawing.Point(249, 56);
            this.cSetCon.Name = "cSetCon";
            this.cSetCon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cSetCon.Properties.Items.AddRange(new object[] {
            "N26",
            "ETH",
            "MIO",
            "TEST"});
            this.cSetCon.Size = new System.Drawing.Size(75, 20);
            this.cSetCon.TabIndex = 103;
            // 
            // labelControl113
            // 
            this.labelControl113.Location = new System.Drawing.Point(153, 176);
            this.labelControl113.Name = "labelControl113";
            this.labelControl113.Size = new System.Drawing.Size(5, 13);
            this.labelControl113.TabIndex = 102;
            this.labelControl113.Text = "s";
            // 
            // cTimCorT
            // 
            this.cTimCorT.EditValue = "17";
            this.cTimCorT.Location = new System.Drawing.Point(86, 169);
            this.cTimCorT.Name = "cTimCorT";
            this.cTimCorT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimCorT.Properties.Items.AddRange(new object[] {
            "6",
            "17"});
            this.cTimCorT.Size = new System.Drawing.Size(61, 20);
            this.cTimCorT.TabIndex = 101;
            // 
            // cF4exp
            // 
            this.cF4exp.Location = new System.Drawing.Point(134, 27);
            this.cF4exp.Name = "cF4exp";
            this.cF4exp.Properties.Caption = "Exper.";
            this.cF4exp.Size = new System.Drawing.Size(75, 19);
            this.cF4exp.TabIndex = 99;
            // 
            // c3pCal
            // 
            this.c3pCal.EditValue = "1p";
            this.c3pCal.Location = new System.Drawing.Point(86, 27);
            this.c3pCal.Name = "c3pCal";
            this.c3pCal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.c3pCal.Properties.Items.AddRange(new object[] {
            "1p",
            "3p"});
            this.c3pCal.Size = new System.Drawing.Size(42, 20);
            this.c3pCal.TabIndex = 98;
            // 
            // bActData
            // 
            this.bActData.Location = new System.Drawing.Point(5, 54);
            this.bActData.Name = "bActData";
            this.bActData.Size = new System.Drawing.Size(75, 23);
            this.bActData.TabIndex = 93;
            this.bActData.Text = "Act Data";
            this.bActData.Click += new System.EventHandler(this.bActData_Click);
            // 
            // bProtocol
            // 
            this.bProtocol.Location = new System.Drawing.Point(5, 196);
            this.bProtocol.Name = "bProtocol";
            this.bProtocol.Size = new System.Drawing.Size(75, 23);
            this.bProtocol.TabIndex = 89;
            this.bProtocol.Text = "Protokol";
            this.bProtocol.Click += new System.EventHandler(this.bProtocol_Click_1);
            // 
            // bResetToDefault
            // 
            this.bResetToDefault.Location = new System.Drawing.Point(168, 167);
            this.bResetToDefault.Name = "bResetToDefault";
            this.bResetToDefault.Size = new System.Drawing.Size(75, 52);
            this.bResetToDefault.TabIndex = 88;
            this.bResetToDefault.Text = "Default Conf.";
            this.bResetToDefault.Click += new System.EventHandler(this.bResetToDefault_Click);
            // 
            // bTimeCor
            // 
            this.bTimeCor.Location = new System.Drawing.Point(5, 167);
            this.bTimeCor.Name = "bTimeCor";
            this.bTimeCor.Size = new System.Drawing.Size(75, 23);
            this.bTimeCor.TabIndex = 87;
            this.bTimeCor.Text = "Time Cor.";
            this.bTimeCor.Click += new System.EventHandler(this.simpleButton12_Click);
            // 
            // tTRVYS
            // 
            this.tTRVYS.Location = new System.Drawing.Point(195, 573);
            this.tTRVYS.Name = "tTRVYS";
            this.tTRVYS.Size = new System.Drawing.Size(100, 21);
            this.tTRVYS.TabIndex = 36;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(195, 626);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 22);
            this.button3.TabIndex = 66;
            this.button3.Text = "Set to device";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(48, 549);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(134, 13);
            this.label9.TabIndex = 37;
            this.label9.Text = "NR (možno zadat OD-DO):";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(129, 573);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(53, 22);
            this.button2.TabIndex = 65;
            this.button2.Text = "Decode";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // cSMPplus
            // 
            this.cSMPplus.CheckOnClick = true;
            this.cSMPplus.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "RCS (HDO)"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "GO"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4, "MM"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(512, "UP (UDP Push)"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(256, "Hist"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(8, "VE"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(16, "FLC"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(32, "PQ S/PQ A"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(64, "SV (SAMP)"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(128, "ES"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1024, "SH (H9K)"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2048, "104 (IEC104)"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4096, "PMU"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(8192, "MQTT")});
            this.cSMPplus.Location = new System.Drawing.Point(301, 546);
            this.cSMPplus.MultiColumn = true;
            this.cSMPplus.Name = "cSMPplus";
            this.cSMPplus.Size = new System.Drawing.Size(456, 101);
            this.cSMPplus.TabIndex = 64;
            this.cSMPplus.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.cSMPplus_ItemCheck);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(195, 599);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 22);
            this.button1.TabIndex = 39;
            this.button1.Text = "Generate";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // xtraTabPage27
            // 
            this.xtraTabPage27.Controls.Add(this.labelControl137);
            this.xtraTabPage27.Controls.Add(this.simpleButton17);
            this.xtraTabPage27.Controls.Add(this.bCalibratorForm);
            this.xtraTabPage27.Controls.Add(this.tsimonir11);
            this.xtraTabPage27.Controls.Add(this.groupControl8);
            this.xtraTabPage27.Controls.Add(this.tsimonir41);
            this.xtraTabPage27.Controls.Add(this.groupControl9);
            this.xtraTabPage27.Controls.Add(this.tsimonii1);
            this.xtraTabPage27.Controls.Add(this.tsimonir31);
            this.xtraTabPage27.Controls.Add(this.bf4b);
            this.xtraTabPage27.Controls.Add(this.cSimonExpert);
            this.xtraTabPage27.Controls.Add(this.tsimonir21);
            this.xtraTabPage27.Controls.Add(this.labelControl131);
            this.xtraTabPage27.Controls.Add(this.tsimonicnt);
            this.xtraTabPage27.Controls.Add(this.labelControl136);
            this.xtraTabPage27.Controls.Add(this.labelControl130);
            this.xtraTabPage27.Controls.Add(this.bf4ui);
            this.xtraTabPage27.Controls.Add(this.tsimonir1);
            this.xtraTabPage27.Controls.Add(this.tsimonik);
            this.xtraTabPage27.Controls.Add(this.bf4u);
            this.xtraTabPage27.Controls.Add(this.labelControl135);
            this.xtraTabPage27.Controls.Add(this.bf4ultl);
            this.xtraTabPage27.Controls.Add(this.labelControl98);
            this.xtraTabPage27.Controls.Add(this.labelControl129);
            this.xtraTabPage27.Controls.Add(this.tsimonir4);
            this.xtraTabPage27.Controls.Add(this.tsimonii2);
            this.xtraTabPage27.Controls.Add(this.labelControl97);
            this.xtraTabPage27.Controls.Add(this.tf4u2);
            this.xtraTabPage27.Controls.Add(this.labelControl134);
            this.xtraTabPage27.Controls.Add(this.labelControl101);
            this.xtraTabPage27.Controls.Add(this.labelControl99);
            this.xtraTabPage27.Controls.Add(this.tf4i2);
            this.xtraTabPage27.Controls.Add(this.tsimonir3);
            this.xtraTabPage27.Controls.Add(this.cf4p);
            this.xtraTabPage27.Controls.Add(this.tf4u);
            this.xtraTabPage27.Controls.Add(this.tf4im2);
            this.xtraTabPage27.Controls.Add(this.labelControl133);
            this.xtraTabPage27.Controls.Add(this.tf4im);
            this.xtraTabPage27.Controls.Add(this.bf4i);
            this.xtraTabPage27.Controls.Add(this.labelControl102);
            this.xtraTabPage27.Controls.Add(this.tsimonir2);
            this.xtraTabPage27.Controls.Add(this.bf4ss);
            this.xtraTabPage27.Controls.Add(this.tf4i);
            this.xtraTabPage27.Controls.Add(this.cf4d);
            this.xtraTabPage27.Controls.Add(this.labelControl132);
            this.xtraTabPage27.Controls.Add(this.labelControl100);
            this.xtraTabPage27.Controls.Add(this.bf4fi);
            this.xtraTabPage27.Controls.Add(this.bF4Trans);
            this.xtraTabPage27.Name = "xtraTabPage27";
            this.xtraTabPage27.Size = new System.Drawing.Size(764, 676);
            this.xtraTabPage27.Text = "Meatest";
            // 
            // labelControl137
            // 
            this.labelControl137.Location = new System.Drawing.Point(143, 345);
            this.labelControl137.Name = "labelControl137";
            this.labelControl137.Size = new System.Drawing.Size(18, 13);
            this.labelControl137.TabIndex = 135;
            this.labelControl137.Text = "Im1";
            // 
            // simpleButton17
            // 
            this.simpleButton17.Location = new System.Drawing.Point(329, 280);
            this.simpleButton17.Name = "simpleButton17";
            this.simpleButton17.Size = new System.Drawing.Size(135, 23);
            this.simpleButton17.TabIndex = 34;
            this.simpleButton17.Text = "Calibrator EN 61557-12";
            this.simpleButton17.Click += new System.EventHandler(this.simpleButton17_Click);
            // 
            // tsimonir11
            // 
            this.tsimonir11.EditValue = "15";
            this.tsimonir11.Location = new System.Drawing.Point(129, 364);
            this.tsimonir11.Name = "tsimonir11";
            this.tsimonir11.Size = new System.Drawing.Size(44, 20);
            this.tsimonir11.TabIndex = 134;
            // 
            // tsimonir41
            // 
            this.tsimonir41.EditValue = "500";
            this.tsimonir41.Location = new System.Drawing.Point(129, 442);
            this.tsimonir41.Name = "tsimonir41";
            this.tsimonir41.Size = new System.Drawing.Size(44, 20);
            this.tsimonir41.TabIndex = 133;
            // 
            // tsimonii1
            // 
            this.tsimonii1.EditValue = "2.4";
            this.tsimonii1.Location = new System.Drawing.Point(53, 364);
            this.tsimonii1.Name = "tsimonii1";
            this.tsimonii1.Size = new System.Drawing.Size(44, 20);
            this.tsimonii1.TabIndex = 130;
            // 
            // tsimonir31
            // 
            this.tsimonir31.EditValue = "150";
            this.tsimonir31.Location = new System.Drawing.Point(129, 416);
            this.tsimonir31.Name = "tsimonir31";
            this.tsimonir31.Size = new System.Drawing.Size(44, 20);
            this.tsimonir31.TabIndex = 132;
            // 
            // bf4b
            // 
            this.bf4b.Location = new System.Drawing.Point(22, 251);
            this.bf4b.Name = "bf4b";
            this.bf4b.Size = new System.Drawing.Size(75, 23);
            this.bf4b.TabIndex = 81;
            this.bf4b.Text = "Base Values";
            // 
            // cSimonExpert
            // 
            this.cSimonExpert.Location = new System.Drawing.Point(53, 342);
            this.cSimonExpert.Name = "cSimonExpert";
            this.cSimonExpert.Properties.Caption = "Exper.";
            this.cSimonExpert.Size = new System.Drawing.Size(75, 19);
            this.cSimonExpert.TabIndex = 129;
            // 
            // tsimonir21
            // 
            this.tsimonir21.EditValue = "50";
            this.tsimonir21.Location = new System.Drawing.Point(129, 390);
            this.tsimonir21.Name = "tsimonir21";
            this.tsimonir21.Size = new System.Drawing.Size(44, 20);
            this.tsimonir21.TabIndex = 131;
            // 
            // labelControl131
            // 
            this.labelControl131.Location = new System.Drawing.Point(25, 445);
            this.labelControl131.Name = "labelControl131";
            this.labelControl131.Size = new System.Drawing.Size(23, 13);
            this.labelControl131.TabIndex = 119;
            this.labelControl131.Text = "Icnt:";
            // 
            // tsimonicnt
            // 
            this.tsimonicnt.EditValue = "3";
            this.tsimonicnt.Location = new System.Drawing.Point(53, 442);
            this.tsimonicnt.Name = "tsimonicnt";
            this.tsimonicnt.Size = new System.Drawing.Size(44, 20);
            this.tsimonicnt.TabIndex = 118;
            // 
            // labelControl136
            // 
            this.labelControl136.Location = new System.Drawing.Point(193, 345);
            this.labelControl136.Name = "labelControl136";
            this.labelControl136.Size = new System.Drawing.Size(18, 13);
            this.labelControl136.TabIndex = 128;
            this.labelControl136.Text = "Im2";
            // 
            // labelControl130
            // 
            this.labelControl130.Location = new System.Drawing.Point(37, 419);
            this.labelControl130.Name = "labelControl130";
            this.labelControl130.Size = new System.Drawing.Size(10, 13);
            this.labelControl130.TabIndex = 117;
            this.labelControl130.Text = "K:";
            // 
            // bf4ui
            // 
            this.bf4ui.Location = new System.Drawing.Point(22, 280);
            this.bf4ui.Name = "bf4ui";
            this.bf4ui.Size = new System.Drawing.Size(75, 23);
            this.bf4ui.TabIndex = 82;
            this.bf4ui.Text = "U,I,Fi";
            this.bf4ui.Click += new System.EventHandler(this.bf4ui_Click);
            // 
            // tsimonir1
            // 
            this.tsimonir1.EditValue = "1.5";
            this.tsimonir1.Location = new System.Drawing.Point(179, 364);
            this.tsimonir1.Name = "tsimonir1";
            this.tsimonir1.Size = new System.Drawing.Size(44, 20);
            this.tsimonir1.TabIndex = 127;
            // 
            // tsimonik
            // 
            this.tsimonik.EditValue = "50";
            this.tsimonik.Location = new System.Drawing.Point(53, 416);
            this.tsimonik.Name = "tsimonik";
            this.tsimonik.Size = new System.Drawing.Size(44, 20);
            this.tsimonik.TabIndex = 116;
            // 
            // bf4u
            // 
            this.bf4u.Location = new System.Drawing.Point(248, 251);
            this.bf4u.Name = "bf4u";
            this.bf4u.Size = new System.Drawing.Size(75, 23);
            this.bf4u.TabIndex = 91;
            this.bf4u.Text = "U";
            this.bf4u.Click += new System.EventHandler(this.bf4u_Click);
            // 
            // labelControl135
            // 
            this.labelControl135.Location = new System.Drawing.Point(107, 367);
            this.labelControl135.Name = "labelControl135";
            this.labelControl135.Size = new System.Drawing.Size(17, 13);
            this.labelControl135.TabIndex = 126;
            this.labelControl135.Text = "R1:";
            // 
            // bf4ultl
            // 
            this.bf4ultl.Location = new System.Drawing.Point(22, 309);
            this.bf4ultl.Name = "bf4ultl";
            this.bf4ultl.Size = new System.Drawing.Size(75, 23);
            this.bf4ultl.TabIndex = 102;
            this.bf4ultl.Text = "U - LtoL";
            this.bf4ultl.Click += new System.EventHandler(this.bf4ultl_Click);
            // 
            // labelControl98
            // 
            this.labelControl98.Location = new System.Drawing.Point(198, 284);
            this.labelControl98.Name = "labelControl98";
            this.labelControl98.Size = new System.Drawing.Size(16, 13);
            this.labelControl98.TabIndex = 89;
            this.labelControl98.Text = "Set";
            // 
            // labelControl129
            // 
            this.labelControl129.Location = new System.Drawing.Point(14, 367);
            this.labelControl129.Name = "labelControl129";
            this.labelControl129.Size = new System.Drawing.Size(33, 13);
            this.labelControl129.TabIndex = 115;
            this.labelControl129.Text = "S Imin:";
            // 
            // tsimonir4
            // 
            this.tsimonir4.EditValue = "50";
            this.tsimonir4.Location = new System.Drawing.Point(179, 442);
            this.tsimonir4.Name = "tsimonir4";
            this.tsimonir4.Size = new System.Drawing.Size(44, 20);
            this.tsimonir4.TabIndex = 125;
            // 
            // tsimonii2
            // 
            this.tsimonii2.EditValue = "0.24";
            this.tsimonii2.Location = new System.Drawing.Point(53, 390);
            this.tsimonii2.Name = "tsimonii2";
            this.tsimonii2.Size = new System.Drawing.Size(44, 20);
            this.tsimonii2.TabIndex = 114;
            // 
            // labelControl97
            // 
            this.labelControl97.Location = new System.Drawing.Point(198, 312);
            this.labelControl97.Name = "labelControl97";
            this.labelControl97.Size = new System.Drawing.Size(25, 13);
            this.labelControl97.TabIndex = 90;
            this.labelControl97.Text = "Read";
            // 
            // tf4u2
            // 
            this.tf4u2.EditValue = "230";
            this.tf4u2.Location = new System.Drawing.Point(159, 254);
            this.tf4u2.Name = "tf4u2";
            this.tf4u2.Size = new System.Drawing.Size(31, 20);
            this.tf4u2.TabIndex = 1;
            // 
            // labelControl134
            // 
            this.labelControl134.Location = new System.Drawing.Point(107, 445);
            this.labelControl134.Name = "labelControl134";
            this.labelControl134.Size = new System.Drawing.Size(17, 13);
            this.labelControl134.TabIndex = 124;
            this.labelControl134.Text = "R4:";
            // 
            // labelControl101
            // 
            this.labelControl101.Location = new System.Drawing.Point(109, 284);
            this.labelControl101.Name = "labelControl101";
            this.labelControl101.Size = new System.Drawing.Size(4, 13);
            this.labelControl101.TabIndex = 2;
            this.labelControl101.Text = "I";
            // 
            // labelControl99
            // 
            this.labelControl99.Location = new System.Drawing.Point(109, 312);
            this.labelControl99.Name = "labelControl99";
            this.labelControl99.Size = new System.Drawing.Size(4, 13);
            this.labelControl99.TabIndex = 88;
            this.labelControl99.Text = "I";
            // 
            // tf4i2
            // 
            this.tf4i2.EditValue = "5";
            this.tf4i2.Location = new System.Drawing.Point(159, 281);
            this.tf4i2.Name = "tf4i2";
            this.tf4i2.Size = new System.Drawing.Size(31, 20);
            this.tf4i2.TabIndex = 3;
            // 
            // tsimonir3
            // 
            this.tsimonir3.EditValue = "15";
            this.tsimonir3.Location = new System.Drawing.Point(179, 416);
            this.tsimonir3.Name = "tsimonir3";
            this.tsimonir3.Size = new System.Drawing.Size(44, 20);
            this.tsimonir3.TabIndex = 123;
            // 
            // cf4p
            // 
            this.cf4p.EditValue = "4";
            this.cf4p.Location = new System.Drawing.Point(198, 254);
            this.cf4p.Name = "cf4p";
            this.cf4p.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cf4p.Properties.Items.AddRange(new object[] {
            "4",
            "3"});
            this.cf4p.Size = new System.Drawing.Size(44, 20);
            this.cf4p.TabIndex = 6;
            // 
            // tf4u
            // 
            this.tf4u.EditValue = "230";
            this.tf4u.Location = new System.Drawing.Point(122, 254);
            this.tf4u.Name = "tf4u";
            this.tf4u.Size = new System.Drawing.Size(31, 20);
            this.tf4u.TabIndex = 0;
            // 
            // tf4im2
            // 
            this.tf4im2.EditValue = "5";
            this.tf4im2.Location = new System.Drawing.Point(159, 309);
            this.tf4im2.Name = "tf4im2";
            this.tf4im2.Size = new System.Drawing.Size(31, 20);
            this.tf4im2.TabIndex = 5;
            // 
            // labelControl133
            // 
            this.labelControl133.Location = new System.Drawing.Point(107, 419);
            this.labelControl133.Name = "labelControl133";
            this.labelControl133.Size = new System.Drawing.Size(17, 13);
            this.labelControl133.TabIndex = 122;
            this.labelControl133.Text = "R3:";
            // 
            // tf4im
            // 
            this.tf4im.EditValue = "5";
            this.tf4im.Location = new System.Drawing.Point(122, 309);
            this.tf4im.Name = "tf4im";
            this.tf4im.Size = new System.Drawing.Size(31, 20);
            this.tf4im.TabIndex = 4;
            // 
            // bf4i
            // 
            this.bf4i.Location = new System.Drawing.Point(248, 280);
            this.bf4i.Name = "bf4i";
            this.bf4i.Size = new System.Drawing.Size(75, 23);
            this.bf4i.TabIndex = 92;
            this.bf4i.Text = "I";
            this.bf4i.Click += new System.EventHandler(this.bf4i_Click);
            // 
            // labelControl102
            // 
            this.labelControl102.Location = new System.Drawing.Point(251, 396);
        }
    }
}
