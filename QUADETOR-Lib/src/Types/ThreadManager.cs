/*
 * Starts BackgroundWorker jobs and keeps a list of the ones still busy. AddThread subscribes its
 * own handlers, prunes finished workers, records the new one and starts it. Progress and
 * completion are forwarded as the ReportProgress and ReportWorkCompleted events, with the progress
 * state or the work result passed as the event sender. ThreadIsRunning reports whether any
 * recorded worker is still busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using QUADETOR.Lib;
using log4net;

namespace QUADETOR.Types
{
    public class ThreadManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (ThreadManager));
        private List<BackgroundWorker> list;

        public ThreadManager()
        {
            list = new List<BackgroundWorker>();
        }

         public event EventHandler<EventArgs> ReportProgress;

        public void OnReportProgress(Object data)
        {
            if (ReportProgress != null) ReportProgress.Invoke(data, new EventArgs());
        }

        public event EventHandler<EventArgs> ReportWorkCompleted;

        public void OnReportWorkCompleted(Object data)
        {
            try
            {
                if (ReportWorkCompleted != null) ReportWorkCompleted.Invoke(data, new EventArgs());
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        public void AddThread(BackgroundWorker bw, DoWorkEventHandler dw, Object argument)
        {
            // Subscribed before the caller's handler, so bw_DoWork runs first and the caller's
            // code can overwrite its default Result.
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.DoWork += dw;

            // Progress is forwarded only for workers created with WorkerReportsProgress set.
            if (bw.WorkerReportsProgress) bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            CheckThreads();
            list.Add(bw);
            var dm = argument as DownloadManager;
            // The caller's thread name is stored on a DownloadManager argument so that bw_DoWork
            // can give the worker thread the same name.
            if (dm!=null) dm.ThreadName = Thread.CurrentThread.Name;
            bw.RunWorkerAsync(argument);
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Reading Result throws when the work failed or was cancelled, so such runs are
                // logged here instead of raising ReportWorkCompleted.
                OnReportWorkCompleted(e.Result);
            }
            catch (System.Exception ex)
            {
                log.Error( ex.Message, ex);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnReportProgress(e.UserState);
        }

        public string Lang = "";

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Result defaults to the argument, so a handler that sets nothing still reports its
            // argument on completion.
            e.Result = e.Argument;
            try
            {
                var dm = e.Argument as DownloadManager;
                if (dm!=null && Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = dm.ThreadName;
            }
            catch
            {}
            // An unknown culture name throws; the error is ignored and the thread keeps its UI
            // culture.
            if (!string.IsNullOrEmpty(Lang)) try
                {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Lang);
                }
                catch { }
        }

        public void CheckThreads()
        {
            lock (list)
            {
                // k advances only when the current entry stays, because Remove shifts the
                // following entries down into slot k.
                int k = 0;
                while (true)
                {
                    if (k >= list.Count) break;
                    BackgroundWorker bw = list[k];
                    if (bw == null) list.Remove(bw);
                    else if (!bw.IsBusy) list.Remove(bw);
                    else k++;
                }
            }
        }

        public bool ThreadIsRunning()
        {
            CheckThreads();
            if (list.Count == 0) return false;
            return true;
        }
    }
}
