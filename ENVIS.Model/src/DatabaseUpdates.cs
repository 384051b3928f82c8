/*
 * Records one applied database update as a persisted row holding a four-part version and the time
 * it was applied. The version comes either from a Version value or from the assembly that defines
 * a given type. The version property joins or splits the four integer columns, and key is
 * generated by XPO.
 */
using System;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    public class DatabaseUpdates : XPLiteObject
    {

        public DatabaseUpdates(Version version, DateTime TimeOfUpdate, Session session)
            : base(session)
        {
            Build = version.Build;
            Major = version.Major;
            Minor = version.Minor;
            Revision = version.Revision;
            this.TimeOfUpdate = TimeOfUpdate;
        }

        public DatabaseUpdates(Type typ, DateTime TimeOfUpdate, Session session) : base(session)
        {
            // Reads the version of the assembly in which typ is defined.
            Version version = System.Reflection.Assembly.GetAssembly(typ).GetName().Version;
            Build = version.Build;
            Major = version.Major;
            Minor = version.Minor;
            Revision = version.Revision;
            this.TimeOfUpdate = TimeOfUpdate;
        }
        public DatabaseUpdates(Session session) : base(session) { }
        public Version version { 
            // Builds a new Version from the four stored columns on every read.
            get { return new Version(Major, Minor, Build, Revision); }
            set 
            { 
                // A null version is ignored, so the stored components keep their old values.
                if(value!=null)
                {
                    Major = value.Major;
                    Minor = value.Minor;
                    Build = value.Build;
                    Revision = value.Revision;
                }
            }
        }
        public DateTime TimeOfUpdate;
        public int Build;
        public int Major;
        public int Minor;
        public int Revision;
        [Key(true)]
        public int key;
    
    }
}
