/*
 * Holds nominal installation values and power-quality parameters read from a device's
 * UniversalConfigs. The parameterless constructor leaves every float at NaN and the reference
 * channel at 0. The other constructor fills them from the "Install" and "PowerQuality" sections.
 */
using System;
using log4net;
using QUADETOR.Structures;

namespace ENVIS.Model
{
	public class ConfigBase
	{
		protected static readonly ILog log= log4net.LogManager.GetLogger(typeof(ConfigBase));
        /// <summary>
        /// Always 0 to 3, because the constructor keeps only bits 8 and 9 of the Install cMode
        /// value.
        /// </summary>
        public int Install_ReferenceChannel;//0,1,2,3
        /// <summary>
        /// NaN marks a value that was not read. GetValue is given NaN as its default for each of
        /// these keys.
        /// </summary>
        public float Install_Unom = float.NaN;
        public float Install_Inom = float.NaN;
        public float Install_Pnom = float.NaN;
        public float PowerQuality_VEpre = float.NaN;
        public float PowerQuality_VEpod = float.NaN;
        public float PowerQuality_VEv = float.NaN;
        public float PowerQuality_VEh = float.NaN;
        public float PowerQuality_VEimax = float.NaN;

        public float Install_ULLnom = float.NaN;

		public ConfigBase()
		{

		}
        public ConfigBase(UniversalConfigs uni)
        {
            // If any lookup throws, the error is logged and the object is still built. Fields read
            // before the failure keep their values, and the rest stay NaN, or 0 for the channel.
            try
            {
                int ic = uni.GetConfIC("Install");
                Install_Unom = uni.GetValue<float>(ic, "Unom", float.NaN);
                Install_ULLnom = uni.GetValue<float>(ic, "ULLnom", float.NaN);
                Install_Inom = uni.GetValue<float>(ic, "Inom", float.NaN);
                Install_Pnom = uni.GetValue<float>(ic, "Pnom", float.NaN);
                uint cMode = uni.GetValue<uint>(ic, "cMode", 0);
                // The shift is applied first, then the mask. For example, cMode 0x0300 gives
                // (0x0300 >> 8) & 3 = 3, and 0x0500 gives 5 & 3 = 1.
                Install_ReferenceChannel = (int) (cMode >> 8) & 0x3;

                ic = uni.GetConfIC("PowerQuality");
                PowerQuality_VEpre = uni.GetValue<float>(ic, "VEpre", float.NaN);
                PowerQuality_VEpod = uni.GetValue<float>(ic, "VEpod", float.NaN);
                PowerQuality_VEv = uni.GetValue<float>(ic, "VEv", float.NaN);
                PowerQuality_VEh = uni.GetValue<float>(ic, "VEh", float.NaN);
                PowerQuality_VEimax = uni.GetValue<float>(ic, "VEimax", float.NaN);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
	}

}
