using System;
using System.IO;
using System.Linq;
using DeviceStandIn;
using ENVIS.Tests.ExportPqdif;
using Xunit;

namespace ENVIS.Tests.CommandLineJobs
{
    /// <summary>
    /// Jobs of the command-line programs as a user runs them from a working folder: e_get downloads
    /// from the device stand-in, e_export (bin/e_export.exe) exports the file.
    /// </summary>
    public class CommandLineJobsTests
    {
        /// <summary>
        /// e_export file=data.cea dest=station.csv export=StationExport: a bare destination name
        /// writes the station export in the working folder (it made the folder "" and wrote nothing).
        /// </summary>
        [Fact]
        public void CommandLineJobs_EExportStationExportBareDestWritesCsv()
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_cmdjobs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            var device = new StandIn(0, DateTime.UtcNow.AddHours(-1));
            device.Start();
            try
            {
                Environment.CurrentDirectory = dir;
                var m = new ENVIS.Get.Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1", "dest=data.cea", "-event" });
                Assert.Equal(0, m.Result);
                Environment.CurrentDirectory = cwd;

                ExportPqdifTests.RunExportIn(dir, out int exitCode, "file=data.cea", "dest=station.csv", "export=StationExport");
                Assert.Equal(0, exitCode);
                string[] lines = File.ReadAllLines(Path.Combine(dir, "station.csv"));
                Assert.Contains(lines, l => l.StartsWith("Object;"));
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
