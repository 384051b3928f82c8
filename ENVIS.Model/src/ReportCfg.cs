/*
 * Holds two strings and converts them to and from a byte array as two length-prefixed UTF-8
 * strings, RepX first, with value equality and copying over the same pair.
 */
using System.IO;
using System.Text;

namespace ENVIS.Model {
    public class ReportCfg {
        
        
        
        public string RepX;

        
        
        public string Xml;

        /// <summary>
        /// Reads the strings in the order ToBytes writes them; input that ends early makes
        /// ReadString throw EndOfStreamException.
        /// </summary>
        public void FromBytes(byte[] bytes) {
            using (MemoryStream ms = new MemoryStream(bytes)) {
                using (BinaryReader br = new BinaryReader(ms, Encoding.UTF8)) {
                    this.RepX = br.ReadString();
                    this.Xml = br.ReadString();
                }
            }
        }

        
        
        public byte[] ToBytes() {
            using (MemoryStream ms = new MemoryStream()) {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8)) {
                    // A null field is written as an empty string, so after a round trip it reads
                    // back as "" rather than null.
                    bw.Write(this.RepX == null ? "" : this.RepX);
                    bw.Write(this.Xml == null ? "" : this.Xml);
                    return ms.ToArray();
                }
            }
        }

        
        
        public override bool Equals(object obj) {
            ReportCfg rc = obj as ReportCfg;
            // Fields are compared by string value, and a null field does not equal "".
            return ((((rc != null) 
                        && (rc.RepX == this.RepX)) 
                        && (rc.Xml == this.Xml)));
        }

        
        
        public override int GetHashCode() {
            // A null field hashes as int.MaxValue, and the two field hashes are combined with XOR.
            return (((this.RepX == null) ? int.MaxValue : this.RepX.GetHashCode()) 
                        ^ ((this.Xml == null) ? int.MaxValue : this.Xml.GetHashCode()));
        }
        
        
        public ReportCfg Clone() {
            ReportCfg rpt = new ReportCfg();
            rpt.RepX = this.RepX;
            rpt.Xml = this.Xml;
            return rpt;
        }
    }
}
