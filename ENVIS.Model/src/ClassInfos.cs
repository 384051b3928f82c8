/*
 * Resolves XPO class metadata for one main archive type and, when that type derives from
 * SmpSimonMainDBBase, for a fixed set of related archive and set classes, all looked up through
 * the same Session. Callers read the public fields after construction; every field except Main
 * stays null for any other main type.
 */
using System;
using System.Security.Cryptography;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace ENVIS.Model
{
    public class ClassInfos
    {
        public XPClassInfo Main;
        public XPClassInfo U;
        public XPClassInfo I;
        public XPClassInfo P;
        public XPClassInfo f;
        public XPClassInfo Fi;
        public XPClassInfo Flicker;
        public XPClassInfo THD;
        public XPClassInfo Additional;
        public XPClassInfo SimonSet;

        public XPClassInfo DC;
        public XPClassInfo DCMM;

        public ClassInfos(Session session, Type mainType)
        {
            // Main is filled for whatever type is passed in, whether or not the branch below runs.
            Main = session.GetClassInfo(mainType);

            // IsSubclassOf is strict, so passing SmpSimonMainDBBase itself leaves the related
            // fields null.
            if (mainType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
            {
                U = session.GetClassInfo<SmpArchiveMainUDB>();
                I = session.GetClassInfo<SmpArchiveMainIDB>();
                P = session.GetClassInfo<SmpArchiveMainPDB>();
                f = session.GetClassInfo<SmpArchiveMainfDB>();
                Fi = session.GetClassInfo<SmpArchiveMainFiDB>();
                Flicker = session.GetClassInfo<SmpArchiveMainFlickerDB>();
                THD = session.GetClassInfo<SmpArchiveMainTHDDB>();
                Additional = session.GetClassInfo<SmpArchiveMainAdditionalDB>();
                SimonSet = session.GetClassInfo<SIMONSetDB>();

                DC = session.GetClassInfo<SmpArchiveMainDCDB>();
                DCMM = session.GetClassInfo<SmpArchiveMainDCMMDB>();
            }
        }

    }
}
