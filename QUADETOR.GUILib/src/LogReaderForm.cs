/*
 * Loads a timestamped text log into a two-level tree list and lets the user copy, reload, locate,
 * open or delete that file. ShowLog reads the file line by line. A timestamped line after a
 * "[Header]" marker starts a root entry, and later timestamped lines of the same entry become its
 * children. Untimestamped lines hang under the latest child as continuation text. SelectedLogFile,
 * set by ShowLog, is the file all buttons act on. Location cells are tinted by a hash of their
 * text, and Ctrl+C copies the selected rows with their subtrees as tab-separated text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Lib;
using log4net;

namespace QUADETOR.GUILib
{
    public partial class LogReaderForm : XtraForm
    {
        /// <summary>
        /// Logger for errors raised by this form itself, not for the log being displayed.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(LogReaderForm));

        /// <summary>
        /// Path of the file last loaded by ShowLog, used as the target by Open File, Refresh, Open
        /// Folder, Open in Editor and Clear LOG.
        /// </summary>
        private string SelectedLogFile;
        /// <summary>
        /// Last window state seen while not minimized, written by SizeChanged and reapplied by
        /// Activated.
        /// </summary>
        private FormWindowState mState = FormWindowState.Normal;

		/// <summary>
		/// Overwrites the designer captions with localized strings, so it must run after
		/// InitializeComponent has created the controls.
		/// </summary>
		private void Translate()
		{
            Text = global::Resources.GlobalTR.LogReader;
            simpleButton1.Text = global::Resources.GlobalTR.OpenFile;
            simpleButton2.Text = global::Resources.GlobalTR.OpenFolder;
            simpleButton3.Text = global::Resources.GlobalTR.OpenInEditor;
            simpleButton4.Text = global::Resources.GlobalTR.Refresh;
            simpleButtonClear.Text = global::Resources.GlobalTR.ClearLog;

            colThread.Caption = global::Resources.GlobalTR.Thread;
            colTime.Caption = global::Resources.GlobalTR.Time;
            colLocation.Caption = global::Resources.GlobalTR.Location;
            colDescription.Caption = global::Resources.GlobalTR.Description;
            colCnt.Caption = global::Resources.GlobalTR.Count;
            colLevel.Caption = global::Resources.GlobalTR.Level;
        }

		/// <summary>
		/// Shows the file name that LogFnc returns for this form's logger.
		/// </summary>
		public LogReaderForm()
			: this(LogFnc.GetLogRollingFileName(log))
        {
        }
		/// <summary>
		/// When FN does not exist, ShowLog returns at once, leaving the tree empty and
		/// SelectedLogFile unset.
		/// </summary>
		public LogReaderForm(string FN)
        {
            InitializeComponent();
            Translate();

            GuiHelper.AddMinimizeParent(this);
            ShowLog(FN);
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Starts the dialog in the folder of the file currently shown.
            openFileDialog1.InitialDirectory = Path.GetDirectoryName(SelectedLogFile);
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ShowLog(openFileDialog1.FileName);
            }
            openFileDialog1.Dispose();
        }

        /// <summary>
        /// Rebuilds the whole tree from FN, setting the Cnt of each root to its number of child
        /// entries. Any failure outside the per-line handling is only logged.
        /// </summary>
        public void ShowLog(string FN)
        {
            try
            {
                if (!File.Exists(FN))
                    return;

                SelectedLogFile = FN;
                simpleButtonClear.Enabled = true;
                // FileShare.ReadWrite allows the file to be read while another handle still has it
                // open for writing.
                Stream s = File.Open(FN, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(s, Encoding.Default);
                string line;
                string FN2;
                // Keeps the last parsed timestamp, which is reused for rows built from lines that
                // fail to parse.
                DateTime LogEntryTime = DateTime.Now;
                bool NewGroup = false;
                int LogEntryCount = 0;
                int indexA, indexB;
                TreeListNode LogEntryStartLineNode = null;
                TreeListNode LogEntryAdditionalLinesNode = null;
                string locationString;
                string threadString;
                string levelString;
                string descriptionString;
                treeList1.BeginUpdate();
                treeList1.ClearNodes();
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    NewGroup = false;
                    if (!string.IsNullOrEmpty(line))
                    {
                        try
                        {
                            line = line.Replace("[Footer]", "");  // remove the "[Footer]" at the end of each log entry and the end of logging

                            if (line.Contains("[Header]"))   // a "[Header]" in the log string means a new log entry
                                NewGroup = true;

                            line = line.Replace("[Header]", "");
                            // A line that held nothing but markers adds no row.
                            if (string.IsNullOrEmpty(line))
                                continue;

                            // Fixed separators at 4, 7, 10, 13, 16 and 19 match the "yyyy-MM-dd
                            // HH:mm:ss,fff" prefix that the next lines cut out as the first 23
                            // characters.
                            if (line.Length > 20 && line[4] == '-' && line[7] == '-' && line[10] == ' ' && line[13] == ':' && line[16] == ':' && line[19] == ',') // this is first line of a log entry
                            {
                                FN2 = line.Substring(0, 23);
                                LogEntryTime = DateTime.ParseExact(FN2, "yyyy-MM-dd HH:mm:ss,fff", null);

                                // The thread is the text inside the first bracket pair after the
                                // timestamp. If no bracket is found, Substring throws and the line
                                // goes to the catch path.
                                indexA = line.IndexOf('[', 23);
                                indexB = line.IndexOf(']', indexA + 1);
                                threadString = line.Substring(indexA + 1, indexB - indexA - 1);

                                levelString = null;
                                // The level is whatever lies between the timestamp and '['. With
                                // only one character there, for example a single space at index 23
                                // and '[' at 24, the level stays null.
                                if ((indexA - 23) > 1)
                                    levelString = line.Substring(23, indexA - 23).Trim();

                                // For "...[7] Foo.Bar - text", the location is "Foo.Bar", the word
                                // after the first space following ']', and the description is "-
                                // text", everything after the next space.
                                indexA = line.IndexOf(' ', indexB + 1);
                                indexB = line.IndexOf(' ', indexA + 1);
                                locationString = line.Substring(indexA + 1, indexB - indexA - 1);
                                descriptionString = line.Substring(indexB + 1);

                                // The first parsed line of the file also starts a root, even
                                // without a header. The finished entry's child count is written
                                // before the new root is made.
                                if (NewGroup || LogEntryStartLineNode == null)
                                {
                                    if (LogEntryStartLineNode != null)
                                        LogEntryStartLineNode.SetValue("Cnt", LogEntryCount);
                                    LogEntryStartLineNode = treeList1.AppendNode(new object[] { LogEntryTime, 0, levelString, threadString, locationString, descriptionString }, null);
                                    LogEntryAdditionalLinesNode = null;
                                    LogEntryCount = 0;
                                }
                                else
                                {
                                    // When the previous child already has continuation lines, an
                                    // empty row closes them off before the next child is added.
                                    if (LogEntryAdditionalLinesNode != null && LogEntryAdditionalLinesNode.Nodes.Count > 0)
                                    {
                                        treeList1.AppendNode(new object[] { null, null, null, null, null, null }, LogEntryAdditionalLinesNode);
                                    }
                                    // This row becomes the parent for the continuation lines that
                                    // follow.
                                    LogEntryAdditionalLinesNode = treeList1.AppendNode(new object[] { LogEntryTime, null, levelString, threadString, locationString, descriptionString }, LogEntryStartLineNode);
                                    LogEntryCount++;
                                }
                            }
                            else  // this is additional line of the previous log entry
                            {
                                // Continuation lines go under the latest child or, if the entry
                                // has none yet, under its root.
                                if (LogEntryAdditionalLinesNode == null) // if we have no additional lines use the start line
                                    LogEntryAdditionalLinesNode = LogEntryStartLineNode;

                                treeList1.AppendNode(new object[] { null, null, null, null, null, line }, LogEntryAdditionalLinesNode);
                            }
                        }
                        catch (Exception ex) // we can not parse the string, add it anyway
                        {
                            // The line is still shown, marked "Can not parse line" in Location,
                            // which the cell painter colors red. It follows the same root or child
                            // placement as a parsed line, so no text is lost.
                            LogFnc.LogDebug(ex);
                            try
                            {
                                if (NewGroup || LogEntryStartLineNode == null)
                                {
                                    if (LogEntryStartLineNode != null)
                                        LogEntryStartLineNode.SetValue("Cnt", LogEntryCount);
                                    LogEntryStartLineNode = treeList1.AppendNode(new object[] { LogEntryTime, 0, null, null, "Can not parse line", line }, null);
                                    LogEntryAdditionalLinesNode = null;
                                    LogEntryCount = 0;
                                }
                                else
                                {
                                    if (LogEntryAdditionalLinesNode != null)
                                        treeList1.AppendNode(new object[] { null, null, null, null, "Can not parse line", line }, LogEntryAdditionalLinesNode);
                                    else
                                        LogEntryAdditionalLinesNode = treeList1.AppendNode(new object[] { LogEntryTime, 0, null, null, "Can not parse line", line }, LogEntryStartLineNode);
                                    LogEntryCount++;
                                }
                            }
                            catch (Exception ex2)
                            {
                                LogFnc.LogDebug(ex2);
                            }
                        }
                    }
                }
                // The last entry never meets a following header, so its count is written here.
                if (LogEntryStartLineNode != null)
                    LogEntryStartLineNode.SetValue("Cnt", LogEntryCount);
                treeList1.BestFitColumns();
                treeList1.EndUpdate();
                sr.Close();
                sr.Dispose();
                s.Close();
                s.Dispose();
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Equal location strings always get the same pale color, which makes rows from one
            // source easy to spot.
            if (e.Column.FieldName == "Location")
            {
                uint iR = 0;
                uint iB = 1;
                uint iG = 2;

                // Red uses the sum of the character codes, while green and blue use products
                // seeded with 2 and 1, allowed to wrap around in uint.
                for (int i = 0; i < e.CellText.Length; i++)
                {
                    iR += (uint)e.CellText[i];
                    iB *= (uint)e.CellText[i];
                    iG *= (uint)e.CellText[i];
                }

                // Each channel is 255 minus a value below 100, so it stays within 156 to 255. For
                // "AB" (65, 66), the sum is 131 and red is 224, the green product is 8580 and
                // green is 175, and the blue product is 4290 and blue is 165.
                Color c = Color.FromArgb(255 - (int)(iR % 100), 255 - (int)(iG % 100), 255 - (int)(iB % 100));
                if (e.CellText == "Can not parse line")
                    c = Color.Red;

                e.Appearance.BackColor = c;
            }

            // Runs for every column, after the Location tint has been set.
            e.Appearance.BackColor = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, e.Appearance.BackColor);
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // ctrl+C -> copy the lines
            if (e.KeyData == (Keys.C | Keys.Control))
            {
                try
                {
                    // AddNodeString copies whole subtrees, so any selected node whose ancestor is
                    // also selected is dropped first to avoid copying its text twice.
                    if (treeList1.Selection.Count > 0)
                    {
                        string s = "";
                        TreeListMultiSelection selection = treeList1.Selection;

                        int i, j;

                        // first remove the same parents first
                        for (i = 0; i < selection.Count; i++) // for all selected nodes
                        {
                            TreeListNode sn = selection[i]; // selected node

                            if (sn.HasChildren)
                            {
                                for (j = 0; j < selection.Count; j++) // for all selected nodes
                                {
                                    if (selection[j].HasAsParent(sn))
                                    {
                                        // Removing an entry before index i shifts the current node
                                        // down one place. Decrementing i keeps the outer loop on
                                        // the same node.
                                        if (j < i)
                                            i--;
                                        selection.RemoveAt(j);
                                        // Stepping j back re-examines the entry that moved into
                                        // the removed slot.
                                        j--;
                                    }
                                }
                            }
                        }

                        foreach (TreeListNode node in selection)
                        {
                            AddNodeString(ref s, node);
                        }
                        Clipboard.SetText(s);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }


        /// <summary>
        /// Appends each non-null Time, Level, Thread, Location and Description value followed by a
        /// tab, ends the row with CRLF, then recurses depth-first into the children. Cnt is not
        /// copied, and a blank separator row yields just CRLF.
        /// </summary>
        private void AddNodeString(ref string s, TreeListNode n)
        {
            object o;

            o = n.GetValue("Time");
            if (o != null)
                s += o.ToString() + "\t";

			o = n.GetValue("Level");
			if (o != null)
				s += o.ToString() + "\t";

            o = n.GetValue("Thread");
            if (o != null)
                s += o.ToString() + "\t";

            o = n.GetValue("Location");
            if (o != null)
                s += o.ToString() + "\t";

			o = n.GetValue("Description");
            if (o != null)
                s += o.ToString() + "\t";

            s += "\r\n";

            foreach (TreeListNode an in n.Nodes)
            {
                AddNodeString(ref s, an);
            }
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens Explorer with the current log file selected in its folder.
                Process.Start("explorer", "/select,\"" + SelectedLogFile + "\"");
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing a file path opens it in the program Windows associates with its type.
                Process.Start(SelectedLogFile);
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(ex.Message);
            }
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            ShowLog(SelectedLogFile);
        }
        private void simpleButtonClear_Click(object sender, EventArgs e)
        {
            ClearLog();
        }

        /// <summary>
        /// After a Yes answer the file is deleted and the tree emptied. The clear button stays
        /// disabled until ShowLog loads an existing file again.
        /// </summary>
        private void ClearLog()
        {
            try
            {
                LogFnc.GetLogRollingFileName(log);
                string DoYouReallyWantToClearLOGFile = string.Format(global::Resources.GlobalTR.DoYouReallyWantToClearLOGFile0, SelectedLogFile);
                if (AdvancedMessageBox.Show(this, DoYouReallyWantToClearLOGFile, global::Resources.GlobalTR.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    return;

                File.Delete(SelectedLogFile);

                simpleButtonClear.Enabled = false;
                treeList1.ClearNodes();
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(this, global::Resources.GlobalTR.LogCanTBeClearedBecauseSomeUnhandledException + ":\r\n" + ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error("Error - ClearLog", ex);
                return;
            }
        }

        private void LogReaderForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Runs after the form has closed. Errors are only logged.
                Dispose();
                GC.Collect();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void LogReaderForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so Escape reaches this handler even while the tree
            // list has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

		private void LogReaderForm_Activated(object sender, EventArgs e)
		{
			// Restoring from minimized brings back Normal or Maximized, whichever was last
			// recorded.
			WindowState = mState;
		}

		private void LogReaderForm_SizeChanged(object sender, EventArgs e)
		{
			// Minimized is never stored, so Activated cannot leave the window minimized.
			if (this.WindowState != FormWindowState.Minimized)
			{
				mState = this.WindowState;
			}
		}
	}
}
