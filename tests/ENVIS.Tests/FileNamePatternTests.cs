using System;
using System.IO;
using System.Linq;
using DeviceStandIn;
using Xunit;

namespace ENVIS.Tests
{
    public class FileNamePatternTests
    {
        /// <summary>
        /// e_get with the export dialog's pattern as dest= (begin time, object, device type, serial
        /// number, record): the file is named from the stand-in's notebook and identity, no '%' left.
        /// </summary>
        [Fact]
        public void EGet_DestPatternExpandsFromTheDevice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_fnpat_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-10));
            device.Start();
            try
            {
                Environment.CurrentDirectory = dir;
                string before = DateTime.Now.ToString("yyyy-MM-dd-HH");
                var m = new ENVIS.Get.Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1",
                    "dest=%DTB yyyy-MM-dd-HH%h_%OB%_%DN%_(nr. %SN%)_%RE%.cea", "-main" });
                string after = DateTime.Now.ToString("yyyy-MM-dd-HH");

                Assert.Equal(0, m.Result);
                string name = Path.GetFileName(Directory.GetFiles(dir).Single());
                Assert.Contains(name, new[] { before, after }.Select(t => t + "h_StandIn_SMPQ44_(nr. 666)_Loopback.cea"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                device.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
