/*
 * Turns each import difference into a modal question box and maps the pressed button back to a
 * MsgTypeE for the import code. Every public method builds a caption and a detail line and goes
 * through Ask. Ask shows the box on the owner form's thread, using Invoke when it is called from
 * another thread. It returns the choice only after the box has been closed.
 */
using System.Windows.Forms;
using ENVIS.Model;
using QUADETOR.GUILib;
using Resources;

namespace ENVIS.Facade
{
    /// <summary>
    /// Asks the user, over the import's progress window, how to resolve each difference between
    /// the imported groups and users and the stored ones: keep the stored one, take the imported
    /// one, or create a new one. Cancel stops the import.
    /// </summary>
    public class MessagesImport : MessagesImportI
    {
        /// <summary>
        /// Owner of the question boxes. It may be null; the box is then shown without an owner on
        /// the calling thread.
        /// </summary>
        private readonly Form owner;

        public MessagesImport(Form owner)
        {
            this.owner = owner;
        }

        private MsgTypeE Ask(string what, string detail, bool canCreateNew)
        {
            // Set inside the delegate. Invoke waits for the delegate to finish, so on both paths
            // res holds the answer by the time it is returned.
            MsgTypeE res = MsgTypeE.KeepOriginal;
            MethodInvoker ask = delegate ()
            {
                string text = GlobalTR.Difference + ": " + what + "\r\n" + detail;
                using (AdvancedMessageBox box = new AdvancedMessageBox(GlobalTR.Import, text, MessageBoxIcon.Question, false, false,
                    DialogResult.No, GlobalTR.KeepOriginal,
                    DialogResult.Yes, GlobalTR.Changed,
                    canCreateNew ? DialogResult.Retry : DialogResult.None, canCreateNew ? GlobalTR.CreateNew : null,
                    DialogResult.Cancel, GlobalTR.Cancel))
                {
                    switch (box.ShowDialog(owner))
                    {
                        case DialogResult.No: res = MsgTypeE.KeepOriginal; break;
                        case DialogResult.Yes: res = MsgTypeE.Change; break;
                        case DialogResult.Retry: res = MsgTypeE.CreateNew; break;
                        // Cancel, or closing the box any other way, gives the cast value -1, which
                        // is how a stop of the import is passed back.
                        default: res = (MsgTypeE)(-1); break;
                    }
                }
            };
            if (owner != null && owner.InvokeRequired)
                owner.Invoke(ask);
            else
                ask();
            return res;
        }

        /// <summary>
        /// Only the password question passes false. Its third button gets DialogResult.None instead
        /// of Retry, so CreateNew cannot be chosen. The name questions show the detail as old and
        /// new name, e.g. "A / B".
        /// </summary>
        public MsgTypeE UserPasswordDiff(string login) { return Ask(GlobalTR.User + " " + GlobalTR.Password, login, false); }
        public MsgTypeE ConfigNameDiff(string oldName, string newName) { return Ask(GlobalTR.Setting + " " + GlobalTR.Name, oldName + " / " + newName, true); }
        public MsgTypeE ConfigDataDiff(string name) { return Ask(GlobalTR.Setting + " " + GlobalTR.Data, name, true); }
        public MsgTypeE GroupNameDiff(string oldName, string newName) { return Ask(GlobalTR.Group + " " + GlobalTR.Name, oldName + " / " + newName, true); }
        public MsgTypeE GroupRoleDiff(string name) { return Ask(GlobalTR.Group, name, true); }
        public MsgTypeE GroupUserDiff(string name) { return Ask(GlobalTR.Group + " " + GlobalTR.Users, name, true); }
        public MsgTypeE SubgroupDiff(string name) { return Ask(GlobalTR.Groups, name, true); }
        public MsgTypeE GroupConfigDiff(string name) { return Ask(GlobalTR.Group + " " + GlobalTR.Setting, name, true); }
        public MsgTypeE GroupFilterDiff(string name) { return Ask(GlobalTR.Group + " " + GlobalTR.Filter, name, true); }
        public MsgTypeE GroupRecordDiff(string name) { return Ask(GlobalTR.Group + " " + GlobalTR.Record, name, true); }
    }
}
