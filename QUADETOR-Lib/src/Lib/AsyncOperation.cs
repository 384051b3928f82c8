using System;
using System.ComponentModel;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Класс для ассинхронных методов Back Ground Worker'а
    /// </summary>
    public class AsyncOperation
    {
        /// <summary>
        /// Back Ground Worker
        /// </summary>
        public BackgroundWorker bw;

        /// <summary>
        /// Деление работы на потоки
        /// </summary>
        /// <param name="dw">Метод выполняющий работу</param>
        /// <param name="pr">Метод отображение прогресса</param>
        /// <param name="cw">Метод завершения работы</param>
        /// <param name="param">Параметры необходимые для работы</param>
        public void DoWork(DoWorkEventHandler dw, ProgressChangedEventHandler pr, RunWorkerCompletedEventHandler cw, AsyncParams param)
        {
            // A new worker is created on every call, so bw always refers to the latest run only.
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;
            // The culture handler is added before dw, so it runs first on the worker thread and dw
            // already sees the chosen UI language.
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.DoWork += dw;
            if (pr != null) { bw.ProgressChanged += pr; }
            if (cw != null) { bw.RunWorkerCompleted += cw; }
            // param reaches both handlers as DoWorkEventArgs.Argument.
            bw.RunWorkerAsync(param);
        }

        /// <summary>
        /// Initializes culture of the worker thread
        /// </summary>
        public string Lang = "";
        /// <summary>
        /// An empty or null Lang leaves the thread's UI culture unchanged.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!String.IsNullOrEmpty(Lang))
            {
                // An invalid culture name is ignored, so the work still runs in the default
                // language.
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Lang);
                }
                catch { }
            }
        }
    }
}
