/*
 * Pairs an ArchDescriptionDB with a list of PropertyDescEx; the constructor stores both references
 * as passed, so the list is shared with the caller.
 */
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public class ArchProps
    {
        public ArchDescriptionDB arch;
        public List<PropertyDescEx> Props;
        public ArchProps(ArchDescriptionDB arch, List<PropertyDescEx> Props)
        {
            this.arch = arch; this.Props = Props;
        }
    }
}
