using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using QUADETOR.ModelFramework;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public class UDescription : XPLiteObject
    {
        [Key(true), Persistent]
        public int Key;

        public string Name, Unit, Group, SubGroup;

        public UDescription(Session s) : base(s) { }
        public UDescription(string Name, string Unit, string Group, string Subgroup, Session s) : this(s)
        {
            this.Name = Name;
            this.Unit = Unit;
            this.Group = Group;
            this.SubGroup = Subgroup;
        }

        public static UDescription SaveToDB(UDescription Description)
        {
            var XPSession = Description.Session;
            // The four conditions are joined with AND, so a match needs all four equal. When none
            // matches, the given object is returned as is, and the method itself saves nothing.
            CriteriaOperator filter = new BinaryOperator("Name", Description.Name);
            filter &= new BinaryOperator("Unit", Description.Unit);
            filter &= new BinaryOperator("Group", Description.Group);
            filter &= new BinaryOperator("SubGroup", Description.SubGroup);
            var a = XPSession.FindObject<UDescription>(filter);
            if (a == null)
            {
                return Description;
            }
            else
            {
                return a;
            }
        }
    }
}
