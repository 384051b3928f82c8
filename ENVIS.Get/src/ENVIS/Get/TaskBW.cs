using QUADETOR.Communication;
using QUADETOR.Lib;

using System;
using System.ComponentModel;

namespace ENVIS.Get
{
    /// <summary>
    /// Background worker that runs one Task. It keeps the job's device, download helper and
    /// progress state.
    /// </summary>
    public class TaskBW : BackgroundWorker
    {
        /// <summary>
        /// Aktualni uloha
        /// </summary>
        public Task t;
        public Manager m;
        /// <summary>
        /// Abstraktni prodstava zarizeni
        /// </summary>
        public DeviceManager devM;
        /// <summary>
        /// Pomocna trida pro stahovani
        /// </summary>
        public DownloadManager dowM;
        /// <summary>
        /// Cas zahajeni stahovani
        /// </summary>
        public DateTime time= DateTime.Now;
        /// <summary>
        /// Console position where this worker's progress line is redrawn.
        /// </summary>
        public int CursorTop;
        public int CursorLeft;

        /// <summary>
        /// Aktulni pocet stazenych paketu
        /// </summary>
        public int ActCnt;

        /// <summary>
        /// Speed text shown in the progress line. It is empty until a speed is computed.
        /// </summary>
        public string Sspeed="";
    }

}
