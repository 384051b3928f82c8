/*
 * Builds a three-level tree in which an ObjectT holds IdentifyT entries and each IdentifyT holds
 * RecordT entries. Each level wraps a database object and an optional XmlNode. The public Add
 * methods return the existing entry when an equal object is already listed. Otherwise they link
 * the new object to its parent, wrap it and store it. The internal AddI methods skip that
 * duplicate search and always append.
 */
using System.Collections.Generic;
using System.Xml;
using QUADETOR;

namespace ENVIS.Model
{
    public class ObjectT
    {
        public SmpObjectDB Objekt;
        public XmlNode Node;
        public List<IdentifyT> Idents = new List<IdentifyT>();
        public List<ObjectT> Objs = new List<ObjectT>();

        public ObjectT(SmpObjectDB Objekt)
        {
            this.Objekt = Objekt;
        }

        /// <summary>
        /// Duplicates are found with ident.Equals against each stored Identify, so on a match the
        /// existing wrapper comes back and the passed ident's objekt field is left untouched.
        /// </summary>
        public IdentifyT Add(SmpIdentifyDB ident)
        {
            if (ident == null) return null;
            foreach (IdentifyT i in Idents)
            {
                if (ident.Equals(i.Identify)) return i;
            }
            ident.objekt = Objekt;
            IdentifyT i_new = new IdentifyT(ident);
            Idents.Add(i_new);
            return i_new;
        }

        /// <summary>
        /// Calling this twice with the same ident yields two wrappers for it.
        /// </summary>
        internal IdentifyT AddI(SmpIdentifyDB ident)
        {
            if (ident == null) return null;
            ident.objekt = Objekt;
            IdentifyT i_new = new IdentifyT(ident);
            Idents.Add(i_new);
            return i_new;
        }
    }

    public class IdentifyT
    {
        public SmpIdentifyDB Identify;
        public XmlNode Node;
        public List<RecordT> Records = new List<RecordT>();

        public IdentifyT(SmpIdentifyDB Identify)
        {
            this.Identify = Identify;
        }

        public RecordT Add(SmpMeasNameDB obj, XMLObjectList list)
        {
            if (obj == null) return null;
            foreach (RecordT r in Records)
            {
                if (obj.Equals(r.Record)) return r;
            }
            // Only a record not already present has its Id replaced, by whatever GetFreeID returns
            // for the current Id.
            obj.Id = list.GetFreeID( obj.Id );
            obj.identifyDB = Identify;
            RecordT r_new = new RecordT(obj);
            Records.Add(r_new);
            return r_new;
        }

        internal RecordT AddI(SmpMeasNameDB obj)
        {
            if (obj == null) return null;
            obj.identifyDB = Identify;
            RecordT r_new = new RecordT(obj);
            Records.Add(r_new);
            return r_new;
        }
    }

    public class RecordT
    {
        public SmpMeasNameDB Record;
        public XmlNode Node;

        public RecordT(SmpMeasNameDB Record)
        {
            this.Record = Record;
        }
    }
}
