/*
 * Stores one periodic power-quality summary record under a key of measurement name and time, and
 * exposes its bit-packed status fields as text or number columns tagged with QuantityDescript.
 * Voltage, THD, flicker, unbalance, harmonic and frequency fields each have their own decoding,
 * and a cleared bit or a non-OK counter marks a limit breach. The record's time lives both in the
 * key and in the base's time field. The constructors and toByteArray copy it so the two agree. The
 * configuration sets the record period and may be absent.
 */
using System;
using System.Runtime.InteropServices;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using Resources;
using log4net;
using System.Collections.Generic;
using QUADETOR.Structures.SMP_XML.Archive;

namespace ENVIS.Model{
    /// <summary>
    /// Classa pro uchovani zaznamu PQ
    /// </summary>
    public class SmpArchivePQMainDB : SmpArchivePQMain{
        /// <summary>
        /// Holds the measurement name and the record time.
        /// </summary>
        private SmpArchiveDBKey _key;
        /// <summary>
        /// This may be null, and GetRecordPeriod then falls back to its default.
        /// </summary>
        private SmpConfigsDB _conf;

        /// <summary>
        /// Returns 600 times the interval; with no config or PQ setting, or with interval 0, the
        /// interval is 10, giving 6000.
        /// </summary>
        public override int GetRecordPeriod(){
            if(conf==null || conf.pqSetting==null) return 600*10;//tehdy byl stadrdard 10s
            int interval = conf.pqSetting.TimeInterval;
            if(interval==0)interval=10;
            return 600*interval;
        }

        /// <summary>
        /// A summary record covers one instant, so both ends of the range are the key time.
        /// </summary>
        public override DateRange GetDateRange(){
            return new DateRange(key.Time, key.Time);
        }

        [Key, Persistent, QuantityDescript]
        public SmpArchiveDBKey key{get{return _key;}set{SetPropertyValue("key",ref _key,value);}}
        public SmpConfigsDB conf{get{return _conf;}set{_conf=value;}}

        [QuantityDescript("Flags","")]
        public string flagsc{get{return new FlagsConverter().ConvertToString(flags);}}
        [QuantityDescript("U1","", "U")]
        public string U1c{get{ return ConvertU(U,0);}}
        [QuantityDescript("U2","", "U")]
        public string U2c{get{ return ConvertU(U,1);}}
        [QuantityDescript("U3","", "U")]
        public string U3c{get{ return ConvertU(U,2);}}

        /// <summary>
        /// Each phase uses 2 bits: phase 0 bits 0-1, phase 1 bits 2-3, phase 2 bits 4-5. Example:
        /// b=0x24 gives phase 0 "Under", phase 1 "OK", phase 2 "OK".
        /// </summary>
        private string ConvertU(byte b, int faze){
            // The 2-bit mask keeps the index within 0 to 3, so every byte value maps to a label.
            string[] str={GlobalTR.Under,"95%","OK",GlobalTR.Over};
            return str[(b>>(2*faze))&0x03];
        }

        [QuantityDescript("THD","", "Out of limits")]
        public string THDc{get{
                                  string str = "";
                                  // A cleared bit means that phase was out of limits. For example,
                                  // THD 0x05 leaves only bit 1 cleared and gives "THD2". The
                                  // trailing comma is removed below.
                                  if ((THD & 0x01) == 0) str += "THD1,";
                                  if ((THD & 0x02) == 0) str += "THD2,";
                                  if ((THD & 0x04) == 0) str += "THD3,";
                                  if (str.Length == 0) str = "OK";
                                  else str = str.Remove(str.Length-1);
                                  return str;
                           }}
        [QuantityDescript("Flicker","", "Out of limits")]
        public string flickerc{get{
                                  string str = "";
                                  // Bits 0-2 are Pst per phase and bits 4-6 are Plt per phase,
                                  // while bits 3 and 7 are not checked. For example, 0x77 gives
                                  // "OK" and 0x67 gives "Plt3".
                                  if ((flicker & 0x01) == 0) str += "Pst1,";
                                  if ((flicker & 0x02) == 0) str += "Pst2,";
                                  if ((flicker & 0x04) == 0) str += "Pst3,";
                                  if ((flicker & 0x10) == 0) str += "Plt1,";
                                  if ((flicker & 0x20) == 0) str += "Plt2,";
                                  if ((flicker & 0x40) == 0) str += "Plt3,";
                                  if (str.Length == 0) str = "OK";
                                  else str = str.Remove(str.Length - 1);
                                              return str;
                                          }}
        [QuantityDescript("Unbalance","", "Out of limits")]
        public string unbalancec{get{
                                  // Only the value 2 means within limits.
                                  if(unbalance != 2) return "UNB";
                                        else return "OK";
                                    }}

        [QuantityDescript("HarmU1", "", "Out of limits")]
        public string HarmU1c{get{return HarmToStr(HarmU1);}}
        [QuantityDescript("HarmU2", "", "Out of limits")]
        public string HarmU2c{get{return HarmToStr(HarmU2);}}
        [QuantityDescript("HarmU3", "", "Out of limits")]
        public string HarmU3c{get{return HarmToStr(HarmU3);}}
        public string HarmU4c{get{return HarmToStr(HarmU4);}}

        [QuantityDescript("Frequency","", "Out of limits")]
        public string Freq{get{
                                   // Percentages are shares of all three counters. Example: above
                                   // 3, below 1, always 96 gives "Over: 3%" and "Under: 1%" joined
                                   // by a tab.
                                   int count=f_always+f_below+f_above;
                                   // This also covers all counters being zero, so the percentages
                                   // below never divide by zero.
                                   if(count==f_always)return "OK";
                                   string str="";
                                   if (f_above>0) str += $"{GlobalTR.Over}: {(float)f_above/count*100:0}%";
                                   if (f_below > 0) str += (str == "" ? "" : "\t") + $"{GlobalTR.Under}: {(float)f_below/count*100:0}%";
                                   return str;
                               }}
        [QuantityDescript("f_Total","", "f"),NonPersistent]
        public float fTotalC{get{return f_above+f_below+f_always;}}
        [QuantityDescript("f_Strict", "", "f"), NonPersistent]
        public float f95C { get { return f_usualy; } }
        [QuantityDescript("f_LessStrict", "", "f"), NonPersistent]
        public float f100C { get { return f_always; } }

        [QuantityDescript("HDO_OK","", "HDO Counters")]
        public float
            HDOcompOKC{ get{
                    // Picks the phase with the lowest OK/Total ratio, skipping phases whose total
                    // is 0, and returns that phase's OK count. With strict "<", ties keep the
                    // earlier phase. For example, 90/100, 45/50 and 80/100 give 80. If every total
                    // is 0, the result is 0.
                    float div=float.MaxValue;
                    float div_test;
                    UInt16 HDOcompOK_min=0;
                    if(HDOcompTotal1!=0){
                        HDOcompOK_min = HDOcompOK1;
                        div=(float)HDOcompOK1/HDOcompTotal1;
                    }
                    if(HDOcompTotal2!=0){
                        div_test=(float)HDOcompOK2/HDOcompTotal2;
                        if(div_test<div) {HDOcompOK_min=HDOcompOK2;div=div_test;}
                    }
                    if(HDOcompTotal3!=0){
                        div_test=(float)HDOcompOK3/HDOcompTotal3;
                        if(div_test<div) {HDOcompOK_min=HDOcompOK3;div=div_test;}
                    }
                    return HDOcompOK_min;
                }}
        [QuantityDescript("HDO_Total","", "HDO Counters")]
        public float
            HDOcompTotalC{ get{
                    // Uses the same selection as HDOcompOKC but returns the total, so the two
                    // columns describe the same phase. The example above gives 100.
                    float div=float.MaxValue;
                    float div_test;
                    UInt16 HDOcompTotal_min=0;
                    if(HDOcompTotal1!=0){
                        HDOcompTotal_min = HDOcompTotal1;
                        div=(float)HDOcompOK1/HDOcompTotal1;
                    }
                    if(HDOcompTotal2!=0){
                        div_test=(float)HDOcompOK2/HDOcompTotal2;
                        if(div_test<div) {HDOcompTotal_min=HDOcompTotal2;div=div_test;}
                    }
                    if(HDOcompTotal3!=0){
                        div_test=(float)HDOcompOK3/HDOcompTotal3;
                        if(div_test<div) {HDOcompTotal_min=HDOcompTotal3;div=div_test;}
                    }
                    return HDOcompTotal_min;
                }}

        [QuantityDescript("HDO_OK1","", "HDO Counters")]
        public float HDOcompOK1C{get{return HDOcompOK1;}}
        [QuantityDescript("HDO_OK2","", "HDO Counters")]
        public float HDOcompOK2C{get{return HDOcompOK2;}}
        [QuantityDescript("HDO_OK3","", "HDO Counters")]
        public float HDOcompOK3C{get{return HDOcompOK3;}}
        [QuantityDescript("HDO_Total1","", "HDO Counters")]
        public float HDOcompTotal1C{get{return HDOcompTotal1;}}
        [QuantityDescript("HDO_Total2","", "HDO Counters")]
        public float HDOcompTotal2C{get{return HDOcompTotal2;}}
        [QuantityDescript("HDO_Total3","", "HDO Counters")]
        public float HDOcompTotal3C{get{return HDOcompTotal3;}}

        [QuantityDescript("RVC_Stationary","", "RVC Counters")]
        public float RVC_USC{get{return RVC_US;}}
        [QuantityDescript("RVC_Maximum","", "RVC Counters")]
        public float RVC_UMC{get{return RVC_UM;}}

        /// <summary>
        /// konverze odchylek 32 bitoveho cisla harmonickych do str
        /// </summary>
        /// <param name="harm">32 bitove cislo odchylek pri danych frekvencich</param>
        private string HarmToStr(uint harm){
            // Each bit j stands for harmonic j+2 (bit 0 = 2nd, bit 31 = 33rd); runs of cleared
            // bits are listed as ranges. Example: bits 0-2 cleared gives "2-4.".
            byte start=0;
            // True while inside a run of cleared bits that has not yet been written out.
            bool start_f=false;
            string str = "";
            const int range = 32;
            for (byte j = 0; j < range; j++)
            {
                if (((harm & (1 << j)) == 0) & !start_f) { start_f = true; start = j; }
                if (((harm & (1 << j)) != 0) & start_f) {
                    start_f = false;
                    // A run of one bit prints a single harmonic, so bit 5 alone gives "7.".
                    if (start == j - 1) str += (start + 2).ToString() + ".,";
                    else str += (start + 2).ToString() + "-" + (j + 1).ToString() + ".,";
                }
                // A run still open at the last bit is closed here so it reaches harmonic 33.
                if (j == (range-1) & start_f)
                {
                    // With harm 0 the whole word is one run, giving "2-33."; a run of only bit 31
                    // gives "33.".
                    if (start == j) str+=(start+2).ToString()+".,";
                    else str += (start + 2).ToString() + "-" + (j + 2).ToString() + ".,";
                }
            }
            // With no cleared bits the result is "OK"; otherwise the final comma is dropped,
            // leaving each entry ending in ".".
            if (str.Length == 0) str = "OK";
            else str = str.Remove(str.Length - 1);
            return str;
        }

        /// <summary>
        /// The key time is copied from the time the base parsed from the structure.
        /// </summary>
        public SmpArchivePQMainDB(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) : base(null, structure, session){
            // Here `time` is the value the base just parsed from the structure.
            _key.measName=measName;
            _key.Time=time;
            conf=config;
        }
        public SmpArchivePQMainDB(Session session) : base(session){
            // Keeps the base time in step with the key for records loaded from the database.
            time=_key.Time;
        }

        /// <summary>
        /// Leaves the key at its default and conf null, so GetRecordPeriod returns 6000.
        /// </summary>
        public SmpArchivePQMainDB(){}

        public override ByteArray toByteArray(){
            // Key time is written back first so the serialised time matches the stored key.
            time = _key.Time;
            return base.toByteArray();
        }
    }

    /// <summary>
    /// Shares all parsing and columns with the stored record, but XPO does not map this class to a
    /// table.
    /// </summary>
    [NonPersistent]
    public class SmpArchivePQMainDB_NP : SmpArchivePQMainDB{
        public SmpArchivePQMainDB_NP(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) :
            base(structure, session, measName, config){
        }
    }
}
