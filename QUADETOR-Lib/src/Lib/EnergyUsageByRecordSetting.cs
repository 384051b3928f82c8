namespace QUADETOR.Lib
{
    /// <summary>
    /// Esetial data for EnergyUsageByRecordReport
    /// </summary>
    public class EnergyUsageByRecordSetting : ICfgBase
    {
        /// <summary>
        /// Quantity to be searched and summed in EnergyUsageByRecordReport
        /// </summary>
        public string QuantityName { get; set; }
        /// <summary>
        /// Create setting for EnergyUsageByRecordReport with default values
        /// </summary>
        public EnergyUsageByRecordSetting()
        {
            // Defaults are applied on construction so QuantityName is never null for a new
            // instance.
            SetDefault();
        }

        /// <summary>
        /// Convert class content to array of bytes.
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Set the configuration values from array of bytes.
        /// </summary>
        public void FromByteArray(byte[] data)
        {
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
            // Default quantity key searched and summed by the report; its format is defined by the
            // report's quantity naming.
            QuantityName = "T/+A_+A";
        }
    }
}
