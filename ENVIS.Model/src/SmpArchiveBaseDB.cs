using System;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Data.Filtering;

namespace ENVIS.Model
{
    [NonPersistent]
    public class SmpArchiveBaseDB : SmpArchiveBase
    {
        public static Exception LastLoadException;

        public SmpArchiveBaseDB()
        {
        }

        public SmpArchiveBaseDB(Session session)
            : base(session)
        {
        }

        public SmpArchiveBaseDB(Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo)
            : base(session, cInfo)
        {
        }

        /// <summary>
        /// Returns the default value instead of throwing, both while the session is still loading
        /// objects and when the base lookup fails. The last failure is kept in the shared static
        /// LastLoadException, so concurrent callers overwrite each other's value.
        /// </summary>
        public T GetDelayedPropertyValue<T>(string propertyName)
        {
            T retVal;
            try
            {
                // Skipping the lazy load during object loading avoids a nested load from the
                // session in the middle of materialization.
                if (Session.IsObjectsLoading)
                    return default(T);
                retVal = base.GetDelayedPropertyValue<T>(propertyName);
            }
            catch (Exception e)
            {
                LastLoadException = e;
                retVal = default(T);
            }
            return retVal;
        }
    }
}
