using System;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Report setting with a single chart switch. It has no constructor calling SetDefault, so
    /// ShowChart starts false until SetDefault is called.
    /// </summary>
    public class PFCAlarmsReportSettings : ICfgBase
    {
        /// <summary>
        /// Show chart
        /// </summary>
        public bool ShowChart { get; set; }

        /// <summary>
        /// Чтение данных из byte[]
        /// </summary>
        public void FromByteArray(byte[] data)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Получить имена шаблонов по умолчанию
        /// </summary>
        public (string, int)[] GetDefaultNames()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Установить шаблон по умолчанию
        /// </summary>
        /// <param name="id">Id шаблона</param>
        public void SetDefault(int id = 0)
        {
            // Default template turns the chart on; id is ignored.
            ShowChart = true;
        }

        /// <summary>
        /// Представление данных в byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            throw new System.NotImplementedException();
        }
    }
}
