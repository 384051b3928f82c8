/*
 * Sets positions, default values, preset choice lists and click handlers for the form's controls,
 * and builds the grid's ten columns, none of which can be grouped, sorted, moved or hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

using Resources;

namespace ENVIS.Daq
{
   public partial class TesterCalibrationForm : XtraForm
   {
  
 #region Windows

      /// <summary>
      /// Only configures controls it does not create, so every referenced field must already hold
      /// an instance, or the first property access throws NullReferenceException.
      /// </summary>
      private void InitializeComponentPart7()
      {
         this.bPstop.Name = "bPstop";
         this.bPstop.Size = new System.Drawing.Size(68, 23);
         this.bPstop.TabIndex = 124;
         this.bPstop.Text = "Stop";
         this.bPstop.Click += new System.EventHandler(this.bPstop_Click);
         // 
         // bPdefaultconf
         // 
         this.bPdefaultconf.Location = new System.Drawing.Point(338, 116);
         this.bPdefaultconf.Name = "bPdefaultconf";
         this.bPdefaultconf.Size = new System.Drawing.Size(75, 23);
         this.bPdefaultconf.TabIndex = 123;
         this.bPdefaultconf.Text = "Default Conf.";
         this.bPdefaultconf.Click += new System.EventHandler(this.bPdefaultconf_Click);
         this.bPprotokol.Location = new System.Drawing.Point(257, 116);
         this.bPprotokol.Name = "bPprotokol";
         this.bPprotokol.Size = new System.Drawing.Size(75, 23);
         this.bPprotokol.TabIndex = 122;
         this.bPprotokol.Text = "Protokol";
         this.bPprotokol.Click += new System.EventHandler(this.bPprotokol_Click);
         // 
         // bPactdata
         // 
         this.bPactdata.Location = new System.Drawing.Point(176, 116);
         this.bPactdata.Name = "bPactdata";
         this.bPactdata.Size = new System.Drawing.Size(75, 23);
         this.bPactdata.TabIndex = 121;
         this.bPactdata.Text = "Act. Data";
         this.bPactdata.Click += new System.EventHandler(this.bPactdata_Click);
         // 
         // bPcalibOff
         // 
         this.bPcalibOff.Location = new System.Drawing.Point(95, 116);
         this.bPcalibOff.Name = "bPcalibOff";
         this.bPcalibOff.Size = new System.Drawing.Size(75, 23);
         this.bPcalibOff.TabIndex = 120;
         this.bPcalibOff.Text = "Calib. OFF";
         this.bPcalibOff.Click += new System.EventHandler(this.bPcalibOff_Click);
         // 
         // bPcalibration
         // 
         this.bPcalibration.Location = new System.Drawing.Point(14, 116);
         this.bPcalibration.Name = "bPcalibration";
         this.bPcalibration.Size = new System.Drawing.Size(75, 23);
         this.bPcalibration.TabIndex = 119;
         this.bPcalibration.Text = "Calibration";
         this.bPcalibration.Click += new System.EventHandler(this.bPcalibration_Click);
         // 
         // labelControl115
         // 
         this.labelControl115.Location = new System.Drawing.Point(471, 15);
         this.labelControl115.Name = "labelControl115";
         this.labelControl115.Size = new System.Drawing.Size(17, 13);
         this.labelControl115.TabIndex = 118;
         this.labelControl115.Text = "E/C";
         // 
         // cPec
         // 
         this.cPec.EditValue = "ETH";
         this.cPec.Location = new System.Drawing.Point(461, 34);
         this.cPec.Name = "cPec";
         this.cPec.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cPec.Properties.Items.AddRange(new object[] {
         "ETH",
         "COM",
         "485"});
         this.cPec.Size = new System.Drawing.Size(46, 20);
         this.cPec.TabIndex = 117;
         this.cPec.SelectedIndexChanged += new System.EventHandler(this.cPec_SelectedIndexChanged);
         // 
         // labelControl114
         // 
         this.labelControl114.Location = new System.Drawing.Point(384, 15);
         this.labelControl114.Name = "labelControl114";
         this.labelControl114.Size = new System.Drawing.Size(23, 13);
         this.labelControl114.TabIndex = 116;
         this.labelControl114.Text = "COM";
         // 
         // tPcom
         // 
         this.tPcom.EditValue = "21";
         this.tPcom.Enabled = false;
         this.tPcom.Location = new System.Drawing.Point(343, 34);
         this.tPcom.Name = "tPcom";
         this.tPcom.Size = new System.Drawing.Size(112, 20);
         this.tPcom.TabIndex = 115;
         // 
         // cAdow
         // 
         this.cAdow.EditValue = "All";
         this.cAdow.Location = new System.Drawing.Point(500, 89);
         this.cAdow.Name = "cAdow";
         this.cAdow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cAdow.Properties.Items.AddRange(new object[] {
         "All",
         "Last Day",
         "Clear"});
         this.cAdow.Size = new System.Drawing.Size(68, 20);
         this.cAdow.TabIndex = 114;
         // 
         // bParchive
         // 
         this.bParchive.Location = new System.Drawing.Point(419, 87);
         this.bParchive.Name = "bParchive";
         this.bParchive.Size = new System.Drawing.Size(75, 23);
         this.bParchive.TabIndex = 113;
         this.bParchive.Text = "Archive dow";
         this.bParchive.Click += new System.EventHandler(this.bParchive_Click);
         // 
         // bPtimecal
         // 
         this.bPtimecal.Location = new System.Drawing.Point(338, 87);
         this.bPtimecal.Name = "bPtimecal";
         this.bPtimecal.Size = new System.Drawing.Size(75, 23);
         this.bPtimecal.TabIndex = 112;
         this.bPtimecal.Text = "Time cal";
         this.bPtimecal.Click += new System.EventHandler(this.bPtimecal_Click);
         // 
         // bPtimeset
         // 
         this.bPtimeset.Location = new System.Drawing.Point(257, 87);
         this.bPtimeset.Name = "bPtimeset";
         this.bPtimeset.Size = new System.Drawing.Size(75, 23);
         this.bPtimeset.TabIndex = 111;
         this.bPtimeset.Text = "Time set";
         this.bPtimeset.Click += new System.EventHandler(this.bPtimeset_Click);
         // 
         // bPtimecadjust
         // 
         this.bPtimecadjust.Location = new System.Drawing.Point(176, 87);
         this.bPtimecadjust.Name = "bPtimecadjust";
         this.bPtimecadjust.Size = new System.Drawing.Size(75, 23);
         this.bPtimecadjust.TabIndex = 110;
         this.bPtimecadjust.Text = "Time adjust";
         this.bPtimecadjust.Click += new System.EventHandler(this.bPtimecadjust_Click);
         // 
         // bPtimecheck
         // 
         this.bPtimecheck.Location = new System.Drawing.Point(95, 87);
         this.bPtimecheck.Name = "bPtimecheck";
         this.bPtimecheck.Size = new System.Drawing.Size(75, 23);
         this.bPtimecheck.TabIndex = 109;
         this.bPtimecheck.Text = "Time check";
         this.bPtimecheck.Click += new System.EventHandler(this.bPtimecheck_Click);
         // 
         // bPstat
         // 
         this.bPstat.Location = new System.Drawing.Point(14, 87);
         this.bPstat.Name = "bPstat";
         this.bPstat.Size = new System.Drawing.Size(75, 23);
         this.bPstat.TabIndex = 108;
         this.bPstat.Text = "Status";
         this.bPstat.Click += new System.EventHandler(this.bPstat_Click);
         // lbPres
         this.lbPres.FormattingEnabled = true;
         this.lbPres.Location = new System.Drawing.Point(298, 145);
         this.lbPres.Name = "lbPres";
         this.lbPres.Size = new System.Drawing.Size(270, 394);
         this.lbPres.TabIndex = 107;
         // 
         // mPres
         // 
         this.mPres.EditValue = "";
         this.mPres.Location = new System.Drawing.Point(14, 145);
         this.mPres.Name = "mPres";
         this.mPres.Size = new System.Drawing.Size(278, 392);
         this.mPres.TabIndex = 106;
         // 
         // bePufw
         // 
         this.bePufw.EditValue = "";
         this.bePufw.Location = new System.Drawing.Point(14, 61);
         this.bePufw.Name = "bePufw";
         this.bePufw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton()});
         this.bePufw.Properties.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.tPupgrade_Properties_ButtonPressed);
         this.bePufw.Size = new System.Drawing.Size(441, 20);
         this.bePufw.TabIndex = 105;
         // 
         // bPufw
         // 
         this.bPufw.Location = new System.Drawing.Point(461, 58);
         this.bPufw.Name = "bPufw";
         this.bPufw.Size = new System.Drawing.Size(107, 23);
         this.bPufw.TabIndex = 104;
         this.bPufw.Text = "Upgrade FW";
         this.bPufw.Click += new System.EventHandler(this.bPufw_Click);
         // 
         // bPsip
         // 
         this.bPsip.Location = new System.Drawing.Point(513, 31);
         this.bPsip.Name = "bPsip";
         this.bPsip.Size = new System.Drawing.Size(55, 23);
         this.bPsip.TabIndex = 103;
         this.bPsip.Text = "Set";
         this.bPsip.Click += new System.EventHandler(this.bPsip_Click);
         // 
         // lPmask
         // 
         this.lPmask.Location = new System.Drawing.Point(232, 14);
         this.lPmask.Name = "lPmask";
         this.lPmask.Size = new System.Drawing.Size(41, 13);
         this.lPmask.TabIndex = 102;
         this.lPmask.Text = "Netmask";
         // 
         // lPip
         // 
         this.lPip.Location = new System.Drawing.Point(133, 14);
         this.lPip.Name = "lPip";
         this.lPip.Size = new System.Drawing.Size(10, 13);
         this.lPip.TabIndex = 102;
         this.lPip.Text = "IP";
         // 
         // tPmask
         // 
         this.tPmask.EditValue = "255.255.0.0";
         this.tPmask.Location = new System.Drawing.Point(232, 34);
         this.tPmask.Name = "tPmask";
         this.tPmask.Size = new System.Drawing.Size(93, 20);
         this.tPmask.TabIndex = 101;
         // 
         // tPip
         // 
         this.tPip.EditValue = "10.1.100.1";
         this.tPip.Location = new System.Drawing.Point(133, 33);
         this.tPip.Name = "tPip";
         this.tPip.Size = new System.Drawing.Size(93, 20);
         this.tPip.TabIndex = 101;
         // 
         // labelControl111
         // 
         this.labelControl111.Location = new System.Drawing.Point(71, 14);
         this.labelControl111.Name = "labelControl111";
         this.labelControl111.Size = new System.Drawing.Size(12, 13);
         this.labelControl111.TabIndex = 100;
         this.labelControl111.Text = "PT";
         // 
         // cPpt
         // 
         this.cPpt.EditValue = "SM";
         this.cPpt.Location = new System.Drawing.Point(71, 33);
         this.cPpt.Name = "cPpt";
         this.cPpt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cPpt.Properties.Items.AddRange(new object[] {
         "SM",
         "SMC",
         "KLASA",
         "Novar"});
         this.cPpt.Size = new System.Drawing.Size(56, 20);
         this.cPpt.TabIndex = 99;
         // 
         // labelControl110
         // 
         this.labelControl110.Location = new System.Drawing.Point(14, 15);
         this.labelControl110.Name = "labelControl110";
         this.labelControl110.Size = new System.Drawing.Size(13, 13);
         this.labelControl110.TabIndex = 2;
         this.labelControl110.Text = "SN";
         // 
         // tPsn
         // 
         this.tPsn.EditValue = "522";
         this.tPsn.Location = new System.Drawing.Point(14, 34);
         this.tPsn.Name = "tPsn";
         this.tPsn.Size = new System.Drawing.Size(51, 20);
         this.tPsn.TabIndex = 1;
         // 
         // tPspeed
         // 
         this.tPspeed.EditValue = "SM";
         this.tPspeed.Location = new System.Drawing.Point(133, 33);
         this.tPspeed.Name = "tPspeed";
         this.tPspeed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.tPspeed.Properties.Items.AddRange(new object[] {
         "9600",
         "115200",
         "230400",
         "460800"});
         this.tPspeed.Size = new System.Drawing.Size(93, 20);
         this.tPspeed.TabIndex = 126;
         //
         // xtraTabPage11
         //
         this.xtraTabPage11.Controls.Add(this.simpleButton23);
         this.xtraTabPage11.Controls.Add(this.bF4Svorkovnice2);
         this.xtraTabPage11.Controls.Add(this.bF4Svorkovnice);
         this.xtraTabPage11.Controls.Add(this.simpleButton22);
         this.xtraTabPage11.Controls.Add(this.tF4Kfirma);
         this.xtraTabPage11.Controls.Add(this.cStitekTyp);
         this.xtraTabPage11.Controls.Add(this.labelControl121);
         this.xtraTabPage11.Controls.Add(this.labelControl155);
         this.xtraTabPage11.Controls.Add(this.bF4Stitky);
         this.xtraTabPage11.Controls.Add(this.bStitekStitek);
         this.xtraTabPage11.Controls.Add(this.tStitekSNod);
         this.xtraTabPage11.Controls.Add(this.groupControl14);
         this.xtraTabPage11.Controls.Add(this.labelControl157);
         this.xtraTabPage11.Controls.Add(this.tStitekSNdo);
         this.xtraTabPage11.Controls.Add(this.labelControl156);
         this.xtraTabPage11.Name = "xtraTabPage11";
         this.xtraTabPage11.Size = new System.Drawing.Size(764, 676);
         this.xtraTabPage11.Text = "Krabicka";
         // 
         // simpleButton23
         // 
         this.simpleButton23.Appearance.ForeColor = System.Drawing.Color.Black;
         this.simpleButton23.Appearance.Options.UseForeColor = true;
         this.simpleButton23.Location = new System.Drawing.Point(673, 536);
         this.simpleButton23.Name = "simpleButton23";
         this.simpleButton23.Size = new System.Drawing.Size(69, 25);
         this.simpleButton23.TabIndex = 160;
         this.simpleButton23.Text = "Test2";
         this.simpleButton23.Click += new System.EventHandler(this.simpleButton23_Click);
         //
         // bF4Svorkovnice2
         //
         this.bF4Svorkovnice2.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Svorkovnice2.Appearance.Options.UseForeColor = true;
         this.bF4Svorkovnice2.Location = new System.Drawing.Point(195, 532);
         this.bF4Svorkovnice2.Name = "bF4Svorkovnice2";
         this.bF4Svorkovnice2.Size = new System.Drawing.Size(110, 23);
         this.bF4Svorkovnice2.TabIndex = 132;
         this.bF4Svorkovnice2.Text = "Svorkovnice 2";
         this.bF4Svorkovnice2.Click += new System.EventHandler(this.bF4Svorkovnice2_Click);
         //
         // bF4Svorkovnice
         //
         this.bF4Svorkovnice.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Svorkovnice.Appearance.Options.UseForeColor = true;
         this.bF4Svorkovnice.Location = new System.Drawing.Point(195, 503);
         this.bF4Svorkovnice.Name = "bF4Svorkovnice";
         this.bF4Svorkovnice.Size = new System.Drawing.Size(110, 23);
         this.bF4Svorkovnice.TabIndex = 131;
         this.bF4Svorkovnice.Text = "Create Svorkovnice";
         this.bF4Svorkovnice.Click += new System.EventHandler(this.bF4Svorkovnice_Click);
         //
         // simpleButton22
         //
         this.simpleButton22.Appearance.ForeColor = System.Drawing.Color.Black;
         this.simpleButton22.Appearance.Options.UseForeColor = true;
         this.simpleButton22.Location = new System.Drawing.Point(673, 508);
         this.simpleButton22.Name = "simpleButton22";
         this.simpleButton22.Size = new System.Drawing.Size(69, 25);
         this.simpleButton22.TabIndex = 159;
         this.simpleButton22.Text = "Test1";
         this.simpleButton22.Click += new System.EventHandler(this.simpleButton22_Click);
         // 
         // tF4Kfirma
         // 
         this.tF4Kfirma.EditValue = "ООО Альфа|100000 Город|Улица, 1|Тел.: 8 0000 000001|info@alpha-trade.example, www.alpha-trade.example";
         this.tF4Kfirma.Location = new System.Drawing.Point(311, 533);
         this.tF4Kfirma.Name = "tF4Kfirma";
         this.tF4Kfirma.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.tF4Kfirma.Properties.Items.AddRange(new object[] {
         "Open File",
         "ООО Альфа|100000 Город|Улица, 1|Тел.: 8 0000 000001|info@alpha-trade.example, www.alpha-trade.example",
         "ООО Бета|100001 Город|ул.Примерная, 2|Тел.: +7 0000 000002",
         "Sample Power Srl|Via Esempio, 1|00000 CITTA (XX)|URL: http://sample-power.example|E-mail: sales@sample-power.example",
         "Sample Power Srl|Via Esempio, 1|00000 CITTA (XX)|URL: http://sample-power.example|E-mail: sales@sample-power.example",
         "Gamma s.r.o.|Ukázková 1, 100 00 Město|Tel.: 000 000 001, 000 000 002|Fax.: 000 000 003|www.gamma.example info@gamma.example",
         "Delta Power s.r.o.|Ukázková 2|Město, 100 00|000 000 004, 000 000 005|Email: info@delta.example, www.delta.example",
         "Epsilon BV|Voorbeeldstraat 1|0000 AA Stad|Tel +00(0)000 000000|info@epsilon.example",
         "Zeta Servis|Ukázková 3|Město 00000|Tel.: 000 000 006",
         "Eta s.r.o.|Ukázková 4|000 00 Město|Tel.: +000 000 000 007|Fax.: +000 000 000 008|www.eta.example"});
         this.tF4Kfirma.Size = new System.Drawing.Size(185, 20);
         this.tF4Kfirma.TabIndex = 130;
         // 
         // cStitekTyp
         // 
         this.cStitekTyp.EditValue = "";
         this.cStitekTyp.Location = new System.Drawing.Point(12, 409);
         this.cStitekTyp.Name = "cStitekTyp";
         this.cStitekTyp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cStitekTyp.Properties.DropDownRows = 23;
         this.cStitekTyp.Properties.Items.AddRange(new object[] {
         "PWR 1 A SP4",
         "PWR 1 N 60W 24V",
         "PWR 1 A 60W 24V",
         "PWR 3 N 60W 24V",
         "PWR 3 A 60W 24V",
         "CAT IV Power Compact"});
         this.cStitekTyp.Size = new System.Drawing.Size(212, 20);
         this.cStitekTyp.TabIndex = 132;
         // 
         // labelControl121
         // 
         this.labelControl121.Location = new System.Drawing.Point(388, 508);
         this.labelControl121.Name = "labelControl121";
         this.labelControl121.Size = new System.Drawing.Size(26, 13);
         this.labelControl121.TabIndex = 129;
         this.labelControl121.Text = "Firma";
         // 
         // labelControl155
         // 
         this.labelControl155.Location = new System.Drawing.Point(109, 390);
         this.labelControl155.Name = "labelControl155";
         this.labelControl155.Size = new System.Drawing.Size(18, 13);
         this.labelControl155.TabIndex = 131;
         this.labelControl155.Text = "Typ";
         // 
         // bF4Stitky
         // 
         this.bF4Stitky.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Stitky.Appearance.Options.UseForeColor = true;
         this.bF4Stitky.Location = new System.Drawing.Point(24, 503);
         this.bF4Stitky.Name = "bF4Stitky";
         this.bF4Stitky.Size = new System.Drawing.Size(165, 51);
         this.bF4Stitky.TabIndex = 128;
         this.bF4Stitky.Text = "Create Excel";
         this.bF4Stitky.Click += new System.EventHandler(this.bF4Stitky_Click);
         // 
         // bStitekStitek
         // 
         this.bStitekStitek.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bStitekStitek.Appearance.Options.UseForeColor = true;
         this.bStitekStitek.Location = new System.Drawing.Point(344, 406);
         this.bStitekStitek.Name = "bStitekStitek";
         this.bStitekStitek.Size = new System.Drawing.Size(69, 25);
         this.bStitekStitek.TabIndex = 157;
         this.bStitekStitek.Text = "Stitek";
         this.bStitekStitek.Click += new System.EventHandler(this.bStitekStitek_Click);
         // 
         // tStitekSNod
         // 
         this.tStitekSNod.EditValue = "10208";
         this.tStitekSNod.Location = new System.Drawing.Point(230, 409);
         this.tStitekSNod.Name = "tStitekSNod";
         this.tStitekSNod.Size = new System.Drawing.Size(49, 20);
         this.tStitekSNod.TabIndex = 133;
         // 
         // groupControl14
         // 
         this.groupControl14.Controls.Add(this.bF4QRCode);
         this.groupControl14.Controls.Add(this.bF4Smazat);
         this.groupControl14.Controls.Add(this.gCKrabicka);
         this.groupControl14.Controls.Add(this.cF4KPDF);
         this.groupControl14.Controls.Add(this.bF4Zarucak);
         this.groupControl14.Controls.Add(this.bF4Krabicka);
         this.groupControl14.Location = new System.Drawing.Point(12, 15);
         this.groupControl14.Name = "groupControl14";
         this.groupControl14.Size = new System.Drawing.Size(735, 369);
         this.groupControl14.TabIndex = 115;
         this.groupControl14.Text = "Krabicka";
         //
         // bF4QRCode
         //
         this.bF4QRCode.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.bF4QRCode.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4QRCode.Appearance.Options.UseForeColor = true;
         this.bF4QRCode.Location = new System.Drawing.Point(332, 333);
         this.bF4QRCode.Name = "bF4QRCode";
         this.bF4QRCode.Size = new System.Drawing.Size(69, 25);
         this.bF4QRCode.TabIndex = 157;
         this.bF4QRCode.Text = "QR code";
         this.bF4QRCode.Click += new System.EventHandler(this.bF4QRCode_Click);
         this.bF4Smazat.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.bF4Smazat.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Smazat.Appearance.Options.UseForeColor = true;
         this.bF4Smazat.Location = new System.Drawing.Point(257, 333);
         this.bF4Smazat.Name = "bF4Smazat";
         this.bF4Smazat.Size = new System.Drawing.Size(69, 25);
         this.bF4Smazat.TabIndex = 156;
         this.bF4Smazat.Text = "Smazat";
         this.bF4Smazat.Click += new System.EventHandler(this.bF4Smazat_Click);
         this.gCKrabicka.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.gCKrabicka.Location = new System.Drawing.Point(12, 25);
         this.gCKrabicka.MainView = this.gridView1;
         this.gCKrabicka.Name = "gCKrabicka";
         this.gCKrabicka.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
         this.repositoryItemComboBox1,
         this.repositoryItemComboBox2,
         this.repositoryItemComboBox3});
         this.gCKrabicka.Size = new System.Drawing.Size(718, 299);
         this.gCKrabicka.TabIndex = 155;
         this.gCKrabicka.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
         this.gridView1});
         this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
         this.gridColumn1,
         this.gridColumn2,
         this.gridColumn3,
         this.gridColumn4,
         this.gridColumn5,
         this.gridColumn6,
         this.gridColumn7,
         this.gridColumn8,
         this.gridColumn9,
         this.gridColumn10});
         this.gridView1.GridControl = this.gCKrabicka;
         this.gridView1.Name = "gridView1";
         this.gridView1.OptionsView.EnableAppearanceOddRow = true;
         this.gridView1.OptionsView.ShowDetailButtons = false;
         this.gridView1.OptionsView.ShowGroupPanel = false;
         this.gridColumn1.Caption = "Start pos";
         this.gridColumn1.FieldName = "StartPos";
         this.gridColumn1.Name = "gridColumn1";
         this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn1.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn1.OptionsColumn.AllowMove = false;
         this.gridColumn1.OptionsColumn.AllowShowHide = false;
         this.gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn1.Visible = true;
         this.gridColumn1.VisibleIndex = 0;
         this.gridColumn2.Caption = "Type";
         this.gridColumn2.FieldName = "Type";
         this.gridColumn2.Name = "gridColumn2";
         this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn2.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn2.OptionsColumn.AllowMove = false;
         this.gridColumn2.OptionsColumn.AllowShowHide = false;
         this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn2.Visible = true;
         this.gridColumn2.VisibleIndex = 1;
         this.gridColumn3.Caption = "Language";
         this.gridColumn3.ColumnEdit = this.repositoryItemComboBox1;
         this.gridColumn3.FieldName = "Language";
         this.gridColumn3.Name = "gridColumn3";
         this.gridColumn3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn3.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn3.OptionsColumn.AllowMove = false;
         this.gridColumn3.OptionsColumn.AllowShowHide = false;
         this.gridColumn3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn3.Visible = true;
         this.gridColumn3.VisibleIndex = 2;
         this.repositoryItemComboBox1.AutoHeight = false;
         this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.repositoryItemComboBox1.Items.AddRange(new object[] {
         "English",
         "Russian",
         "CZ",
         "Universal"});
         this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
         this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
         this.gridColumn4.Caption = "FW";
         this.gridColumn4.FieldName = "FW";
         this.gridColumn4.Name = "gridColumn4";
         this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn4.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn4.OptionsColumn.AllowMove = false;
         this.gridColumn4.OptionsColumn.AllowShowHide = false;
         this.gridColumn4.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn4.Visible = true;
         this.gridColumn4.VisibleIndex = 3;
         this.gridColumn5.Caption = "Rozmer";
         this.gridColumn5.ColumnEdit = this.repositoryItemComboBox2;
         this.gridColumn5.FieldName = "Rozmer";
         this.gridColumn5.Name = "gridColumn5";
         this.gridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn5.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn5.OptionsColumn.AllowMove = false;
         this.gridColumn5.OptionsColumn.AllowShowHide = false;
         this.gridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn5.Visible = true;
         this.gridColumn5.VisibleIndex = 4;
         this.repositoryItemComboBox2.AutoHeight = false;
         this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.repositoryItemComboBox2.Items.AddRange(new object[] {
         "Mala",
         "Velka - QUADETOR",
         "Manual",
         "Velka - QR"});
         this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
         this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
         this.gridColumn6.Caption = "Cisla OD";
         this.gridColumn6.FieldName = "CislaOD";
         this.gridColumn6.Name = "gridColumn6";
         this.gridColumn6.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn6.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn6.OptionsColumn.AllowMove = false;
         this.gridColumn6.OptionsColumn.AllowShowHide = false;
         this.gridColumn6.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn6.Visible = true;
         this.gridColumn6.VisibleIndex = 5;
         this.gridColumn7.Caption = "Cisla DO";
         this.gridColumn7.FieldName = "CislaDO";
         this.gridColumn7.Name = "gridColumn7";
         this.gridColumn7.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn7.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn7.OptionsColumn.AllowMove = false;
         this.gridColumn7.OptionsColumn.AllowShowHide = false;
         this.gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn7.Visible = true;
         this.gridColumn7.VisibleIndex = 6;
         this.gridColumn8.Caption = "Datum";
         this.gridColumn8.FieldName = "Datum";
         this.gridColumn8.Name = "gridColumn8";
         this.gridColumn8.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn8.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn8.OptionsColumn.AllowMove = false;
         this.gridColumn8.OptionsColumn.AllowShowHide = false;
         this.gridColumn8.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn8.Visible = true;
         this.gridColumn8.VisibleIndex = 7;
         this.gridColumn9.Caption = "Firma";
         this.gridColumn9.ColumnEdit = this.repositoryItemComboBox3;
         this.gridColumn9.FieldName = "Firma";
         this.gridColumn9.Name = "gridColumn9";
         this.gridColumn9.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn9.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn9.OptionsColumn.AllowMove = false;
         this.gridColumn9.OptionsColumn.AllowShowHide = false;
         this.gridColumn9.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn9.Visible = true;
         this.gridColumn9.VisibleIndex = 8;
         this.repositoryItemComboBox3.AutoHeight = false;
         this.repositoryItemComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.repositoryItemComboBox3.DropDownRows = 15;
         this.repositoryItemComboBox3.Items.AddRange(new object[] {
         "Nic",
         "PQ",
         "Evverel",
         "FENVOVEL",
         "ZEZ",
         "Gruppo",
         "Power Grid",
         "BRIRAREL",
         "STANGE"});
         this.repositoryItemComboBox3.Name = "repositoryItemComboBox3";
         this.repositoryItemComboBox3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
         this.gridColumn10.Caption = "PD";
         this.gridColumn10.FieldName = "PD";
         this.gridColumn10.Name = "gridColumn10";
         this.gridColumn10.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn10.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn10.OptionsColumn.AllowMove = false;
         this.gridColumn10.OptionsColumn.AllowShowHide = false;
         this.gridColumn10.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
         this.gridColumn10.Visible = true;
         this.gridColumn10.VisibleIndex = 9;
         this.cF4KPDF.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.cF4KPDF.Location = new System.Drawing.Point(162, 336);
         this.cF4KPDF.Name = "cF4KPDF";
         this.cF4KPDF.Properties.Caption = "Zvlast PDF";
         this.cF4KPDF.Size = new System.Drawing.Size(89, 19);
         this.cF4KPDF.TabIndex = 152;
         this.bF4Zarucak.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.bF4Zarucak.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Zarucak.Appearance.Options.UseForeColor = true;
         this.bF4Zarucak.Location = new System.Drawing.Point(87, 333);
         this.bF4Zarucak.Name = "bF4Zarucak";
         this.bF4Zarucak.Size = new System.Drawing.Size(69, 25);
         this.bF4Zarucak.TabIndex = 151;
         this.bF4Zarucak.Text = "Zarucak";
         this.bF4Zarucak.Click += new System.EventHandler(this.bF4Zarucak_Click);
         this.bF4Krabicka.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.bF4Krabicka.Appearance.ForeColor = System.Drawing.Color.Black;
         this.bF4Krabicka.Appearance.Options.UseForeColor = true;
         this.bF4Krabicka.Location = new System.Drawing.Point(12, 333);
         this.bF4Krabicka.Name = "bF4Krabicka";
         this.bF4Krabicka.Size = new System.Drawing.Size(69, 25);
         this.bF4Krabicka.TabIndex = 108;
         this.bF4Krabicka.Text = "Krabicka";
         this.bF4Krabicka.Click += new System.EventHandler(this.bF4Krabicka_Click_1);
         // 
         // labelControl157
         // 
         this.labelControl157.Location = new System.Drawing.Point(294, 391);
         this.labelControl157.Name = "labelControl157";
         this.labelControl157.Size = new System.Drawing.Size(28, 13);
         this.labelControl157.TabIndex = 136;
         this.labelControl157.Text = "SN do";
         // 
         // tStitekSNdo
         // 
         this.tStitekSNdo.EditValue = "10208";
         this.tStitekSNdo.Location = new System.Drawing.Point(285, 409);
         this.tStitekSNdo.Name = "tStitekSNdo";
         this.tStitekSNdo.Size = new System.Drawing.Size(49, 20);
         this.tStitekSNdo.TabIndex = 135;
         // 
         // labelControl156
         // 
         this.labelControl156.Location = new System.Drawing.Point(239, 391);
         this.labelControl156.Name = "labelControl156";
         this.labelControl156.Size = new System.Drawing.Size(28, 13);
         this.labelControl156.TabIndex = 134;
         this.labelControl156.Text = "SN od";
         //
         // xtraTabPage21
         //
         this.xtraTabPage21.Controls.Add(this.xtraTabControl5);
         this.xtraTabPage21.Name = "xtraTabPage21";
         this.xtraTabPage21.Size = new System.Drawing.Size(764, 676);
         this.xtraTabPage21.Text = "SMY/Z/Novar";
         this.xtraTabControl5.Location = new System.Drawing.Point(3, 3);
         this.xtraTabControl5.Name = "xtraTabControl5";
         this.xtraTabControl5.SelectedTabPage = this.xtraTabPage22;
         this.xtraTabControl5.Size = new System.Drawing.Size(594, 597);
         this.xtraTabControl5.TabIndex = 2;
         this.xtraTabControl5.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
         this.xtraTabPage22,
         this.xtraTabPage23,
         this.xtraTabPage4,
         this.xtraTabPage24,
         this.xtraTabPage1});
         // 
         // xtraTabPage22
         // 
         this.xtraTabPage22.Controls.Add(this.bSMYTimp);
         this.xtraTabPage22.Controls.Add(this.bSMZt);
         this.xtraTabPage22.Controls.Add(this.labelControl80);
         this.xtraTabPage22.Controls.Add(this.groupControl10);
         this.xtraTabPage22.Controls.Add(this.xtraTabControl1);
         this.xtraTabPage22.Controls.Add(this.bSMYreset);
         this.xtraTabPage22.Controls.Add(this.bSMZelmeter);
         this.xtraTabPage22.Controls.Add(this.bSMYRele);
         this.xtraTabPage22.Controls.Add(this.bSMYprotokol);
         this.xtraTabPage22.Controls.Add(this.bSMYStart);
         this.xtraTabPage22.Controls.Add(this.bSMYWrite);
         this.xtraTabPage22.Name = "xtraTabPage22";
         this.xtraTabPage22.Size = new System.Drawing.Size(586, 568);
         this.xtraTabPage22.Text = "SMY/Z";
         // 
         // bSMYTimp
         // 
         this.bSMYTimp.Location = new System.Drawing.Point(237, 98);
         this.bSMYTimp.Name = "bSMYTimp";
         this.bSMYTimp.Size = new System.Drawing.Size(92, 23);
         this.bSMYTimp.TabIndex = 67;
         this.bSMYTimp.Text = "Test Impuls";
         this.bSMYTimp.Click += new System.EventHandler(this.bSMYTimp_Click);
         // 
         // bSMZt
         // 
         this.bSMZt.Location = new System.Drawing.Point(237, 127);
         this.bSMZt.Name = "bSMZt";
         this.bSMZt.Size = new System.Drawing.Size(92, 23);
         this.bSMZt.TabIndex = 66;
         this.bSMZt.Text = "T";
         this.bSMZt.Click += new System.EventHandler(this.bSMZt_Click);
         // 
         // labelControl80
         // 
         this.labelControl80.Location = new System.Drawing.Point(7, 15);
         this.labelControl80.Name = "labelControl80";
         this.labelControl80.Size = new System.Drawing.Size(19, 13);
         this.labelControl80.TabIndex = 65;
         this.labelControl80.Text = "U,I:";
         // 
         // groupControl10
         // 
         this.groupControl10.Controls.Add(this.labelControl79);
         this.groupControl10.Controls.Add(this.labelControl77);
         this.groupControl10.Controls.Add(this.labelControl76);
         this.groupControl10.Controls.Add(this.labelControl74);
         this.groupControl10.Controls.Add(this.labelControl73);
         this.groupControl10.Controls.Add(this.labelControl71);
         this.groupControl10.Controls.Add(this.labelControl70);
         this.groupControl10.Controls.Add(this.bSMZaStart);
         this.groupControl10.Controls.Add(this.tSMYA1);
         this.groupControl10.Controls.Add(this.tSMYA2);
         this.groupControl10.Controls.Add(this.bSMZaWrite);
         this.groupControl10.Location = new System.Drawing.Point(130, 9);
         this.groupControl10.Name = "groupControl10";
         this.groupControl10.Size = new System.Drawing.Size(351, 83);
         this.groupControl10.TabIndex = 63;
         this.groupControl10.Text = "Analog";
         // 
         // labelControl79
         // 
         this.labelControl79.Location = new System.Drawing.Point(191, 63);
         this.labelControl79.Name = "labelControl79";
         this.labelControl79.Size = new System.Drawing.Size(68, 13);
         this.labelControl79.TabIndex = 70;
         this.labelControl79.Text = "3. Press Write";
         // 
         // labelControl77
         // 
         this.labelControl77.Location = new System.Drawing.Point(191, 45);
         this.labelControl77.Name = "labelControl77";
         this.labelControl77.Size = new System.Drawing.Size(141, 13);
         this.labelControl77.TabIndex = 69;
         this.labelControl77.Text = "2. Read values (ampermeter)";
         // 
         // labelControl76
         // 
         this.labelControl76.Location = new System.Drawing.Point(191, 26);
         this.labelControl76.Name = "labelControl76";
         this.labelControl76.Size = new System.Drawing.Size(66, 13);
         this.labelControl76.TabIndex = 68;
         this.labelControl76.Text = "1. Press Start";
         // 
         // labelControl74
         // 
         this.labelControl74.Location = new System.Drawing.Point(107, 58);
         this.labelControl74.Name = "labelControl74";
         this.labelControl74.Size = new System.Drawing.Size(15, 13);
         this.labelControl74.TabIndex = 67;
         this.labelControl74.Text = "mA";
         // 
         // labelControl73
         // 
         this.labelControl73.Location = new System.Drawing.Point(107, 31);
         this.labelControl73.Name = "labelControl73";
         this.labelControl73.Size = new System.Drawing.Size(15, 13);
         this.labelControl73.TabIndex = 66;
         this.labelControl73.Text = "mA";
         // 
         // labelControl71
         // 
         this.labelControl71.Location = new System.Drawing.Point(8, 58);
         this.labelControl71.Name = "labelControl71";
         this.labelControl71.Size = new System.Drawing.Size(17, 13);
         this.labelControl71.TabIndex = 65;
         this.labelControl71.Text = "A2:";
         // 
         // labelControl70
         // 
         this.labelControl70.Location = new System.Drawing.Point(8, 31);
         this.labelControl70.Name = "labelControl70";
         this.labelControl70.Size = new System.Drawing.Size(17, 13);
         this.labelControl70.TabIndex = 64;
         this.labelControl70.Text = "A1:";
         // 
         // bSMZaStart
         // 
         this.bSMZaStart.Location = new System.Drawing.Point(125, 25);
         this.bSMZaStart.Name = "bSMZaStart";
         this.bSMZaStart.Size = new System.Drawing.Size(60, 23);
         this.bSMZaStart.TabIndex = 63;
         this.bSMZaStart.Text = "Start";
         this.bSMZaStart.Click += new System.EventHandler(this.bSMZaStart_Click);
         // 
         // tSMYA1
         // 
         this.tSMYA1.EditValue = "0.00";
         this.tSMYA1.Location = new System.Drawing.Point(30, 28);
         this.tSMYA1.Name = "tSMYA1";
         this.tSMYA1.Size = new System.Drawing.Size(71, 20);
         this.tSMYA1.TabIndex = 61;
         // 
         // tSMYA2
         // 
         this.tSMYA2.EditValue = "0.00";
         this.tSMYA2.Location = new System.Drawing.Point(30, 54);
         this.tSMYA2.Name = "tSMYA2";
         this.tSMYA2.Size = new System.Drawing.Size(71, 20);
         this.tSMYA2.TabIndex = 62;
         // 
         // bSMZaWrite
         // 
         this.bSMZaWrite.Location = new System.Drawing.Point(125, 53);
         this.bSMZaWrite.Name = "bSMZaWrite";
         this.bSMZaWrite.Size = new System.Drawing.Size(60, 23);
         this.bSMZaWrite.TabIndex = 60;
         this.bSMZaWrite.Text = "Write";
         this.bSMZaWrite.Click += new System.EventHandler(this.bSMZanalog_Click);
         // 
         // xtraTabControl1
         // 
         this.xtraTabControl1.Location = new System.Drawing.Point(7, 156);
         this.xtraTabControl1.Name = "xtraTabControl1";
         this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
         this.xtraTabControl1.Size = new System.Drawing.Size(578, 379);
         this.xtraTabControl1.TabIndex = 58;
         this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
         this.xtraTabPage2,
         this.xtraTabPage3});
         // 
         // xtraTabPage2
         // 
         this.xtraTabPage2.Controls.Add(this.groupControl1);
         this.xtraTabPage2.Name = "xtraTabPage2";
         this.xtraTabPage2.Size = new System.Drawing.Size(570, 350);
         this.xtraTabPage2.Text = "Konstanty";
         // 
         // groupControl1
         // 
         this.groupControl1.Controls.Add(this.bSMYLimitPath);
         this.groupControl1.Controls.Add(this.lMA2);
         this.groupControl1.Controls.Add(this.lMA1);
         this.groupControl1.Controls.Add(this.lME3);
         this.groupControl1.Controls.Add(this.lME2);
         this.groupControl1.Controls.Add(this.lME1);
         this.groupControl1.Controls.Add(this.lM12Y);
         this.groupControl1.Controls.Add(this.lK12Y);
         this.groupControl1.Controls.Add(this.labelControl91);
         this.groupControl1.Controls.Add(this.lKE3);
         this.groupControl1.Controls.Add(this.labelControl92);
         this.groupControl1.Controls.Add(this.lKE2);
         this.groupControl1.Controls.Add(this.labelControl89);
         this.groupControl1.Controls.Add(this.lKE1);
         this.groupControl1.Controls.Add(this.labelControl86);
         this.groupControl1.Controls.Add(this.lKA2);
         this.groupControl1.Controls.Add(this.labelControl82);
         this.groupControl1.Controls.Add(this.lKA1);
         this.groupControl1.Controls.Add(this.labelControl85);
         this.groupControl1.Controls.Add(this.lM11Y);
         this.groupControl1.Controls.Add(this.lK11Y);
         this.groupControl1.Controls.Add(this.labelControl60);
         this.groupControl1.Controls.Add(this.lM10Y);
         this.groupControl1.Controls.Add(this.lK10Y);
         this.groupControl1.Controls.Add(this.labelControl63);
         this.groupControl1.Controls.Add(this.lM9Y);
         this.groupControl1.Controls.Add(this.lK9Y);
         this.groupControl1.Controls.Add(this.labelControl66);
         this.groupControl1.Controls.Add(this.lM8Y);
         this.groupControl1.Controls.Add(this.lK8Y);
         this.groupControl1.Controls.Add(this.labelControl69);
         this.groupControl1.Controls.Add(this.lM7Y);
         this.groupControl1.Controls.Add(this.lK7Y);
         this.groupControl1.Controls.Add(this.labelControl72);
         this.groupControl1.Controls.Add(this.lM6Y);
         this.groupControl1.Controls.Add(this.lK6Y);
         this.groupControl1.Controls.Add(this.labelControl75);
         this.groupControl1.Controls.Add(this.bSmyCWE);
         this.groupControl1.Controls.Add(this.bSmyCRE);
         this.groupControl1.Controls.Add(this.bSmyCFolder);
         this.groupControl1.Controls.Add(this.bSmyCSFile);
         this.groupControl1.Controls.Add(this.bSmyCLFile);
         this.groupControl1.Controls.Add(this.bSmyCLimit);
         this.groupControl1.Controls.Add(this.lM5Y);
         this.groupControl1.Controls.Add(this.lK5Y);
         this.groupControl1.Controls.Add(this.labelControl78);
         this.groupControl1.Controls.Add(this.lM4Y);
         this.groupControl1.Controls.Add(this.lK4Y);
         this.groupControl1.Controls.Add(this.labelControl81);
         this.groupControl1.Controls.Add(this.lM3Y);
         this.groupControl1.Controls.Add(this.lK3Y);
         this.groupControl1.Controls.Add(this.labelControl84);
         this.groupControl1.Controls.Add(this.lM2Y);
         this.groupControl1.Controls.Add(this.lK2Y);
         this.groupControl1.Controls.Add(this.labelControl87);
         this.groupControl1.Controls.Add(this.lM1Y);
         this.groupControl1.Controls.Add(this.lK1Y);
         this.groupControl1.Controls.Add(this.labelControl90);
         this.groupControl1.Location = new System.Drawing.Point(9, 10);
         this.groupControl1.Name = "groupControl1";
         this.groupControl1.Size = new System.Drawing.Size(542, 293);
     }

 #endregion
  }
}
