/*
 * Edits PQDIF export options through a compress checkbox and title, subject and notes text boxes.
 * The constructor builds the controls, then relabels their captions from translation resources;
 * GetSetting copies the control values into a new PQDifSetting, and SetSetting loads one back.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using ENVIS.Facade;
using static PQDif.PQDifExport;
using Resources;
using System.Windows.Forms;

namespace PQDif
{
    public partial class PQDIFSettingPanel : SettingPanel
    {
        private DevExpress.XtraEditors.CheckEdit chkCompress;
        private DevExpress.XtraEditors.TextEdit eTitle;
        private DevExpress.XtraEditors.TextEdit eSubject;
        private DevExpress.XtraEditors.TextEdit eNotes;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lcCompress;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lcTitle;
        private DevExpress.XtraLayout.LayoutControlItem lcSubject;
        private DevExpress.XtraLayout.LayoutControlItem lcNotes;

        /// <summary>
        /// Overwrites the captions set in the designer with translated text, so it must run after
        /// InitializeComponent has created the layout items.
        /// </summary>
        private void Translate()
        {
            lcCompress.Text = GlobalTR.Compress + ":";
            lcTitle.Text = GlobalTR.Title + ":";
            lcSubject.Text = GlobalTR.Subject + ":";
            lcNotes.Text = GlobalTR.Notes + ":";
        }

        public PQDIFSettingPanel()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Builds a fresh object on each call; the panel keeps no reference to it.
        /// </summary>
        public override ENVIS.Model.IExportSetting GetSetting()
        {
            return new PQDifSetting
            {
                Compress = chkCompress.Checked,
                Title = eTitle.Text,
                Subject = eSubject.Text,
                Notes = eNotes.Text
            };
        }

        public override bool SetSetting(ENVIS.Model.IExportSetting setting)
        {
            // Returns false and leaves the controls unchanged when the setting is null or of
            // another export type.
            if (setting is PQDifSetting s)
            {
                chkCompress.Checked = s.Compress;

                eTitle.Text = s.Title;
                eSubject.Text = s.Subject;
                eNotes.Text = s.Notes;

                return true;
            }

            return false;
        }
    }
}
