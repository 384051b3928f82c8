/*
 * Shows the device's live property values in a two-half grid and plots the value of the focused
 * property over time in a one-curve rolling chart. Initialize runs Init, which sizes the grid from
 * devM.MUDS.Props, loads the point capacity from the registry and creates the curve that every
 * later call uses as CurveList[0]. Each UpdateData call reads all properties by reflection, writes
 * them into the grid and appends one point for the focused property, while a change of grid focus
 * relabels and clears the curve. The chart menu sets the capacity or exports the curve to CSV.
 * UpgradeBlok and TestUpgrade send a firmware file to the device in 1024-byte blocks over Modbus
 * registers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using System.IO;
using System.Windows.Forms;

using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using QUADETOR.Communication;

using ENVIS.Business;
using ENVIS.Model;

using Resources;
using ZedGraph;

namespace QUADETOR.GUILib.TT
{
	public partial class ActDataPanel_Universal : AbstractActDataPanel
	{
		DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gv;
		/// <summary>
		/// Point limit for the rolling curve; Init replaces this default with the registry value.
		/// </summary>
		int capacity = 5000;
		/// <summary>
		/// One block buffer, reused for every block that TestUpgrade sends.
		/// </summary>
		UpgradeBlok upgrade = new UpgradeBlok();
		public ActDataPanel_Universal()
		{
			InitializeComponent();
			Translate();
			// Focus changes on this view decide which property is plotted (see SetGraf).
			gv = this.gridControlTT1.MainView as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView;
			this.gv.FocusedRowChanged += gv_FocusedRowChanged;
			this.gv.FocusedColumnChanged += gv_FocusedColumnChanged;
		}

		public override void SetSetup(QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged.TT_SaveSetup setup)
		{
			setup.rPath = @"ActData\Universal";
			setup.rCustom = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ENVIS\ActData\Universal_ActDataCustom.xml";
		}

		public override void Initialize(DeviceManager devM, QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged actPanel, SmpActDataC ActDataC)
		{
			try
			{
				base.Initialize(devM, actPanel, ActDataC);
				Init();
			}
			catch (Exception e)
			{
				Zapamatuj.LogException(e);
			}
		}

		public override void UpdateData(SmpActDataC data)
		{
			try
			{
				// Values come from the ActDataC held by the base class, and only while its
				// FunkcniKomunikace flag is set.
				if (ActDataC.FunkcniKomunikace)
					UpdateD();
			}
			catch (Exception e)
			{
				Zapamatuj.LogException(e);
			}
		}
		private void Init()
		{
			var count = devM.MUDS.Props.Count;
			// Properties fill the left half first, then the right half. With 7 properties there
			// are 4 rows: property 5 goes to row 1, name in column 4, unit in column 6, and column
			// 3 is an empty spacer.
			var rCOunt = (count + 1) / 2;
			gridControlTT1.Create(rCOunt, new string[] { "Name", "Value", "Unit", "", "Name", "Value", "Unit" });
			for (int i = 0; i < count; i++)
			{
				gridControlTT1.TT_Rows[i % rCOunt][(i / rCOunt) * 4].Set(devM.MUDS.Props[i].PropName);
				gridControlTT1.TT_Rows[i % rCOunt][2 + (i / rCOunt) * 4].Set(devM.MUDS.Props[i].Unit);
			}


			// Values below 10 become 10, and values above 500000 become 50000.
			capacity = RegENVIS.Read("ActData", "Capacity", 10000);
			if (capacity < 10)
				capacity = 10;
			if (capacity > 500000)
				capacity = 50000;

			var myDS = DataLayerHelper.GetDefaultSession();
			var grinfo = new GrafInfo(null);

			CurveData cd = null;
			graf1.grInfo = grinfo;
			graf1.BUpdate.Checked = true;
			this.graf1.BClear.ItemClick += ClearBar_ItemClick;
			this.graf1.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
			this.graf1.ZedGraf.GraphPane.Title.Text = "";
			this.graf1.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Top;
			if (this.graf1.ZedGraf.GraphPane.YAxisList.Count > 0)
				this.graf1.ZedGraf.GraphPane.YAxisList.RemoveAt(0);


			// The curve starts labelled with the first property; SetGraf relabels it on the first
			// focus change.
			cd = new CurveData(myDS);
			if (devM.MUDS.Props.Count > 0)
			{
				cd.jednotka = devM.MUDS.Props[0].Unit;
				cd.velicina = devM.MUDS.Props[0].PropName;
			}
			cd.colorDB = Color.Red.ToArgb();
			this.graf1.Graf_Pridat_raduRolling(cd, this.capacity);

			// Removing the handler before adding it keeps it attached once if Init runs again.
			this.graf1.ZedGraf.ContextMenuBuilder -= ZedGraf_ContextMenuBuilderSet;
			this.graf1.ZedGraf.ContextMenuBuilder += ZedGraf_ContextMenuBuilderSet;
		}


		void ClearBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Clears the points of every curve on the Graf that owns the clicked bar, not only on
			// graf1.
			Graf graf1 = (sender as DevExpress.XtraBars.BarManager).Form as Graf;
			for (int i = 0; i < graf1.ZedGraf.GraphPane.CurveList.Count; i++)
				graf1.ZedGraf.GraphPane.CurveList[i].Clear();
		}
		void ZedGraf_ContextMenuBuilderSet(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
		{
			//add a new menu item
			menuStrip.Items.Add(GlobalTR.NumberOfPoints, null, Number_click);
			menuStrip.Items.Add("Export to CSV", null, Export_click);
		}

		/// <summary>
		/// Asks for a new point limit. If the text does not parse, cp stays 0, which the range
		/// check rejects. The registry is written first, so the next Init uses the new value.
		/// </summary>
		void Number_click(object sender, EventArgs e)
		{
			AdvancedMessageBox msg = new AdvancedMessageBox(GlobalTR.NumberOfPoints, GlobalTR.SetMaximalNumberOfPointsSavedInMemoryAndDisplayed, MessageBoxIcon.Question, this.capacity.ToString(), false, MessageBoxButtons.OKCancel);
			if (msg.ShowDialog(this) != DialogResult.OK)
				return;
			int cp = 0;
			Int32.TryParse(msg.EditText, out cp);
			if (cp != this.capacity && cp >= 10 && cp <= 500000)
			{
				RegENVIS.writeInt("ActData", "Capacity", cp);
				foreach (CurveItem c in this.graf1.ZedGraf.GraphPane.CurveList)
				{
					FloatYRollingList list = c.Points as FloatYRollingList;
					if (list != null)
					{
						// Integer arithmetic: with a curve capacity of 10000, this.capacity 10000
						// and cp 20000, the result is 10000/10000*20000 = 20000.
						list.ChangeCapacity(list.Capacity / this.capacity * cp);
					}
				}
				this.capacity = cp;
			}
		}

		/// <summary>
		/// Writes only the first curve: a header row with Time and the curve label, then one row
		/// per point. Each X value is converted from an XL date back to a DateTime. Close runs in
		/// finally even when writing fails; on cancel ex stays null.
		/// </summary>
		void Export_click(object sender, EventArgs e)
		{

			ExportToXlsCsv ex = null;

			try
			{
				using (SaveFileDialog sd = new SaveFileDialog())
				{
					sd.Filter = ExtFilter.CSV;
					if (sd.ShowDialog(this) == DialogResult.OK)
					{
						ExportConfig cfg = new ExportConfig(true);
						ex = new ExportToXlsCsv(sd.FileName, EFileType.CSV, cfg);

						CurveItem curvItem = this.graf1.ZedGraf.GraphPane.CurveList[0];
						ex.SetCellData(GlobalTR.Time);
						ex.SetCellData(curvItem.Label.Text);
						ex.NextRow();

						IXYList list = curvItem.Points as IXYList;
						int cnt = list.Count;
						double x, y;
						for (int i = 0; i < cnt; i++)
						{
							list.GetXY(i, out x, out y);
							ex.SetCellData(ZedGraph.XDate.XLDateToDateTime(x));
							ex.SetCellData(y);
							ex.NextRow();
						}
					}
				}
			}
			catch (Exception ex1)
			{
				log.Error(ex1);
			}
			finally
			{
				if (ex != null)
					ex.Close();
			}
		}
		void gv_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			SetGraf();
		}

		void gv_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			SetGraf();
		}

		/// <summary>
		/// Focus on a column with absolute index below 4 takes the name and unit from columns 4 and
		/// 6; any other column, or no focused column (treated as 6), takes them from columns 0 and
		/// 2. The curve is changed only when "name[unit]" differs from its label. In that case the
		/// CurveData tag and the Y axis tag are updated and the old points are cleared, so values
		/// of two properties never share one curve.
		/// </summary>
		void SetGraf()
		{
			try
			{
				var adr = this.gv.FocusedRowHandle;
				var i = (this.gv.FocusedColumn == null ? 6 : this.gv.FocusedColumn.AbsoluteIndex) < 4 ? 4 : 0;
				var n = this.gridControlTT1.TT_Rows[adr][i].data as string;
				var u = this.gridControlTT1.TT_Rows[adr][i + 2].data as string;
				var name = n + "[" + u + "]";
				var curve = this.graf1.ZedGraf.GraphPane.CurveList[0];
				if (name != curve.Label.Text)
				{
					this.graf1.ZedGraf.GraphPane.YAxis.Tag = u;
					var data = curve.Tag as CurveData;
					data.userName = n;
					data.jednotka = u;
					data.velicina = n;
					curve.Label.Text = name;
					curve.Clear();

				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}
		/// <summary>
		/// Each property is read as the property named PropName + "_C" on UniversalDataObj, and its
		/// text goes into column 1 or 5. The plotted index follows the same half rule as SetGraf:
		/// with 7 properties, row 1 gives property 1 or property 5. The last row's right half gives
		/// index 7, which matches no property, so 0 is plotted. A non-float property also plots 0.
		/// </summary>
		void UpdateD()
		{
			var value = 0.0f;
			var cnt = devM.MUDS.Props.Count;
			var n2 = (cnt + 1) / 2;
			var adr = this.gv.FocusedRowHandle;
			var i = (this.gv.FocusedColumn == null ? 6 : this.gv.FocusedColumn.AbsoluteIndex) < 4 ? adr + n2 : adr;

			for (var ii = 0; ii < cnt; ii++)
			{
				var v = devM.MUDS.t.GetProperty(devM.MUDS.Props[ii].PropName + "_C").GetValue(ActDataC.UniversalDataObj, null);
				var s = v.ToString();

				if (ii == i && v is float)
					value = (float)v;

				this.gridControlTT1.TT_Rows[ii % n2][1 + (ii / n2) * 4].Set(s, -1, false);
			}
			this.gridControlTT1.TT_Refresh();

			var date = ZedGraph.XDate.DateTimeToXLDate(DateTime.Now);

			this.graf1.ZedGraf.GraphPane.CurveList[0].AddPoint(date, value);
			// The time range is recalculated on every point; SetXmax runs only while the BUpdate
			// toggle is checked.
			this.graf1.SetTimeRangeByCurves(DateTimeKind.Local);
			if (this.graf1.BUpdate.Checked)
			{
				this.graf1.SetXmax();
			}
			this.graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
			graf1.ZedGraf.Invalidate();

		}

		/// <summary>
		/// One 1024-byte firmware block with its block number (Adr) and a 16-bit byte sum that
		/// wraps on overflow.
		/// </summary>
		public class UpgradeBlok
		{
			public ushort Adr;
			public ushort Sum;
			public ushort Result;
			public byte[] FW = new byte[1024];

			public void MakeSum()
			{
				Sum = 0;
				for (int i = 0; i < 1024; i++)
					Sum += FW[i];
			}

			/// <summary>
			/// Writes Adr to 0xB000, then the block in four 240-byte chunks and one 64-byte chunk.
			/// Each chunk starts 120 registers (240 bytes) after the last, so the data ends just
			/// before 0xB201, where the sum goes. It then reads the status register 0xB202. The
			/// method returns 0x00FA on any failed write or empty read, 0x00FF on an exception, and
			/// otherwise the device's status value.
			/// </summary>
			public ushort Send(DeviceUrl deviceUrl)
			{
				try
				{
					MakeSum();

					var b1 = new ByteArray(2);
					b1.append_u16_BE(Adr);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB000, b1.bytes) == false)
						return 0x00FA;
					var b2 = new byte[240];
					Array.Copy(FW, 0, b2, 0, 240);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB001, b2) == false)
						return 0x00FA;
					Array.Copy(FW, 240, b2, 0, 240);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB079, b2) == false)
						return 0x00FA;
					Array.Copy(FW, 480, b2, 0, 240);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB0F1, b2) == false)
						return 0x00FA;
					Array.Copy(FW, 720, b2, 0, 240);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB169, b2) == false)
						return 0x00FA;
					b2 = new byte[64];
					Array.Copy(FW, 960, b2, 0, 64);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB1E1, b2) == false)
						return 0x00FA;


					var b3 = new ByteArray(2);
					b3.append_u16_BE(Sum);
					if (ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB201, b3.bytes) == false)
						return 0x00FA;

					var b4 = ServiceFacade.instance.DeviceProvider.GetModbusData(deviceUrl, 4, 0xB202, 1);

					if (b4 == null)
						return 0x00FA;
					Result = b4.read_u16_BE();

					return Result;
				}
				catch (Exception e)
				{
					Zapamatuj.LogException(e);
				}
				return 0x00FF;
			}
			/// <summary>
			/// 1 - vymaž program v M3 αccess
			/// 2 - zaveď nový program
			/// 3 - vypni FTP a přepni bootloader do normálního běhu aplikace
			/// 100 - nuluj buffer do 1024 bytů. S topem ještě nakomplet.
			/// 110 - zapiš do FLASH
			/// </summary>
			public bool SendCmd(DeviceUrl deviceUrl, UInt16 cmd)
			{

				var b3 = new ByteArray(2);
				b3.append_u16_BE(cmd);
				// Commands share status register 0xB202, which Send and GetResult read back.
				return ServiceFacade.instance.DeviceProvider.SetModbusData(deviceUrl, 0xB202, b3.bytes);
			}
			/// <summary>
			/// 1 - probíhá mazání programu              <br />
			/// 2 - probíhá nahrání mazání<br />
			/// 4 - probíhá zápis<br />
			/// 6 - Program je uložen<br />
			/// 7 – Problém s mazáním<br />
			/// 8 – Probém s nahráváním<br />
			/// 9 – Problém se zápisem<br />
			/// 10 – přetečení bufferu<br />
			/// </summary>
			public ushort GetResult(DeviceUrl deviceUrl)
			{
				var b4 = ServiceFacade.instance.DeviceProvider.GetModbusData(deviceUrl, 4, 0xB202, 1);


				if (b4 == null)
					return 0x00FA;
				return b4.read_u16_BE();
			}


		}
		/// <summary>
		/// Each helper encodes its value big-endian (8, 4, 2 or 4 bytes per float) and writes it at
		/// adr on this panel's device.
		/// </summary>
		void WriteU64(int adr, ulong x)
		{
			var b = new ByteArray(8);
			b.append_u64_BE(x);
			ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, adr, b.bytes);
		}
		void WriteU32(int adr, uint x)
		{
			var b = new ByteArray(4);
			b.append_u32_BE(x);
			ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, adr, b.bytes);
		}
		void WriteU16(int adr, ushort x)
		{
			var b = new ByteArray(2);
			b.append_u16_BE(x);
			ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, adr, b.bytes);
		}
		void WriteFloats(int adr, float[] x)
		{
			var b = new ByteArray(x.Length * 4);
			for (int i = 0; i < x.Length; i++)
				b.append_float_BE(x[i]);

			ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, adr, b.bytes);
		}
		void WriteDateTime(int adr, DateTime x)
		{
			var b = new ByteArray(8);
			b.append_DateTime_BE(x);
			ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, adr, b.bytes);
		}
		/// <summary>
		/// The whole file is loaded and len/1024 blocks are sent, so a tail shorter than 1024 bytes
		/// is not sent. Each block must report status 1, or an error box shows the status and the
		/// upload stops. Then command 110 is sent and the status is polled up to 20 times at 500 ms
		/// while it reads 2 or 8. Command 100 is sent only when the final status is 6.
		/// </summary>
		public void TestUpgrade()
		{
			OpenFileDialog od = new OpenFileDialog();
			od.Filter = "frm files (*.frm)|*.frm|frm zip files (*.zip)|*.zip";

			if (od.ShowDialog() != DialogResult.OK)
				return;
			BinaryReader reader = new BinaryReader(File.Open(od.FileName, FileMode.Open, FileAccess.Read, FileShare.Read));

			byte[] fw = reader.ReadBytes((int)reader.BaseStream.Length);
			int len = (int)reader.BaseStream.Length;
			reader.Close();

			var errornumber = 0;

			var nwb = len / 1024;
			for (int i = 0; i < nwb; i++)
			{
				upgrade.Adr = (ushort)(i);
				Array.Copy(fw, i * 1024, upgrade.FW, 0, 1024);
				errornumber = upgrade.Send(this.devM.deviceUrl);
				if (errornumber != 1)
				{
					AdvancedMessageBox.Show(GlobalTR.Error + ": " + errornumber, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			ushort result = 0;

			upgrade.SendCmd(this.devM.deviceUrl, 110);
			for (int i = 0; i < 20; i++)
			{
				System.Threading.Thread.Sleep(500);
				result = upgrade.GetResult(this.devM.deviceUrl);
				if (result != 2 && result != 8)
					break;
			}
			if (result == 0x0006)
				upgrade.SendCmd(this.devM.deviceUrl, 100);
		}
		/// <summary>
		/// Ten times, writes the value 2 to register 0x0350, reads it back as a DateTime, then
		/// reads 10 registers at 0x5500 with function code 100.
		/// </summary>
		public void TestModbusArchiveDownload()
		{
			var FirstDT = new DateTime(2018, 11, 2, 10, 0, 0);
			var StartDT = DateTime.Now;
			var LasttimeDT = DateTime.Now;
			var PocetA = 0;
			var dt = DateTime.Now;
			var vzorHour = new List<DateTime>();
			var vzorMin = new List<DateTime>();
			for (int i1 = 0; i1 < 10; i1++)
			{
				var b = new ByteArray(8);
				b.append_u64_BE(2);
				ServiceFacade.instance.DeviceProvider.SetModbusData(this.devM.deviceUrl, 0x0350, b.bytes);
				b = ServiceFacade.instance.DeviceProvider.GetModbusData(this.devM.deviceUrl, 4, 0x0350, 4);
				FirstDT = b.read_DateTime_BE();
				b = ServiceFacade.instance.DeviceProvider.GetModbusData(this.devM.deviceUrl, 100, 0x5500, 10);
			}
		}

		public void TestFunction()
		{
		}

		/// <summary>
		/// The grid group is anchored to the top, bottom and left, and the chart group also
		/// stretches to the right, so a wider panel widens only the chart.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.gridControlTT1 = new GridControlTT();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.graf1 = new Graf();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTT1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl1.Controls.Add(this.gridControlTT1);
			this.groupControl1.Location = new System.Drawing.Point(7, 3);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(639, 538);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "Data";
			// 
			// gridControlTT1
			// 
			this.gridControlTT1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlTT1.Location = new System.Drawing.Point(2, 20);
			this.gridControlTT1.Name = "gridControlTT1";
			this.gridControlTT1.NaNIsUndefined = false;
			this.gridControlTT1.Size = new System.Drawing.Size(635, 516);
			this.gridControlTT1.TabIndex = 1;
			this.gridControlTT1.TT_ShowColumnHeaders = true;
			this.gridControlTT1.TT_ShowIndicator = false;
			// 
			// groupControl2
			// 
			this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl2.Controls.Add(this.graf1);
			this.groupControl2.Location = new System.Drawing.Point(650, 3);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(409, 538);
			this.groupControl2.TabIndex = 1;
			this.groupControl2.Text = "Data2";
			// 
			// graf1
			// 
			this.graf1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graf1.Location = new System.Drawing.Point(2, 20);
			this.graf1.Name = "graf1";
			this.graf1.Size = new System.Drawing.Size(405, 516);
			this.graf1.TabIndex = 2;
			// 
			// ActDataPanel_Universal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "ActDataPanel_Universal";
			this.Size = new System.Drawing.Size(1062, 551);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTT1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
