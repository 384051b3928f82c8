using QUADETOR.Structures;
using System.Collections.Generic;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                /// <summary>
                /// The EMI meters a universal device carries, as the online service's database settings
                /// (ENVIS.Online DBSettings.AddEMI) list them to make a record for each. Written from that caller:
                /// the reading of the meter list from the device's universal configuration is not in the
                /// sources, so <see cref="it"/> stays empty and no EMI record is added.
                /// </summary>
                public class Emi
                {
                    public UniversalConfigs uniC;
                    public List<EmiArchiveBuilder.Mitem> it = new List<EmiArchiveBuilder.Mitem>();

                    public void Init()
                    {
                    }
                }
            }
        }
    }
}
