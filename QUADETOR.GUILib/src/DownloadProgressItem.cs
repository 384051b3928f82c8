using System;
using System.Windows.Forms;
using Resources;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// UserControl representing a single item of progress control with multiple task states.
    /// </summary>
    public partial class DownloadProgressItem : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary> Current download item type. </summary>
        private EDownloadItem _ItemType;

        #endregion Fields

        #region Properties

        /// <summary> Gets / Sets the current download item type. </summary>
        public EDownloadItem ItemType 
        {
            get { return _ItemType; }
            set 
            {
                // The layout is applied before the field is stored, so ItemType still returns the
                // previous type while SetByItemType runs. Assigning the same value again re-runs
                // the layout.
                SetByItemType(value);
                _ItemType = value;
            }
        }

        #endregion Properties

        /// <summary> Translating captions. </summary>
        private void Translate()
        {
            bControlCancel.Text = GlobalTR.Cancel;
            bControlSkip.Text = GlobalTR.SkipArchive;
            gControl.Text = GlobalTR.Control;
            gDownload.Text = GlobalTR.Download;
            gProgress.Text = GlobalTR.Progress;
            gStoreToDB.Text = GlobalTR.StoreToDB;
            gStoreToFile.Text = GlobalTR.StoreToFile;
            // The colon is appended here rather than taken from the translation.
            labelControl1.Text = GlobalTR.Data + ":";
            labelControl10.Text = GlobalTR.StoredData + ":";
            labelControl11.Text = GlobalTR.Data + ":";
            labelControl13.Text = GlobalTR.EstimatedTime + ":";
            labelControl14.Text = GlobalTR.Downloaded + ":";
            labelControl15.Text = GlobalTR.Data + ":";
            labelControl17.Text = GlobalTR.EmptyRecords + ":";
            labelControl19.Text = GlobalTR.BadRecords + ":";
            labelControl2.Text = GlobalTR.StoredData + ":";
            labelControl4.Text = GlobalTR.Error + ":";
            labelControl5.Text = GlobalTR.EstimatedTime + ":";
            labelControl6.Text = GlobalTR.TransferSpeed + ":";
            labelControl9.Text = GlobalTR.EstimatedTime + ":";
            lAtDB.Text = GlobalTR.AlreadyAtDB + ":";
            lProgressOperation.Text = GlobalTR.OperationNone;
        }

        #region Initialization

        /// <summary>
        /// Default constructor for Progress.
        /// </summary>
        public DownloadProgressItem()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because it overwrites the designer captions.
            Translate();
        }

        /// <summary>
        /// Constructor with specified item type.
        /// </summary>
        public DownloadProgressItem(EDownloadItem t)
        {
            InitializeComponent();

            Translate();

            // The type is applied last, once the controls exist and are translated. The default
            // constructor skips this, so there all groups keep their designer layout.
            ItemType = t;
        }

        /// <summary>
        /// States of progress control for parallel work.
        /// </summary>
        public enum EDownloadItem
        {
            /// <summary> General progress evolvement display. </summary>
            Progress,
            /// <summary> Online system data downloading display. </summary>
            Download,
            /// <summary> Storing system data to Database. </summary>
            StoreToDB,
            /// <summary> Storing system data to local storage device. </summary>
            StoreToFile,
            /// <summary> User controls state. </summary>
            Control
        }

        /// <summary>
        /// Setting progress item by selected item type.
        /// </summary>
        public void SetByItemType(EDownloadItem t)
        {
            GroupControl current = null;
            // Every group is hidden first, so only the selected one is ever shown.
            gProgress.Visible = false;
            gDownload.Visible = false;
            gStoreToDB.Visible = false;
            gStoreToFile.Visible = false;
            gControl.Visible = false;

            switch(t)
            {
                case EDownloadItem.Progress:
                    current = gProgress; break;
                case EDownloadItem.Download:
                    current = gDownload; break;
                case EDownloadItem.StoreToDB:
                    current = gStoreToDB; break;
                case EDownloadItem.StoreToFile:
                    current = gStoreToFile; break;
                case EDownloadItem.Control:
                    current = gControl; break;
                default:
                    // Values outside the enum, such as a cast integer, fall back to the progress
                    // group.
                    current = gProgress; break;
            }

            current.Visible = true;
            // The chosen group is moved to the top-left corner whatever its designer position. The
            // control then shrinks to that group plus a 3 px margin on each side; for example,
            // gDownload at 271x144 gives a 277x150 control.
            current.Location = new System.Drawing.Point(3, 3);
            Width = current.Width + 6;
            Height = current.Height + 6;
        }

        #endregion Initialization
    }
}
