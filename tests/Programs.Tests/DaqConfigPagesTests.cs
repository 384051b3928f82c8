using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests.Daq
{
    public class DaqConfigPagesTests
    {
        /// <summary>
        /// Configs ▸ Archive (TesterMainForm.OpenConfig: SettingFormUNI opened on C_UNI_MainArchive, OK → WriteConfig):
        /// the page shows the device's Archive group, the record interval edited on it is written to the device and
        /// the configuration read back holds it.
        /// </summary>
        [Fact]
        public void DaqConfigPages_ArchivePage_ShowsDeviceValueAndWritesEditBack()
        {
            DaqTests.DaqWithDevice(5, (device, form) =>
            {
                UniversalConfigs uni = form.deviceManager.uni;
                using (var sf = new SettingFormUNI(uni, form.deviceManager.ident, "StandIn", typeof(C_UNI_MainArchive), true, 0))
                {
                    sf.Show();
                    Assert.Contains(sf.TabControl.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>(), p => p.Controls[0] is C_UNI_Install_KLASA);
                    DataGridView grid = sf.clist[0].Controls.OfType<DataGridView>().Single();
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Interval_0");
                    Assert.Equal("300", row.Cells[1].Value);
                    row.Cells[1].Value = "600";

                    Assert.True(form.WriteConfig(sf.GetCFG()));
                    sf.Close();
                }

                int ic = uni.GetConfIC("Archive");
                Assert.Equal(600, uni.GetValue<int>(ic, "Interval_0", 0));
                Assert.Equal(600, device.UniConfig.GetValue<int>(ic, "Interval_0", 0));
            });
        }

        /// <summary>
        /// Configs ▸ Install, Nominal voltage typed over (the page rewrites the field to "phase / line" after each digit):
        /// 240 typed shows "240 / 416", OK writes 240 and the configuration read back holds it.
        /// </summary>
        [Fact]
        public void DaqConfigPages_InstallPage_TypedNominalVoltageIsWritten()
        {
            DaqTests.DaqWithDevice(5, (device, form) =>
            {
                UniversalConfigs uni = form.deviceManager.uni;
                using (var sf = new SettingFormUNI(uni, form.deviceManager.ident, "StandIn", typeof(C_UNI_Install_KLASA), true, 0))
                {
                    sf.Show();
                    var page = sf.clist.OfType<C_UNI_Install_KLASA>().Single();
                    var unom = (DevExpress.XtraEditors.TextEdit)typeof(C_UNI_Install_KLASA).GetField("tUnom", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
                    Assert.Equal("230 / 398", unom.Text);
                    TextBox box = unom.MaskBox;
                    box.Focus();
                    box.SelectAll();
                    // a key typed: its KeyDown, then the character at the caret
                    foreach (char digit in "240")
                    {
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.D0 + (digit - '0')) });
                        box.SelectedText = digit.ToString();
                    }
                    Assert.Equal("240 / 416", unom.Text);

                    Assert.True(form.WriteConfig(sf.GetCFG()));
                    sf.Close();
                }

                int ic = uni.GetConfIC("Install");
                Assert.Equal(240f, form.deviceManager.uni.GetValue<float>(ic, "Unom", 0f));
                Assert.Equal(240f, device.UniConfig.GetValue<float>(ic, "Unom", 0f));
            });
        }
    }
}
