/*
 * Holds every user-facing string of the installer as a public field, filled from the
 * Resources.Translation class. LoadTranslation builds an instance for a requested language inside
 * a temporary AppDomain. There, a background thread sets its UI culture, constructs a Translation
 * and stores it as domain data; the caller then reads that instance back and unloads the domain.
 * When any step yields nothing or throws, the caller instead gets an instance built on its own
 * thread, with that thread's culture.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Reflection;
using PluginInstaller.Resources;

namespace PluginInstaller
{
	/// <summary>
	/// Serializable is required because GetData in LoadTranslation returns this object across the
	/// domain boundary, which copies it by value.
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

        /// <summary>
        /// Every field is filled at construction, so a plain new Translation() is already complete
        /// for the constructing thread's UI culture.
        /// </summary>
        public Translation()
        {
            SetByResources();
        }

        /// <summary>
        /// Overwrites all fields from the resource class. It can be called again to refresh the
        /// strings after the thread's UI culture changes.
        /// </summary>
        public void SetByResources()
        {
            this.AreYouSureYouWantToInstallFollowingPlugins = Resources.Translation.AreYouSureYouWantToInstallFollowingPlugins;
            this.Question = Resources.Translation.Question;
            this.AreYouSureYouWantToCancelInstallationUninstallation = Resources.Translation.AreYouSureYouWantToCancelInstallationUninstallation;
            this.Archive0DoesNotContainAnySupportedPlugin = Resources.Translation.Archive0DoesNotContainAnySupportedPlugin;
            this.Cancel = Resources.Translation.Cancel;
            this.CanNotAddFile0ContinueAnyway = Resources.Translation.CanNotAddFile0ContinueAnyway;
            this.CanNotDeleteDirectory0 = Resources.Translation.CanNotDeleteDirectory0;
            this.CanNotDeleteFile0 = Resources.Translation.CanNotDeleteFile0;
            this.ContinueAnyway = Resources.Translation.ContinueAnyway;
            this.DoYouWantToStopFollowingProcesses = Resources.Translation.DoYouWantToStopFollowingProcesses;
            this.Error = Resources.Translation.Error;
            this.File0AlreadyExistsOverwrite = Resources.Translation.File0AlreadyExistsOverwrite;
            this.InstallingPlugins = Resources.Translation.InstallingPlugins;
            this.InstallingPluginsCanceled = Resources.Translation.InstallingPluginsCanceled;
            this.InstallingPluginsFinished = Resources.Translation.InstallingPluginsFinished;
            this.Overwrite = Resources.Translation.Overwrite;
            this.OverwriteAll = Resources.Translation.OverwriteAll;
            this.PluginsInThisArchiveAreAlreadyInstalled = Resources.Translation.PluginsInThisArchiveAreAlreadyInstalled;
            this.Skip = Resources.Translation.Skip;
            this.SomeErrorOccuredWhileInstallingPlugin0 = Resources.Translation.SomeErrorOccuredWhileInstallingPlugin0;
            this.SomeOperationNeedAdministratorRulesRestartApplicationAsAdministrator = Resources.Translation.SomeOperationNeedAdministratorRulesRestartApplicationAsAdministrator;
            this.StopProcesses = Resources.Translation.StopProcesses;
            this.ThisMayBeBecauseItIsUsedByAnotherProcess = Resources.Translation.ThisMayBeBecauseItIsUsedByAnotherProcess;
            this.TryAgain = Resources.Translation.TryAgain;
            this.Warning = Resources.Translation.Warning;
            this.Process = Resources.Translation.Process;
            this.Restart = Resources.Translation.Restart;
            this.WaitingForProcessesStop = Resources.Translation.WaitingForProcessesStop;
            this.PluginInstaller = Resources.Translation.PluginInstaller;
            this.StopProcessesB = Resources.Translation.StopProcessesB;
            this.ThisToolIsNotIntendedForAStandaloneExecution = Resources.Translation.ThisToolIsNotIntendedForAStandaloneExecution;
            this.InstallingPluginsFailed = Resources.Translation.InstallingPluginsFailed;
        }
        
        /// <summary>
        /// lang must be a culture name accepted by CultureInfo, such as "de-DE". A null or unknown
        /// name throws inside DoWork, where BackgroundWorker captures the exception, so no
        /// Translation is stored and the default fallback is returned.
        /// </summary>
        public static Translation LoadTranslation(string lang)
        {
            try
            {
                var d = AppDomain.CreateDomain("tmp");
                var a = Assembly.GetExecutingAssembly();
                // Loads this assembly into the new domain so the callback and the Translation type
                // can run there.
                d.Load(a.GetName());
                // The callback reads the language from domain data instead of capturing lang. This
                // keeps the anonymous delegate free of captured variables, so DoCallBack can pass
                // it to the other domain.
                d.SetData("Language", lang);
                d.DoCallBack(delegate
                        {
                            // DoWork runs on a separate thread, so the culture change affects only
                            // that thread.
                            var bw = new BackgroundWorker();
                            bw.DoWork += delegate
                                    {
                                        var lng = AppDomain.CurrentDomain.GetData("Language") as string;
                                        Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lng);
                                        AppDomain.CurrentDomain.SetData("Translation", new Translation());
                                    };
                            // The loop below polls every 10 ms until DoWork ends. This makes the
                            // callback wait, so the Translation data is set before GetData reads
                            // it.
                            bw.RunWorkerAsync();
                            while (bw.IsBusy) Thread.Sleep(10);
                        });
                // Yields null when DoWork failed and never stored a value.
                var t = d.GetData("Translation") as Translation;
                // Unloading after the read is safe because the copied instance already lives in
                // the calling domain.
                AppDomain.Unload(d);
                return t ?? new Translation();
            }
            catch (Exception)
            {
                // Failures while creating, using or unloading the domain still give callers a
                // non-null instance.
                return new Translation();
            }
        }
    }
}
