/*
 * Turns an ASCII meter readout into three records: an identify record with the serial number as
 * DeviceNo, a notebook named after the identification line, and JaltaroData holding the energy
 * registers. The raw bytes are kept in answer, and toByteArray hands them back unchanged. Parsing
 * starts at the first '/'. The rest of that line becomes the name, and every following
 * OBIS(value*unit) line either sets the serial or fills one total or tariff slot. Lines that fit
 * no known pattern are skipped without an error.
 */
using System;
using System.Globalization;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Structures.ZPA
{
    /// <summary>
    /// Identification of a ZPA meter from its IEC 62056-21 readout ("/XXX5name" then lines
    /// "OBIS(value*unit)"): the identify record and notebook the program keeps for it, and the
    /// energy registers as an electricity-meter record (JaltaroData, in Wh/varh): 1.8.x import,
    /// 2.8.x export, 3.8.x inductive and 4.8.x capacitive reactive energy, x = 0 total, 1-3 tariff.
    /// The serial number is read from 0.0.0 or C.1.0.
    /// </summary>
    [NonPersistent]
    public class ZPAidentify : QuadetorStructure
    {
        public SmpIdentify ident;
        public SmpNotebook notebookSMP;
        public SmpJaltaroActData JaltaroData;
        public ByteArray answer;

        public ZPAidentify()
        {
        }

        public ZPAidentify(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // answer is set before the checks below, so it holds the input even when the parse
            // throws.
            answer = structure;
            if (structure == null || structure.bytes == null)
                throw new Communication.InvalidStructureException("ZPAidentify", structure);
            string text = System.Text.Encoding.ASCII.GetString(structure.bytes);
            // Bytes before the first '/' are dropped; a readout with no '/' is rejected.
            int start = text.IndexOf('/');
            if (start < 0)
                throw new Communication.InvalidStructureException("ZPAidentify", structure);

            JaltaroData = new SmpJaltaroActData();
            // Every call builds a fresh record, so a register missing from the readout stays 0 in
            // the new arrays.
            JaltaroData.MTN = 1; JaltaroData.MTNN = 1; JaltaroData.MTP = 1; JaltaroData.MTPN = 1;
            JaltaroData.I = new uint[3]; JaltaroData.E = new uint[3]; JaltaroData.L = new uint[3]; JaltaroData.C = new uint[3];
            JaltaroData.IT = new uint[3]; JaltaroData.ET = new uint[3]; JaltaroData.LT = new uint[3]; JaltaroData.CT = new uint[3];
            // uint.TryParse writes 0 when it fails, so a serial line that can't be read resets any
            // serial found before it.
            uint serial = 0;
            // Splitting on both CR and LF and dropping empty entries copes with CRLF endings;
            // lines[0] is always the '/' line.
            string[] lines = text.Substring(start).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string name = lines[0].TrimStart('/');
            foreach (string line in lines)
            {
                int b = line.IndexOf('('), e = line.IndexOf(')');
                // This skips lines with no '(', lines that begin with '(' (no code before it), and
                // lines whose ')' is missing or comes before '('.
                if (b <= 0 || e < b)
                    continue;
                string obis = line.Substring(0, b).Trim();
                int colon = obis.IndexOf(':');
                // A medium/channel prefix is cut off: "1-1:1.8.0(001234.5*kWh)" gives obis
                // "1.8.0", val "001234.5" and unit "kWh".
                if (colon >= 0) obis = obis.Substring(colon + 1);
                string val = line.Substring(b + 1, e - b - 1);
                string unit = "";
                int star = val.IndexOf('*');
                if (star >= 0) { unit = val.Substring(star + 1); val = val.Substring(0, star); }
                if (obis == "0.0.0" || obis == "C.1.0")
                {
                    uint.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out serial);
                    continue;
                }
                string[] p = obis.Split('.');
                int tariff;
                double v;
                // Only three-part codes with 8 in the middle and a numeric last part no higher
                // than 3 go on to a register.
                if (p.Length != 3 || p[1] != "8" || !int.TryParse(p[2], out tariff) || tariff > 3
                    || !double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    continue;
                // A k-prefixed unit scales to the base unit: 1234.5 kWh becomes 1234500.
                if (unit.StartsWith("k", StringComparison.OrdinalIgnoreCase)) v *= 1000;
                // The value is rounded, then held between 0 and uint.MaxValue before the cast, so
                // negative readings store 0.
                uint wh = (uint)Math.Min(uint.MaxValue, Math.Max(0, Math.Round(v)));
                uint[] total, tariffs;
                switch (p[0])
                {
                    case "1": total = JaltaroData.I; tariffs = JaltaroData.IT; break;
                    case "2": total = JaltaroData.E; tariffs = JaltaroData.ET; break;
                    case "3": total = JaltaroData.L; tariffs = JaltaroData.LT; break;
                    case "4": total = JaltaroData.C; tariffs = JaltaroData.CT; break;
                    default: continue;
                }
                // Tariff 0 fills only total[0]; tariffs 1 to 3 go to indexes 0 to 2. A repeated
                // code overwrites the earlier value.
                if (tariff == 0) total[0] = wh; else tariffs[tariff - 1] = wh;
            }

            ident = new SmpIdentify();
            ident.DeviceNo = serial;
            ident.Identifycation = new CIdentification((ushort)EPropsType.ZPA, 1);
            notebookSMP = new SmpNotebook();
            // The same name goes into both notebook fields.
            notebookSMP.measName = name;
            notebookSMP.objekt = name;
        }

        public override ByteArray toByteArray()
        {
            // Returns the received bytes, not a rebuild of the parsed fields; after the
            // parameterless constructor this is null.
            return answer;
        }
    }
}
