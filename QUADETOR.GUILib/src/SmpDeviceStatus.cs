/*
 * Shows, for one device, the state of each of its archives in a column of navigation groups, each
 * holding one archive panel, with an error and refresh status bar below them. The constructor
 * hides groups for archive types the identified device lacks and renames the rest. It then starts
 * a background worker that reads extended information for each listed archive through the
 * GetAdvancedArchiveInformation delegate. Results come back as progress messages, and
 * bw_ProgressChanged routes each one to the panel for its archive type. The Refresh button repeats
 * the whole cycle.
 */
using DevExpress.LookAndFeel.Helpers;
using DevExpress.XtraEditors;
using Meziantou.Framework.Win32;
using Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class SmpDeviceStatus : XtraUserControl
    {
        QUADETOR.Communication.IQuadetorDeviceOperations DeviceProvider;
        public QUADETOR.Types.Delegates.DelegateGetAdvancedArchiveInformation GetAdvancedArchiveInformation;
        /// <summary>
        /// Passed, with the DeviceManager's encryptM, to every GetAdvancedArchiveInformation call
        /// made by the worker.
        /// </summary>
        QUADETOR.Communication.DeviceUrl deviceUrl;
        /// <summary>
        /// Archive list rebuilt from the device identification on each update; the worker iterates
        /// its list from another thread.
        /// </summary>
        QUADETOR.Types.ArchiveList Alis;
        /// <summary>
        /// Holds only the most recently started worker, so the Disposed handler can cancel only
        /// that one.
        /// </summary>
        System.ComponentModel.BackgroundWorker bw;
        



        QUADETOR.Lib.DeviceManager devM;
        private QUADETOR.Structures.SMP.SmpStatus Status;

        /// <summary>
        /// Sets captions from the GlobalTR resources; UpdateValues later overwrites group captions
        /// with archive names whenever the device identification is present.
        /// </summary>
        private void Translate()
        {
            bar3.Text = GlobalTR.StatusBar;
            bRefresh.Caption = GlobalTR.Refresh;
            nbHDO.Caption = GlobalTR.RCS;
            nbLog.Caption = GlobalTR.Log;
            nbMProfil.Caption = GlobalTR.MProfile;
            nbPmax.Caption = GlobalTR.Pmax;
            nbPQEvent.Caption = GlobalTR.PQVoltageEvents;
            nbPQHalfWave.Caption = GlobalTR.PQTrend;
            nbPQMain.Caption = GlobalTR.PQMain;
            nbPQWave.Caption = GlobalTR.PQOscillogram;
            nbSProfile.Caption = GlobalTR.SProfile;

            tsUpdating.Caption = GlobalTR.Updating;
        }

        public SmpDeviceStatus()
        {
            InitializeComponent();
            Translate();
        }
        /// <summary>
        /// Chains to the parameterless constructor first so that the controls exist. devM must be
        /// stored before UpdateValues, which reads devM.ident and devM.encryptM.
        /// </summary>
        public SmpDeviceStatus(QUADETOR.Lib.DeviceManager devM)
            : this()
        {
            this.devM = devM;
            this.DeviceProvider = devM.devOp;
            this.deviceUrl = devM.deviceUrl;
            this.Disposed += SmpDeviceStatus_Disposed;
            UpdateValues();
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending; the worker checks it after each archive read,
        /// so a read in progress still finishes. Any exception here is swallowed.
        /// </summary>
        private void SmpDeviceStatus_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (bw != null && bw.IsBusy)
                {
                    bw.CancelAsync();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Just Update Values neccessary
        /// </summary>
        public void UpdateValues()
        {
            // Message code 90 clears this caption once a pass ends, so it is set again at the
            // start of each pass.
            tsUpdating.Caption = GlobalTR.Updating;
            QUADETOR.Structures.SMP.SmpIdentify ident = this.devM.ident;
            if (ident != null)
            {
                // Array position is the archive number given to GetByNumber, e.g. index 3 is the
                // Log group. Reordering this array changes which group each archive's visibility
                // and caption land on.
                DevExpress.XtraNavBar.NavBarGroup[] ag = new DevExpress.XtraNavBar.NavBarGroup[] { nbMain, nbSProfile, nbMProfil, nbLog, 
                                                                                                nbPQMain, nbPQEvent, nbJaltaro, nbPmax, nbPQWave, nbPQHalfWave,nbHDO,nbGO };
                
                this.Alis = new QUADETOR.Types.ArchiveList(ident.Identifycation);

                QUADETOR.Types.ArchiveDescription ad;
                for (int x = 0; x <= 11; x++)
                {
                    ad = Alis.GetByNumber(x);
                    // A group is hidden when the archive at its position has type None; otherwise
                    // its caption becomes that archive's name.
                    ag[x].Visible = (ad.ArchiveType != QUADETOR.Types.EArchiveType.None);
                    ag[x].Caption = ad.ArchiveName;
                }
            }

            // If the identification is null, the list from an earlier update is reused; with no
            // list ever built, no worker starts and the Updating caption stays.
            if (Alis != null)
            {
                // A new worker is made on every call. An earlier worker still running is not
                // cancelled and keeps reporting into the same panels.
                bw = new System.ComponentModel.BackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                bw.RunWorkerAsync();
            }

        }

        void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                QUADETOR.Types.CAdvancedArchiveInformation aai = null;
                System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
                // Reads run one archive at a time, in list order. Each result is posted with
                // progress code 0, tagged with the archive type it was requested for.
                for (int x = 0; x < Alis.list.Count; x++)
                {
                    // GetAdvancedArchiveInformation must be assigned before UpdateValues runs.
                    // Otherwise every Invoke throws; a failed read reports null, which refreshes
                    // only the error caption, and the loop goes on to the next archive.
                    try
                    {
                        aai = GetAdvancedArchiveInformation.Invoke(deviceUrl, (int)Alis.list[x].ArchiveType, this.devM.encryptM);
                        aai.Archive = Alis.list[x].ArchiveType;
                        worker.ReportProgress(0, aai);
                    }
                    catch (Exception)
                    {
                        worker.ReportProgress(0, null);
                    }
                    if (worker.CancellationPending)
                        break;
                }
                // Code 90 is posted after the loop ends, whether it ran to the end or stopped on
                // cancellation.
                worker.ReportProgress(90, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ProgressChanged is raised through the synchronization context captured by
        /// RunWorkerAsync, which is why the panels and captions are touched here and not in
        /// bw_DoWork.
        /// </summary>
        void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
            // The progress value works as a message code. 0 carries one
            // CAdvancedArchiveInformation (null when its read failed), 90 means the loop has ended, and 100 carries an
            // SmpStatus. Code 0 updates the error caption and then falls through to the switch
            // below.
            if (e.ProgressPercentage == 0)
            {
                // The code shown is devM.errCode as it stands when this message is handled, not
                // when the read happened.
                string err = GlobalTR.ErrorCode + ": ";
                err += this.devM.errCode.ToString();
                tsError.Caption = err;
            }
            if (e.ProgressPercentage == 90)
            {
                tsUpdating.Caption = "";
                return;
            }
            if (e.ProgressPercentage == 100)
            {
                QUADETOR.Structures.SMP.SmpStatus status = e.UserState as QUADETOR.Structures.SMP.SmpStatus;
            

                // A null status marks every listed panel as unreadable and skips the error text.
                if (status == null)
                {
                    main.CantRead();
                    jaltaro.CantRead();
                    Log.CantRead();
                    pqmain.CantRead();
                    SProfile.CantRead();
                    MProfile.CantRead();
                    PQevent.CantRead();
                    pmax.CantRead();
                    PQWave.CantRead();
                    PQHalfWave.CantRead();
                    return;
                }

                // Builds a list of names, one for each set bit that has a name. For example,
                // ErrCode 6 sets bits 2 and 4, giving "<ErrorCode>: <Config>, <Calibration>, ".
                // The trailing ", " is then cut and " (6)" appended. With ErrCode 0 the text ends
                // in ": ", which is kept, giving "<ErrorCode>:  (0)".
                string err = GlobalTR.ErrorCode + ": ";
                if ((status.ErrCode & 1) != 0)
                    err = err ?? "";
                if ((status.ErrCode & 2) != 0)
                    err = err + GlobalTR.Config + ", ";
                if ((status.ErrCode & 4) != 0)
                    err = err + GlobalTR.Calibration + ", ";
                if ((status.ErrCode & 8) != 0)
                    err = err ?? "";
                if ((status.ErrCode & 16) != 0)
                    err = err + GlobalTR.Time + ", ";
                if ((status.ErrCode & 32) != 0)
                    err = err ?? "";
                if ((status.ErrCode & 64) != 0)
                    err = err ?? "";
                if ((status.ErrCode & 128) != 0)
                    err = err + GlobalTR.CRCInArchive + ", ";
                //vymzani posledniho "carka a zda se"
                if (err.Length > 2 && err[err.Length - 2] == ',')
                    err = err.Remove(err.Length - 2);
                err += " (" + status.ErrCode.ToString() + ")";
                tsError.Caption = err;

                // Each panel receives its archive's current record number, maximum record count,
                // last record time and start time from the status.
                main.Popis(status.MainCurRecNo, status.MainMaxRecs, status.MainLastRecTime, status.MainStartRecTime);


                jaltaro.Popis(status.JaltaroCurRec, status.JaltaroMaxRec, status.JaltaroLastRecTime, status.JaltaroStartRecTime);


                Log.Popis(status.LogCurRec, status.LogMaxRec, status.LogLastRecTime, status.LogStartRecTime);


                pqmain.Popis(status.PQMainCurRec, status.PQMainMaxRec, status.PQMainLastRecTime, status.PQMainStartRecTime);


                SProfile.Popis(status.S_ProfileCurRec, status.S_ProfileMaxRec, status.S_ProfileLastRecTime, status.S_ProfileStartRecTime);


                MProfile.Popis(status.M_ProfileCurRec, status.M_ProfileMaxRec, status.M_ProfileLastRecTime, status.M_ProfileStartRecTime);


                PQevent.Popis(status.PQEventCurRec, status.PQEventMaxRec, status.PQEventLastRecTime, status.PQEventStartRecTime);


                pmax.Popis(status.PMaxCurRec, status.PMaxMaxRec, status.PMaxLastRecTime, status.PMaxStartRecTime);


                PQWave.Popis(status.PQeventWaveCurRec, status.PQeventWaveMaxRec, status.PQeventWaveLastRecTime, status.PQeventWaveStartRecTime);


                PQHalfWave.Popis(status.PQeventHalfWaveCurRec, status.PQeventHalfWaveMaxRec, status.PQeventHalfWaveLastRecTime, status.PQeventHalfWaveStartRecTime);


                hdo.Popis(status.HDOCurRec, status.HDOMaxRec, status.HDOLastRecTime, status.HDOStartRecTime);


                return;
            }


            // Reached only for code 0. The switch picks the panel by the Archive field set in
            // bw_DoWork; a type with no case leaves every panel unchanged.
            QUADETOR.Types.CAdvancedArchiveInformation AAI = e.UserState as QUADETOR.Types.CAdvancedArchiveInformation;
            switch (AAI.Archive)
            {
                case QUADETOR.Types.EArchiveType.Main:
                    main.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.ProfileSector:
                    SProfile.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.ProfileSlave:
                    MProfile.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.Log:
                    Log.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.PQ:
                    pqmain.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.PQevent:
                    PQevent.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.Jaltaro:
                    jaltaro.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.Pmax:
                    pmax.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.HurmonicWave:
                    PQWave.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.HurmonicHalfWave:
                    PQHalfWave.ArchiveInformation(AAI);
                    break;
                case QUADETOR.Types.EArchiveType.PPS:
                    hdo.ArchiveInformation(AAI);
                    break;
                case Types.EArchiveType.PPS2:
                    go.ArchiveInformation(AAI);
                    break;
            }
            }
            catch (Exception)
            {
            }
        }

        #region Bar
        private void barStaticItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Runs the full update again: group visibility, captions and a new background read of
        /// every archive.
        /// </summary>
        private void bRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpdateValues();
        }
        #endregion

        private void main_Load(object sender, EventArgs e)
        {
            
        }
    }
}
