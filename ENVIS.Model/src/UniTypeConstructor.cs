    /*
     * Assembles one archive row in code and stores it. Each Add call appends a property
     * description to utd and the value's big-endian bytes to ba in the same order, after the time
     * the constructor writes. Finish then validates the description, saves it as an archive
     * definition and appends the row through a UniAppender. All Add calls belong before Finish,
     * since description and bytes match only while they grow together.
     */
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml.Serialization;
    using QUADETOR.Lib;
    using QUADETOR.Lib.Err;
    using QUADETOR.Structures;
    using QUADETOR.Types;
    using DevExpress.Xpo;

    namespace ENVIS.Model
    {

        public class UniTypeConstructor
        {
            public UniTypeDescription utd;
            public SmpMeasNameDB m;
            public UniDataStore ds;
            public Session ses;
            public DateTime t;
            public ByteArray ba;
            public byte ArchiveId;
            public uint period;

            public UniTypeConstructor(SmpMeasNameDB m, UniDataStore ds, Session ses, DateTime time, uint period, EArchiveType at)
            {
                this.m = m;
                this.ds = ds;
                this.ses = ses;
                this.period = period;

                t = time;
                ArchiveId = (byte)at;
                utd = new UniTypeDescription();
                utd.Props = new List<PropDesc>();
                // The row starts with the 8-byte big-endian time that CheckProps counts before the
                // properties; 15000 is only the starting buffer, trimmed in Finish.
                ba = new ByteArray(15000);
                ba.append_DateTime_BE(t);
            }

            public void AddFloat(string UserName, string Unit, string Group, string SubGroup, float val)
            {
                // The 4-byte, big-endian description matches what append_float_BE writes, keeping
                // length and byte order aligned.
                utd.Props.Add(new UniPropDesc(typeof(float), UserName, Unit, Group, SubGroup, 1F, DataTypeEnum.Normal, 0, 0, 4)
                { BigEndian = true });
                ba.append_float_BE(val);
            }
            public void AddDouble(string UserName, string Unit, string Group, string SubGroup, double val)
            {
                utd.Props.Add(new UniPropDesc(typeof(double), UserName, Unit, Group, SubGroup, 1F, DataTypeEnum.Normal, 0, 0, 8) { BigEndian = true });
                ba.append_double_BE(val);
            }
            public void AddDoubleC(string UserName, string Unit, string Group, string SubGroup, double val)
            {
                // Same as AddDouble, but the value is marked as calculated data.
                utd.Props.Add(new UniPropDesc(typeof(double), UserName, Unit, Group, SubGroup, 1F, DataTypeEnum.Calc, 0, 0, 8) { BigEndian = true });
                ba.append_double_BE(val);
            }

            public void AddUniActData(UniversalConfigs uni)
            {
                for (int i = 0; i < uni.lInfoConfig.Count; i++)
                {
                    // Only configs named "Act" are read, and in them only float and double items;
                    // other types add neither description nor bytes, so the two stay aligned.
                    if (uni.lInfoConfig[i].name == "Act")
                    {
                        for (int j = 0; j < uni.lInfoConfig[i].lDataInfo.Count; j++)
                        {
                            UniversalConfigs.InfoData info = uni.lInfoConfig[i].lDataInfo[j];
                            switch (info.typ)
                            {
                                case UniversalConfigs.Etyp.ET_float:
                                    AddFloat(info.name, "", "Act", "", (float)info.val);
                                    break;
                                case UniversalConfigs.Etyp.ET_double:
                                    AddDouble(info.name, "", "Act", "", (double)info.val);
                                    break;
                            }
                        }
                    }
                }
            }
            public void AddUniActElData(UniversalConfigs uni)
            {
                // The last element gets the bare name and the others 1-based suffixes: for +Ai =
                // {10, 20, 30} the row gets +Ai = 30, +Ai1 = 10, +Ai2 = 20, in that order. Null or
                // empty arrays add nothing.
                void Add(double[] v, string name, string unit)
                {
                    if (v == null || v.Length == 0) return;
                    AddDoubleC(name, unit, "T1", "", v[v.Length - 1]);
                    for (int j = 0; j < v.Length - 1; j++)
                        AddDoubleC(name + (j + 1), unit, "T1", "", v[j]);
                }

                int i = uni.GetConfIC("El");
                // The registers are written only when +Ai exists; any other absent register is
                // skipped alone.
                if (uni.GetValue<double[]>(i, "+Ai") != null)
                {
                    Add(uni.GetValue<double[]>(i, "+Ai"), "+Ai", "Wh");
                    Add(uni.GetValue<double[]>(i, "-Ac"), "-Ac", "Wh");
                    Add(uni.GetValue<double[]>(i, "-Ai"), "-Ai", "Wh");
                    Add(uni.GetValue<double[]>(i, "+Ac"), "+Ac", "Wh");
                    Add(uni.GetValue<double[]>(i, "+Ri"), "+Ri", "varh");
                    Add(uni.GetValue<double[]>(i, "+Rc"), "+Rc", "varh");
                    Add(uni.GetValue<double[]>(i, "-Ri"), "-Ri", "varh");
                    Add(uni.GetValue<double[]>(i, "-Rc"), "-Rc", "varh");
                    UniArchiveBase.AddELProps(utd.Props);
                }
            }

            public bool Finish()
            {
                // A property without a type, or a name used twice, returns false before anything
                // is saved.
                if (!utd.CheckProps()) return false;
                bool ret;
                try
                {
                    // Trims the buffer to the bytes written, so the stored row excludes unused
                    // capacity.
                    ba = new ByteArray(ba.bytes, 0, ba.counter);
                    UniArchiveDefinition uad = new UniArchiveDefinition(utd, ses);
                    // The definition SaveArchiveDef returns replaces the local one and is what the
                    // appender uses.
                    uad = ds.SaveArchiveDef(uad);
                    UniAppender uad_ua = new UniAppender(m, uad, ArchiveId, period, ds, ses, 0, true);
                    bool clear;
                    ret = uad_ua.AddRow(ba, out clear);
                    uad_ua.Finish(true);
                }
                catch (Exception e)
                {
                    ret = false;
                    Zapamatuj.LogException(e);
                }
                return ret;
            }
        }

    }
