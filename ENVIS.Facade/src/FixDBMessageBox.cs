using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Resources;

namespace ENVIS.Facade
{
    /// <summary>
    /// Database check and repair. CheckDB runs the server's consistency check of the current
    /// database; CheckDB2025_1 counts archive packs stored more than once for the same record,
    /// archive and time; CheckDB2025_2 looks for fragmented archive packs (empty ones, and ones
    /// overlapping the next pack of the same record and archive). The dialog shows what was found and repairs it (Fix), lets the caller go
    /// on as it is (Ignore) or stops (Cancel). Repairs need the database in single-user mode, as
    /// the callers set it before checking.
    /// </summary>
    public class FixDBMessageBox : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FixDBMessageBox));

        private const string DuplicatePacks =
            "SELECT COUNT_BIG(*) - COUNT_BIG(DISTINCT CONCAT(keymeasName, '|', keyArchID, '|', CONVERT(varchar(40), keyTime, 121))) FROM dbo.UniArchiveBinPack";
        private const string DeleteDuplicatePacks =
            "WITH d AS (SELECT ROW_NUMBER() OVER (PARTITION BY keymeasName, keyArchID, keyTime ORDER BY [Count] DESC) AS n FROM dbo.UniArchiveBinPack) DELETE FROM d WHERE n > 1";

        private readonly Session session;
        private readonly bool duplicates;
        private readonly bool fragments, ded, mer;
        private readonly Label lblText = new Label();
        private readonly Button btnFix = new Button();
        private readonly Button btnIgnore = new Button();
        private readonly Button btnCancel = new Button();

        /// <summary>Consistency check; true when the server reports no error. errors is the number of reported errors, allocationErrors those about allocation.</summary>
        public static bool CheckDB(Session s, out long allocationErrors, out int errors)
        {
            allocationErrors = 0;
            errors = 0;
            SelectedData sd = s.ExecuteQueryWithMetadata("DBCC CHECKDB WITH NO_INFOMSGS, TABLERESULTS");
            if (sd == null || sd.ResultSet.Length < 2)
                return true;
            // The first result set describes the columns of the second one.
            int errorCol = -1, levelCol = -1;
            for (int i = 0; i < sd.ResultSet[0].Rows.Length; i++)
            {
                string name = sd.ResultSet[0].Rows[i].Values[0] as string;
                if (name == "Error") errorCol = i;
                else if (name == "Level") levelCol = i;
            }
            foreach (SelectStatementResultRow row in sd.ResultSet[1].Rows)
            {
                int level = levelCol < 0 ? 16 : Convert.ToInt32(row.Values[levelCol]);
                if (level < 16)
                    continue;
                errors++;
                // Errors 2500-2599 and 8900-8999 are allocation errors.
                int err = errorCol < 0 ? 0 : Convert.ToInt32(row.Values[errorCol]);
                if ((err >= 2500 && err < 2600) || (err >= 8900 && err < 9000))
                    allocationErrors++;
            }
            return errors == 0;
        }

        /// <summary>Number of archive packs stored more than once (same record, archive and time).</summary>
        public static int CheckDB2025_1(Session s)
        {
            return Convert.ToInt32(s.ExecuteScalar(DuplicatePacks));
        }

        private const string EmptyPacks =
            "SELECT COUNT_BIG(*) FROM dbo.UniArchiveBinPack WHERE [Count] = 0";
        private const string DeleteEmptyPacks =
            "DELETE FROM dbo.UniArchiveBinPack WHERE [Count] = 0";
        private const string OverlappingPacks =
            "SELECT COUNT_BIG(*) FROM (SELECT endTime, LEAD(keyTime) OVER (PARTITION BY keymeasName, keyArchID ORDER BY keyTime) AS nextTime FROM dbo.UniArchiveBinPack) p WHERE p.nextTime < p.endTime";
        private const string DeleteCoveredPacks =
            "DELETE a FROM dbo.UniArchiveBinPack a WHERE EXISTS (SELECT 1 FROM dbo.UniArchiveBinPack b WHERE b.keymeasName = a.keymeasName AND b.keyArchID = a.keyArchID AND b.keyTime <= a.keyTime AND b.endTime >= a.endTime AND b.[Count] > a.[Count])";

        /// <summary>
        /// Whether the fragment checks can run: exists is false on a server older than SQL Server 2016;
        /// ded tells the pack table has the [Count] column (empty fragments), mer that it has endTime (overlapping fragments).
        /// </summary>
        public static void ColsExists(Session s, out bool ded, out bool mer, out bool exists)
        {
            object ver = s.ExecuteScalar("SELECT CONVERT(int, SERVERPROPERTY('ProductMajorVersion'))");
            exists = ver != null && ver != DBNull.Value && Convert.ToInt32(ver) >= 13;
            ded = ColExists(s, "Count");
            mer = ColExists(s, "endTime");
        }

        private static bool ColExists(Session s, string column)
        {
            object r = s.ExecuteScalar("SELECT COL_LENGTH('dbo.UniArchiveBinPack', @p0)", new[] { "p0" }, new object[] { column });
            return r != null && r != DBNull.Value;
        }

        /// <summary>Fragment check; true when no empty (ded) and no overlapping (mer) archive packs are found.</summary>
        public static bool CheckDB2025_2(Session s, bool ded, bool mer)
        {
            if (ded && Convert.ToInt64(s.ExecuteScalar(EmptyPacks)) > 0)
                return false;
            if (mer && Convert.ToInt64(s.ExecuteScalar(OverlappingPacks)) > 0)
                return false;
            return true;
        }

        /// <summary>Dialog after CheckDB found errors.</summary>
        public FixDBMessageBox(Session s, long allocationErrors, int errors, string databaseName, bool canIgnore)
            : this(s, false, string.Format("{0} {1}: {2} {3} ({4})", GlobalTR.DatabaseCheck, databaseName, GlobalTR.Error, errors, allocationErrors), canIgnore)
        {
        }

        /// <summary>Dialog after CheckDB2025_1 found duplicate archive packs.</summary>
        public FixDBMessageBox(Session s, int duplicateCount, string databaseName, bool canIgnore)
            : this(s, true, string.Format("{0} {1}: {2} {3}", GlobalTR.DatabaseCheck, databaseName, GlobalTR.SearchingForDuplicateArchiveDescriptions, duplicateCount), canIgnore)
        {
        }

        /// <summary>Dialog after CheckDB2025_2 found fragmented archive packs.</summary>
        public FixDBMessageBox(Session s, bool ded, bool mer, string databaseName, bool canIgnore)
            : this(s, false, string.Format("{0} {1}: {2}", GlobalTR.DatabaseCheck, databaseName, GlobalTR.FragmentedSegmentsOfTheElectricityMeterArchiveWereFoundDoYouATD), canIgnore)
        {
            fragments = true;
            this.ded = ded;
            this.mer = mer;
        }

        private FixDBMessageBox(Session s, bool duplicates, string text, bool canIgnore)
        {
            session = s;
            this.duplicates = duplicates;
            Text = GlobalTR.DatabaseCheck;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 130);
            lblText.Text = text;
            lblText.Location = new Point(10, 10);
            lblText.Size = new Size(400, 70);
            btnFix.Text = GlobalTR.Fix;
            btnFix.Location = new Point(150, 95);
            btnFix.Click += btnFix_Click;
            btnIgnore.Text = GlobalTR.Ignore;
            btnIgnore.Location = new Point(240, 95);
            btnIgnore.DialogResult = DialogResult.Ignore;
            btnIgnore.Enabled = canIgnore;
            btnCancel.Text = GlobalTR.Cancel;
            btnCancel.Location = new Point(330, 95);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblText, btnFix, btnIgnore, btnCancel });
            CancelButton = btnCancel;
        }

        private void btnFix_Click(object sender, EventArgs e)
        {
            try
            {
                UseWaitCursor = true;
                if (fragments)
                {
                    if (ded)
                        session.ExecuteNonQuery(DeleteEmptyPacks);
                    if (mer)
                        session.ExecuteNonQuery(DeleteCoveredPacks);
                }
                else if (duplicates)
                    session.ExecuteNonQuery(DeleteDuplicatePacks);
                else
                    session.ExecuteNonQuery("DBCC CHECKDB (0, REPAIR_REBUILD) WITH NO_INFOMSGS");
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                log.Error("Database repair failed", ex);
                lblText.Text = ex.Message;
            }
            finally
            {
                UseWaitCursor = false;
            }
        }
    }
}
