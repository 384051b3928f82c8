/*
 * Persistent actual-data record decoded from a byte structure. It is keyed by measurement name and
 * time and carries a read error count. The parser accepts a short, a medium or a long buffer, and
 * the serializer can append the long form's extra fields. The _NP subclass is the same type marked
 * NonPersistent.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model{
    public class SmlmnAllActDataDB : SmlmnAllActData{
        private SmlmnAllActDataDBKey _key;
        private Byte _readErrorCount;

        public override int GetRecordPeriod(){
            // A read error count up to ReadErrorCountMax means no period limit (int.MaxValue); one
            // above it gives a period of 1.
            if (readErrorCount <= QuadetorStructure.ReadErrorCountMax) return int.MaxValue; //bez omezeni
            else return 1;
        }

        public override DateRange GetDateRange(){
            // The range is a single instant, with start and end both key.Time.
            return new DateRange(key.Time, key.Time);
        }

        public SmlmnConfigDB conf
        {get{return confN as SmlmnConfigDB;}set{confN=value;}}
        /// <summary>
        /// key
        /// </summary>
        [Key, Persistent, QuantityDescript]
        public SmlmnAllActDataDBKey key{get{return _key;}set{_key=value;}}
        /// <summary>
        /// readErrorCount
        /// </summary>
        public Byte readErrorCount{get{return _readErrorCount;}set{_readErrorCount=value;}}

        /// <summary>
        /// The chained constructor parses first, so the time and readErrorCount given here
        /// overwrite any read from a 103-byte buffer.
        /// </summary>
        public SmlmnAllActDataDB(ByteArray structure, SmlmnConfigDB conf, Session session, SmpMeasNameDB measName, DateTime time, Byte readErrorCount):
            this(structure,conf,session,measName){
            this.readErrorCount=readErrorCount;
            _key.Time=time;
        }


        public SmlmnAllActDataDB(ByteArray structure, SmlmnConfigDB conf, Session session, SmpMeasNameDB measName):
            base(session){
            _key.measName = measName;
            this.conf=conf;
            fromByteArray(structure);
        }
        public SmlmnAllActDataDB(Session session):base(session){}
        public override void fromByteArray(ByteArray structure){
            ByteArray.checkNullAndLength(structure,"SmlmnAllActdataDB",90, 94, 103);
            structure.counter=0;
            // Reading restarts at offset 0. A buffer of 94 or more bytes gives the base 94 bytes,
            // otherwise 90. Only a 103-byte buffer carries the tail read below: 94 + 8-byte
            // millisecond time + 1-byte error count = 103.
            base.fromByteArray(structure.read_ByteArray(structure.bytes.Length>=94?94:90));//od verze 4.5.16.1 je nove jeste pole time_ms a readErrorCount
            if(structure.bytes.Length==103){//od 4.5.16.4
                _key.Time = QUADETORTime.milisecondsToTime(structure.read_u64());
                readErrorCount = structure.read_u8();
            }
        }
        public override ByteArray toByteArray(bool extended){
            if(extended){
                // The extended tail has the same order as the tail fromByteArray reads: 8-byte
                // millisecond time, then 1-byte error count.
                ByteArray end = new ByteArray(8+1);
                end.append_u64(QUADETORTime.timeToMiliseconds(_key.Time));//package arrival time in miliseconds used for sorting
                end.append_u8(readErrorCount);
                return base.toByteArray()+end;
            }else
                return base.toByteArray();
        }
    }

    [NonPersistent]
    public class SmlmnAllActDataDB_NP : SmlmnAllActDataDB{
        public SmlmnAllActDataDB_NP(ByteArray structure, SmlmnConfigDB conf, Session session, SmpMeasNameDB measName) :
            base(structure, conf, session, measName){
        }
    }
}
