namespace QUADETOR.Lib
{
    /// <summary>
    /// Esetial data for EnergyCostAndConsumptionReport
    /// </summary>
    public class EnergyCostAndConsumptionSetting : ICfgBase
    {
        /// <summary>
        /// Show additional column with cost of energy
        /// </summary>
        public bool ShowCost { get; set; }
        /// <summary>
        /// Recalculation of CO2 emission to a client specific unit 
        /// </summary>
        public bool ShowCustomUnit { get; set; }
        /// <summary>
        /// Name of a custom unit which is calculation is based on CO2 emission
        /// </summary>
        public string CustomUnit { get; set; }
        /// <summary>
        /// Create setting for EnergyCostAndConsumptionReport with default values
        /// </summary>
        public EnergyCostAndConsumptionSetting()
        {
            // The constructor applies template 0; id is not used by SetDefault.
            SetDefault(0);
        }

        /// <summary>
        /// Convert class content to array of bytes.
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            // Byte conversion is not available for this setting and throws.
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
            // CustomUnit starts as null, so readers must handle a missing unit name even when
            // ShowCustomUnit is later set.
            ShowCost = true;
            ShowCustomUnit = false;
            CustomUnit = null;
        }
    }
}
