/*
 * Turns strings of the form "<source number>.<name>" into property descriptors and records which
 * source numbers are used. A name beginning with "Cfg." maps to a ConfigBase field read from that
 * source's Cfg; any other name becomes a virtual property evaluated through a per-source
 * descriptor array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Types;
using QUADETOR.Lib;

namespace ENVIS.Model
{
    public class SourceProp : PropDesc
    {
        FieldInfo fiCfg;

        private SourceProp(string name, int srcID, Type retType)
        {
            id = srcID;
            UserName = name;
            this.retType = retType;
        }

        public static SourceProp FromString(string str, bool fl, ref HashSet<int> usedSrcs)
        {
            if (str != null && str.Length > 2)
            {
                // In strings longer than 11 characters the dot is sought only among the first 11,
                // leaving room for a 10-digit number plus the dot; e.g. "12.Voltage" gives ind 2.
                int ind = (str.Length > 11) ? str.IndexOf('.', 0, 11) : str.IndexOf('.');
                if (ind > 0)
                {
                    int src = -1;
                    // The prefix must parse as a non-negative int; e.g. "12.Voltage" yields src 12
                    // and name "Voltage".
                    if (int.TryParse(str.Remove(ind), out src) && src >= 0)
                    {
                        string name = str.Remove(0, ind + 1);
                        if (name.StartsWith("Cfg."))
                        {
                            name = name.Remove(0, 4);
                            FieldInfo fi = typeof(ConfigBase).GetField(name);
                            // Config-backed names are not added to usedSrcs.
                            if (fi == null)
                            {
                                return null;
                            }
                            return new SourceProp(name, src, fi.FieldType) { fiCfg = fi };
                        }
                        else
                        {
                            // Names containing either status-flags text are typed as string; all
                            // others are float when fl is set, else double.
                            Type retType = name.Contains("Status_Measurement_Flags")|| name.Contains("Status_Flags") ? typeof(String) : fl ? typeof(float) : typeof(double);

                            // usedSrcs is passed by ref so it can be created here on first use.
                            if (usedSrcs == null)
                            {
                                usedSrcs = new HashSet<int>();
                            }
                            usedSrcs.Add(src);

                            return new SourceProp(name, src, retType);
                        }
                    }
                }
            }
            return null;
        }
        public override GetVal GetMSILVal(UniTypeDescription typeDesc, int index)
        {
            if (fiCfg != null)
            {
                return new CfgSrcVal(fiCfg, typeDesc.srcFld, id);
            }
            else
            {
                // vindex is the position of the new entry in VirtProps, and the emitted code uses
                // it to index the descFld array; each call appends another entry, so calling twice
                // for one property adds two. The index parameter is not used.
                int vindex = typeDesc.VirtProps.Count;
                typeDesc.VirtProps.Add(new SrcProp() { srcID = id, Name = this.UserName, isObj = retType == typeof(string) });

                return new VPropVal(typeDesc.descFld, typeDesc.srcFld, vindex, id);
            }
        }
    }
}
