using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Measurement name and object a weather source is stored under. (XML message payload)
    /// </summary>
    [Serializable]
    public class MnameObject
    {
        // Members as the online service (ENVIS.Online DatabaseExport) and client (ENVIS.Online.Client PNL_DBExport2019) use them.
        public string MName;
        public string MNameAlias;
        public string Object;
        public string ObjectAlias;
        public QUADETOR.Structures.SMP.SmpIdentify SmpIdentify;

        public MnameObject()
        {
        }

        public MnameObject(string mName, string mNameAlias, string obj, string objAlias, QUADETOR.Structures.SMP.SmpIdentify identify)
        {
            MName = mName;
            MNameAlias = mNameAlias;
            Object = obj;
            ObjectAlias = objAlias;
            SmpIdentify = identify;
        }
    }
}
