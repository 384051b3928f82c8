/*
 * Builds the installer's UI texts in a requested language and holds them as plain string fields
 * that can be carried between application domains. The constructor fills every field from the
 * Resources.GlobalTR properties. LoadTranslation builds an instance inside a temporary domain, on
 * a background thread whose UI culture is set to the requested language. It then copies the result
 * back and unloads the domain. On any failure it returns a Translation built on the caller's own
 * thread instead.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Globalization;

namespace ENVIS.Plugin.Installer
{
    /// <summary>
    /// Required because LoadTranslation moves an instance out of the temporary domain through
    /// SetData and GetData, and a type that is not a MarshalByRefObject crosses that boundary by
    /// serialization.
    /// </summary>
    [Serializable]
    public class Translation
    {
        public string AreYouSureYouWantToInstallFollowingPlugins;
        public string Question;
        public string AreYouSureYouWantToCancelInstallationUninstallation;
        public string Archive0DoesNotContainAnySupportedPlugin;
        public string Cancel;
        public string CanNotAddFile0ContinueAnyway;
        public string CanNotDeleteDirectory0;
        public string CanNotDeleteFile0;
        public string ContinueAnyway;
        public string DoYouWantToStopFollowingProcesses;
        public string Error;
        public string File0AlreadyExistsOverwrite;
        public string InstallingPlugins;
        public string InstallingPluginsCanceled;
        public string InstallingPluginsFinished;
        public string Overwrite;
        public string OverwriteAll;
        public string PluginsInThisArchiveAreAlreadyInstalled;
        public string Skip;
        public string SomeErrorOccuredWhileInstallingPlugin0;
        public string SomeOperationNeedAdministratorRulesRestartApplicationAsAdministrator;
        public string StopProcesses;
        public string StopProcessesB;
        public string ThisMayBeBecauseItIsUsedByAnotherProcess;
        public string TryAgain;
        public string Warning;
        public string Process;
        public string Restart;
        public string WaitingForProcessesStop;
        public string PluginInstaller;
        public string ThisToolIsNotIntendedForAStandaloneExecution;
        public string InstallingPluginsFailed;
        public string UserName;

        /// <summary>
        /// Fields are read once here, so changing the thread's UI culture afterwards does not
        /// update an existing instance.
        /// </summary>
        public Translation()
        {
            SetByResources();
        }
        public void SetByResources()
        {
            AreYouSureYouWantToInstallFollowingPlugins = Resources.GlobalTR.AreYouSureYouWantToInstallFollowingPlugins;
            Question = Resources.GlobalTR.Question;
            AreYouSureYouWantToCancelInstallationUninstallation = Resources.GlobalTR.AreYouSureYouWantToCancelInstallationUninstallation;
            Archive0DoesNotContainAnySupportedPlugin = Resources.GlobalTR.Archive0DoesNotContainAnySupportedPlugin;
            Cancel = Resources.GlobalTR.Cancel;
            CanNotAddFile0ContinueAnyway = Resources.GlobalTR.CanNotAddFile0ContinueAnyway;
            CanNotDeleteDirectory0 = Resources.GlobalTR.CanNotDeleteDirectory0;
            CanNotDeleteFile0 = Resources.GlobalTR.CanNotDeleteFile0;
            ContinueAnyway = Resources.GlobalTR.ContinueAnyway;
            DoYouWantToStopFollowingProcesses = Resources.GlobalTR.DoYouWantToStopFollowingProcesses;
            Error = Resources.GlobalTR.Error;
            File0AlreadyExistsOverwrite = Resources.GlobalTR.File0AlreadyExistsOverwrite;
            InstallingPlugins = Resources.GlobalTR.InstallingPlugins;
            InstallingPluginsCanceled = Resources.GlobalTR.InstallingPluginsCanceled;
            InstallingPluginsFinished = Resources.GlobalTR.InstallingPluginsFinished;
            Overwrite = Resources.GlobalTR.Overwrite;
            OverwriteAll = Resources.GlobalTR.OverwriteAll;
            PluginsInThisArchiveAreAlreadyInstalled = Resources.GlobalTR.PluginsInThisArchiveAreAlreadyInstalled;
            Skip = Resources.GlobalTR.Skip;
            SomeErrorOccuredWhileInstallingPlugin0 = Resources.GlobalTR.SomeErrorOccuredWhileInstallingPlugin0;

            // The field name and the resource name differ (Operation vs Operations), so keep this
            // pairing when renaming either one.
            SomeOperationNeedAdministratorRulesRestartApplicationAsAdministrator = Resources.GlobalTR.SomeOperationsNeedAdministratorRulesRestartApplicationAsAdministrator;
            StopProcesses = Resources.GlobalTR.StopProcesses;
            ThisMayBeBecauseItIsUsedByAnotherProcess = Resources.GlobalTR.ThisMayBeBecauseItIsUsedByAnotherProcess;
            TryAgain = Resources.GlobalTR.TryAgain;
            Warning = Resources.GlobalTR.Warning;
            Process = Resources.GlobalTR.Process;
            Restart = Resources.GlobalTR.Restart;
            WaitingForProcessesStop = Resources.GlobalTR.WaitingForProcessesStop;

            PluginInstaller = Resources.GlobalTR.PluginInstaller;
            // This reads the same StopProcesses resource as the StopProcesses field, so both
            // fields hold one text.
            StopProcessesB = Resources.GlobalTR.StopProcesses;
            ThisToolIsNotIntendedForAStandaloneExecution = Resources.GlobalTR.ThisToolIsNotIntendedForAStandaloneExecution;
            InstallingPluginsFailed = Resources.GlobalTR.InstallingPluginsFailed;

            UserName = Resources.GlobalTR.UserName;
            
        }

        /// <summary>
        /// lang goes to the CultureInfo constructor, e.g. "de-DE". A null or unknown name throws
        /// inside DoWork, and the BackgroundWorker keeps that exception rather than rethrowing it.
        /// "Translation" is then never set, and the null check below returns a default instance.
        /// </summary>
        public static Translation LoadTranslation(string lang)
        {
            // Any failure creating, loading into or unloading the temporary domain falls back to a
            // Translation built on the calling thread.
            try
            {
                AppDomain appDomain = AppDomain.CreateDomain("tmp");
                Assembly assembly = Assembly.GetExecutingAssembly();
                appDomain.Load(assembly.GetName());
                // The callback reads the language from this domain data instead of capturing lang.
                appDomain.SetData("Language", lang);
                appDomain.DoCallBack(delegate ()
                {
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += delegate (object sender, DoWorkEventArgs e)
                    {
                        string language = AppDomain.CurrentDomain.GetData("Language") as string;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                        AppDomain.CurrentDomain.SetData("Translation",new Translation());
                    };
                    backgroundWorker.RunWorkerAsync();
                    // This blocks the callback, and therefore DoCallBack, until the worker stops
                    // reporting busy, so the "Translation" data is in place before GetData below.
                    while (backgroundWorker.IsBusy)
                    {
                        Thread.Sleep(10);
                    }
                });
                // The as-cast yields null when DoWork failed before storing a value. The returned
                // object is a copy that lives in this domain, so it stays usable after the unload
                // that follows.
                Translation tr = appDomain.GetData("Translation") as Translation;
                AppDomain.Unload(appDomain);
                if (tr == null)
                    return new Translation();

                return tr;
            }
            catch { return new Translation(); }
        }
    }
}
