/*
 * Keeps a fixed table of optional features whose on/off state is loaded from RegENVIS when the
 * static list is built. Edits go to Use, while PrevUse holds the last saved state. CancelBetaTable
 * rolls edits back to PrevUse, and SaveBetaTable writes Use out and makes it the new PrevUse.
 * IsEnabled is the lookup by feature name.
 */
using System.Collections.Generic;
using System.Linq;

namespace ENVIS.Model
{
    public class BetaRow
    {
        /// <summary>
        /// Built on first use of the type, and each row's constructor reads its stored flag, so the
        /// table reflects RegENVIS at that moment.
        /// </summary>
        static public List<BetaRow> BetaFncs = new List<BetaRow>()
        {
            new BetaRow("Dashboard3","Dashboard app"),
            new BetaRow("Users&Groups", global::Resources.GlobalTR.AddsUserFoldersAndRolesWithCustomizableFunctionsToSQLBackedProjects),
            new BetaRow("Schematic View", global::Resources.GlobalTR.VisualizeTopologyOfTheMeasuredSystem),
        };
        /// <summary>
        /// The private constructor leaves these three instances as the only State values, so they
        /// are compared by reference; Value 1 marks Enabled.
        /// </summary>
        public class State
        {
            private State(int Value, string Text) { this.Value = Value; this.Text = Text; }
            public int Value;
            private readonly string Text;
            public override string ToString()
            {
                return Text;
            }
            static public readonly State Disabled = new State(0, global::Resources.GlobalTR.Disabled);
            static public readonly State Enabled = new State(1, global::Resources.GlobalTR.Enabled);
            static public readonly State CurrentRun = new State(2, global::Resources.GlobalTR.CurrentRun);
        }
        public virtual State Use { get; set; }
        public virtual string Name { get; set; }
        public string NameT
        {
            get
            {
                if (Name == "Users&Groups")
                    return global::Resources.GlobalTR.UsersFolders;
                return Name;
            }
        }
        public virtual string Description { get; set; }
        protected BetaRow() { }
        public BetaRow(string Name, string Description)
        {
            this.Name = Name;
            this.Description = Description;
            // A stored 1 gives Enabled and any other value gives Disabled, so CurrentRun is never
            // loaded here.
            if (QUADETOR.Lib.RegENVIS.Read("BetaFnc", Name, 0) == 1)
            {
                Use = State.Enabled;
            }
            else
            {
                Use = State.Disabled;
            }
            PrevUse = Use;
        }
        public State PrevUse;

        static public void SaveBetaTable()
        {
            foreach (var bfnc in BetaFncs)
            {
                // CurrentRun has Value 2, so it is stored as 0 and reloads as Disabled.
                QUADETOR.Lib.RegENVIS.writeInt("BetaFnc", bfnc.Name, bfnc.Use.Value == 1 ? 1 : 0);
                bfnc.PrevUse = bfnc.Use;
            }
        }
        static public void CancelBetaTable()
        {
            foreach (var bfnc in BetaFncs)
            {
                bfnc.Use = bfnc.PrevUse;
            }
        }
        static public void DefaultBetaTable()
        {
            foreach (var bfnc in BetaFncs)
            {
                bfnc.Use = State.Disabled;
            }
        }
        static public bool IsEnabled(string Name)
        {
            var bf = BetaFncs.FirstOrDefault(x => x.Name == Name);
            // An unknown name gives false, while CurrentRun counts as on, the same as Enabled.
            if ((bf == null) || (bf.Use == State.Disabled))
            {
                return false;
            }
            return true;
        }
    }
}
