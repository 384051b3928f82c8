using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ENVIS.Tests.Installers
{
    /// <summary>
    /// The plug-in installer (Prerequisities.Installer.exe's ENVIS.Plugin.Installer.Form1) as the
    /// Setup dialog starts it: its window runs the job in its worker and ends with a message box,
    /// which the test answers as a user would.
    /// </summary>
    public class InstallersPluginInstallerTests
    {
        /// <summary>A package holding a plug-in goes into the plug-in folder; U/ removes it again.</summary>
        [Fact]
        public void Installers_PluginPackage_InstalledThenUninstalled()
        {
            string dir = NewDir();
            try
            {
                string pkg = Package(dir, "Test.eplug", "Sample.eplug.dll");
                string plugins = Path.Combine(dir, "plugins");

                var boxes = RunInstaller(plugins, DialogResult.OK, "NOMSG", "-YesToAll", pkg);
                Assert.True(File.Exists(Path.Combine(plugins, "Sample.eplug.dll")));
                Assert.Equal(ENVIS.Plugin.Installer.Form1.RT.InstallingPluginsFinished, boxes.Single());

                boxes = RunInstaller(plugins, DialogResult.OK, "L/en-US", "-A", "NOMSG", "U/Sample.eplug.dll");
                Assert.False(File.Exists(Path.Combine(plugins, "Sample.eplug.dll")));
                Assert.Equal(ENVIS.Plugin.Installer.Form1.RT.InstallingPluginsFinished, boxes.Single());
            }
            finally
            {
                Environment.ExitCode = 0;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A package with neither a *.eplug.dll nor a *.Lang is refused with the installer's warning.</summary>
        [Fact]
        public void Installers_PackageWithoutPlugin_Refused()
        {
            string dir = NewDir();
            // The installer leaves its unpack folder (%TEMP%/ENVIS/<random>) behind when it refuses a package.
            string unpack = Path.Combine(Path.GetTempPath(), "ENVIS");
            var before = Directory.Exists(unpack) ? Directory.GetDirectories(unpack) : new string[0];
            try
            {
                string pkg = Package(dir, "Empty.zip", "readme.txt");
                string plugins = Path.Combine(dir, "plugins");

                var boxes = RunInstaller(plugins, DialogResult.Cancel, "NOMSG", pkg);
                Assert.Equal(string.Format(ENVIS.Plugin.Installer.Form1.RT.Archive0DoesNotContainAnySupportedPlugin, pkg), boxes.Single());
                Assert.Empty(Directory.GetFiles(plugins));
            }
            finally
            {
                Environment.ExitCode = 0;
                Directory.Delete(dir, true);
                if (Directory.Exists(unpack))
                    foreach (var left in Directory.GetDirectories(unpack).Except(before))
                        Directory.Delete(left, true);
            }
        }

        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "InstallersTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "plugins"));
            return dir;
        }

        static string Package(string dir, string name, string entry)
        {
            string path = Path.Combine(dir, name);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry(entry).Open()))
                w.Write("content of " + entry);
            return path;
        }

        /// <summary>
        /// Shows the installer's window for the given arguments with its plug-in folder set to
        /// <paramref name="plugins"/>, answers every message box with <paramref name="answer"/> and
        /// returns their texts once the window has closed.
        /// </summary>
        static List<string> RunInstaller(string plugins, DialogResult answer, params string[] args)
        {
            var texts = new List<string>();
            WindowThread.Run(() =>
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var form = new ENVIS.Plugin.Installer.Form1(args);
                typeof(ENVIS.Plugin.Installer.Form1).GetField("DirPlugins", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, plugins);
                var answerer = new Timer() { Interval = 100 };
                answerer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add(box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box) as string);
                        box.DialogResult = answer;
                    }
                };
                try
                {
                    answerer.Start();
                    form.Show();
                    var end = DateTime.UtcNow.AddSeconds(30);
                    while (!form.IsDisposed && DateTime.UtcNow < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    Assert.True(form.IsDisposed, "installer window still open");
                }
                finally
                {
                    answerer.Dispose();
                    if (!form.IsDisposed)
                        form.Dispose();
                }
            });
            return texts;
        }
    }
}
