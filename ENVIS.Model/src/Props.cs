/*
 * Wraps measurement records and their property descriptors for display. RecInfo numbers a record
 * and collects its property list, while PropRec pairs one property with one record. IDs come from
 * a counter the caller passes by ref, so RecInfo objects built in sequence get consecutive IDs.
 */
using System.Collections.Generic;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public abstract class PropBase
    {
        public abstract string ToStringNum();
    }

    public class PropRec: PropBase
    {
        public RecInfo Record;
        public PropertyDescEx Prop;

        public PropRec(RecInfo Record, PropertyDescEx Prop)
        {
            this.Record = Record;
            this.Prop = Prop;
        }


        public override string ToString()
        {
            // The null-conditional handles a missing SmpMeasNameDB by leaving the parentheses
            // empty, but Record and Prop themselves must not be null.
            return Prop.GetUserNameWithUnit(false, false) + " (" + Record.Record?.ToString() + ")";
        }

        public override string ToStringNum()
        {
            // Gives a compact "name[id]" label, using the RecInfo number in place of the record
            // text.
            return Prop.GetUserName(false, false) + "[" + Record.ID.ToString() + "]";
        }
    }

    public class RecInfo
    {
        public SmpMeasNameDB Record;
        public List<PropertyDescEx> Props;
        public int ID;

        public RecInfo(SmpMeasNameDB Record, ref int ID, UniDataStore uds)
        {
            // Post-increment takes the current counter and advances the caller's variable. For
            // example, a counter of 0 gives ID 0 and leaves the caller holding 1.
            this.ID = ID++;
            this.Record = Record;
            // For uni archives, properties come from the data store for collection 0; for other
            // records they come from the static list for the archive type of collection 0.
            if (Record.identifyDB.IsUniArch)
            {
                Props = new List<PropertyDescEx>();
                foreach (PropDescMulty pdm in uds.GetProperties(Record, 0, null, false))
                    Props.Add(pdm);
            }
            else
            {
                ArchDescriptionDB aDef = new ArchDescriptionDB(0, Record.identifyDB);

                Props = PropertyDescEx.GetProperties(aDef.archType, null);
            }
        }

        public override string ToString()
        {
            return "("+ID.ToString()+")"+Record.ToString();
        }
    }
}
