using System.Drawing.Design;
using System.Xml.Serialization;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Esetial data for Report 4:Energies by PQ and Fuzzy Tariffs Report
    /// </summary>
    public class Energy2QReportSetting : ICfgBase
    {
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T1PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T2PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T3PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T4PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T5PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T6PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T7PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report on particular tarif system
        /// </summary>
        public bool T8PhasesTable { get; set; }
        /// <summary>
        /// Enable/disable report with summary table
        /// </summary>
        public bool SummaryTable { get; set; }
        /// <summary>
        /// Create setting for Energy2QReport with default values
        /// </summary>
        public Energy2QReportSetting()
        {
            // The constructor always applies template 0, so a new instance carries the defaults
            // below.
            SetDefault(0);
        }
        /// <summary>
        /// Convert class content to array of bytes.
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            // Byte conversion is not available for this setting; callers get an exception.
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Set the configuration values from array of bytes.
        /// </summary>
        public void FromByteArray(byte[] data)
        {
            // Loading from bytes throws as well, so this setting can only be set through its
            // properties.
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Return Default set of tamplates names and ids
        /// </summary>
        public (string, int)[] GetDefaultNames()
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Set to template the content of teh config with default values.
        /// </summary>
        /// <param name="id">Template identifier</param>
        public void SetDefault(int id = 0)
        {
            // Unlike the four-quadrant variant, only tariffs 1 to 3 are on by default, with the
            // summary.
            T1PhasesTable = true;
            T2PhasesTable = true;
            T3PhasesTable = true;
            T4PhasesTable = false;
            T5PhasesTable = false;
            T6PhasesTable = false;
            T7PhasesTable = false;
            T8PhasesTable = false;
            SummaryTable = true;
        }
    }
}
