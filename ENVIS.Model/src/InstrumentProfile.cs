/*
 * Stores a named instrument profile as an XPO row keyed by its name, with the Data column holding
 * the DataSource serialized to XML text. The DataSource constructor fills both columns in one
 * step.
 */
namespace ENVIS.Model {
    using System.Text;
    using DevExpress.Xpo;
    using static QUADETOR.Structures.KWZ.UniversalElmeterData;
    using System.Xml.Serialization;

    public class InstrumentProfile : XPLiteObject {
        [Key]
        [DbType("nvarchar(256)")]
        [Persistent]
        public string Name;
        [DbType("xml")]
        public string Data;

        public InstrumentProfile(Session session) : base(session) { }

        public InstrumentProfile(Session session, DataSource data) : base(session) {
            Name = data.Name;
            System.IO.Stream stream = new System.IO.MemoryStream();
            XmlSerializer xsl = new XmlSerializer(typeof(DataSource));
            xsl.Serialize(stream, data);
            // Rewinds to position 0 and copies the whole serialized stream into a buffer, which is
            // then decoded as UTF-8 text.
            byte[] bytes = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(bytes, 0, (int)stream.Length);
            Data = System.Text.Encoding.UTF8.GetString(bytes);
            stream.Close();
        }

        public override void AfterConstruction() {
        }
    }
}
