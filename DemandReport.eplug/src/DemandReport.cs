/*
 * Holds the demand report's settings and stores them under a key through RegENVIS. Setting keeps
 * its scalar options as integers. It packs its Quants array, one Row per entry, into a single byte
 * blob that Row.ToStream writes and Row.FromStream reads back in the same field order. Each Row
 * pairs a quant (name and unit) with a metric prefix index and symmetric OK and warning limits.
 * The parameterless constructor calls Load(null), which resets every field to its defaults, and
 * both constructors end in base.Load. AvgLen pairs a number of minutes with a display name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DemandReport;

[XmlRoot(Namespace = "DemandReport")]
public class Setting : QUADETOR.GUILib.TT.Reports.PageSetup
{
    public Row[] Quants;

    public int AvgLen;

    public AvgTypeE AvgType;

    public GraphTypeE GraphType;

    public AvgSortingE Sorting;

    public AvgShowE Show;

    public bool ShowZero;

    public bool ShowMD;

    public bool ShowAvg;

    public Setting()
    {
        Load(null);
    }

    public Setting(string key)
    {
        Load(key);
    }

    /// <summary>
    /// Scalar options are stored as ints, with booleans written as 1 or 0, while Show, GraphType
    /// and Sorting are not written here. base.Save runs for every key, including null, in which
    /// case nothing from this class is stored.
    /// </summary>
    public override void Save(string key)
    {
        if (key != null)
        {
            QUADETOR.Lib.RegENVIS.writeInt(key, "AvgType", (int)AvgType);
            QUADETOR.Lib.RegENVIS.writeInt(key, "AvgLen", AvgLen);
            QUADETOR.Lib.RegENVIS.writeInt(key, "ShowZero", (ShowZero ? 1 : 0));
            QUADETOR.Lib.RegENVIS.writeInt(key, "ShowMD", (ShowMD ? 1 : 0));
            QUADETOR.Lib.RegENVIS.writeInt(key, "ShowAvg", (ShowAvg ? 1 : 0));

            // Rows are written back to back with no count, so Load finds the last one by reaching
            // the end of the blob.
            if (Quants != null)
            {
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);

                foreach (Row row in Quants)
                    row.ToStream(bw);

                bw.Flush();
                QUADETOR.Lib.RegENVIS.writeBytes(key, "Quants", ms.ToArray());
            }
        }
        base.Save(key);
    }

    /// <summary>
    /// A null key gives fixed defaults. Otherwise values are read by key, and Show, GraphType and
    /// Sorting are reset to the null-key values because Save never writes them.
    /// </summary>
    public override void Load(string key)
    {
        if (key == null)
        {
            Quants = null;
            AvgLen = 15;

            AvgType = AvgTypeE.Fixed;
            Show = AvgShowE.All;
            GraphType = GraphTypeE.Bar;
            Sorting = AvgSortingE.ByDate;

            ShowZero = true;
            ShowMD = true;
            ShowAvg = true;
        }
        else
        {
            Show = AvgShowE.All;
            GraphType = GraphTypeE.Bar;
            Sorting = AvgSortingE.ByDate;

            // The 1 given for AvgType casts to Fixed, the same as the null-key default.
            AvgType = (AvgTypeE)QUADETOR.Lib.RegENVIS.Read(key, "AvgType", 1);
            AvgLen = QUADETOR.Lib.RegENVIS.Read(key, "AvgLen", 15);

            ShowZero = (QUADETOR.Lib.RegENVIS.Read(key, "ShowZero", 1) != 0);
            ShowMD = (QUADETOR.Lib.RegENVIS.Read(key, "ShowMD", 1) != 0);
            ShowAvg = (QUADETOR.Lib.RegENVIS.Read(key, "ShowAvg", 1) != 0);

            byte[] bytes = QUADETOR.Lib.RegENVIS.Read(key, "Quants", (byte[])null);

            if (bytes != null)
            {
                MemoryStream ms = new MemoryStream(bytes);
                BinaryReader br = new BinaryReader(ms);

                List<Row> ol = new List<Row>();
                // A row that fails to read comes back null and is dropped, so Quants may hold
                // fewer rows than were saved.
                while (ms.Position < ms.Length)
                {
                    Row row = Row.FromStream(br);
                    if (row != null)
                        ol.Add(row);
                }
                // When no Quants blob is read, this line is skipped and Quants keeps whatever
                // value it already had.
                Quants = ol.ToArray();
            }
        }
        base.Load(key);
    }

    public enum AvgShowE
    {
        All,
        CriticalOnly,
        WarningAndCritical
    }

    public enum AvgSortingE
    {
        ByDate,
        CriticalDuration,
        WarningDuration,
        WorstValue
    }

    public enum AvgTypeE
    {
        Floating,
        Fixed,
        Thermal
    }

    public enum GraphTypeE
    {
        Bar,
        Area
    }
}

public class Row
{
    /// <summary>
    /// Metric prefixes indexed by PrefID, where index 3 is a space meaning no prefix and mul gives
    /// the matching power of ten.
    /// </summary>
    public static char[] Prefs = ['n', 'µ', 'm', ' ', 'k', 'M', 'G', 'T'];

    private quant _Quantity;

    public byte PrefID;

    private float _OKHigh;

    private float _WarningHigh;

    public Row()
    {
        PrefID = 3;
    }

    public quant Quantity
    {
        get
        {
            return _Quantity;
        }
        set
        {
            _Quantity = value;
        }
    }

    /// <summary>
    /// Gives the prefix factor, so PrefID 4 ('k') gives 1000, while 3 and any unlisted value give
    /// 1.0.
    /// </summary>
    public double mul
    {
        get
        {
            return PrefID switch
            {
                0 => 1E-09,
                1 => 1E-06,
                2 => 0.001,
                4 => 1000.0,
                5 => 1000000.0,
                6 => 1E+09,
                7 => 1E+12,
                _ => 1.0,
            };
        }
    }

    [XmlIgnore]
    public string Unit
    {
        // For example, PrefID 4 with unit "W" gives "kW", and PrefID 3 gives " W" with a leading
        // space.
        get
        {
            if (_Quantity == null)
                return null;

            return Prefs[PrefID] + _Quantity.Unit;
        }
        // Only the first character is matched, and only PrefID changes, never the quantity's unit:
        // "kW" sets 4, while "W" matches no prefix and sets 3.
        set
        {
            if (string.IsNullOrEmpty(value))
                return;

            char c = value[0];
            byte b = 0;
            while (b < 8)
            {
                if (c == Prefs[b])
                {
                    PrefID = b;
                    return;
                }
                b++;
            }
            PrefID = 3;
        }
    }

    /// <summary>
    /// The OK band is symmetric around zero, so OKHigh 5 gives OKLow -5; WarningLow works the same
    /// way.
    /// </summary>
    public float OKLow => -_OKHigh;

    public float OKHigh
    {
        get
        {
            return _OKHigh;
        }
        set
        {
            _OKHigh = value;
        }
    }

    public float WarningLow => -_WarningHigh;

    public float WarningHigh
    {
        get
        {
            return _WarningHigh;
        }
        set
        {
            _WarningHigh = value;
        }
    }

    /// <summary>
    /// Field order must match FromStream: name and unit as length-prefixed strings, the PrefID
    /// byte, then the warning and OK limits as floats.
    /// </summary>
    public void ToStream(BinaryWriter bw)
    {
        bw.Write(Quantity.Name);
        bw.Write(Quantity.Unit);
        bw.Write(PrefID);
        bw.Write(_WarningHigh);
        bw.Write(_OKHigh);
    }

    /// <summary>
    /// Any read error is logged and gives null rather than a partly filled row.
    /// </summary>
    public static Row FromStream(BinaryReader br)
    {
        try
        {
            string name = br.ReadString();
            string unit = br.ReadString();

            quant q = new quant(name, unit);

            byte prefid = br.ReadByte();
            float warning = br.ReadSingle();
            float high = br.ReadSingle();

            return new Row
            {
                _Quantity = q,
                PrefID = prefid,
                WarningHigh = warning,
                OKHigh = high
            };
        }
        catch (Exception ex)
        {
            QUADETOR.LogFnc.LogDebug(ex, "FromStream", 485);
        }
        return null;
    }
}

public class quant
{
    public string Name;

    public string Unit;

    public quant()
    {
    }

    public quant(string Name, string Unit)
    {
        this.Name = Name;
        this.Unit = Unit;
    }

    public override string ToString()
    {
        return Name;
    }
}

public class AvgLen
{
    public int Minutes;

    public string Name;

    public AvgLen(int Minutes)
    {
        this.Minutes = Minutes;
        // For example, 15 gives "15 min", which ToString returns for display.
        Name = Minutes + " min";
    }

    public AvgLen(int Minutes, string Name)
    {
        this.Minutes = Minutes;
        this.Name = Name;
    }

    public override string ToString()
    {
        return Name;
    }
}
