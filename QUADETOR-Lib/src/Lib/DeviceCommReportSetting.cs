using System;


namespace QUADETOR.Lib
{
    /// <summary>
    /// Конфигуратор для отчета о состоянии связи с приборами
    /// </summary>
    public class DeviceCommReportSetting : ICfgBase
    {
        /// <summary>
        /// Предельное время дозвона в секундах, в случае превышения этого времени - в отчете будет отображаться предупреждение
        /// </summary>
        public int ConnectionLimitSec { get; set; }
        /// <summary>
        /// Предельное время молчания прибора для спрятания его из отчета, в случае если IgnoreDeprecatedDevices = true
        /// </summary>
        public int DeprecatedDeviceLimitSec { get; set; }
        /// <summary>
        /// Определяет будет ли формирований отчет прятать приборы время молчания которых превышено DeprecatedDeviceLimitSec
        /// </summary>
        public bool IgnoreDeprecatedDevices { get; set; }
        /// <summary>
        /// Показывать ли подключенные приборы (упреждающий запрос устройства)
        /// </summary>
        public bool IncludeConnected { get; set; }

        /// <summary>
        /// Чтение данных из byte[]
        /// </summary>
        public void FromByteArray(byte[] data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить имена шаблонов по умолчанию
        /// </summary>
        public (string, int)[] GetDefaultNames()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Установить шаблон по умолчанию
        /// </summary>
        /// <param name="id">Id шаблона</param>
        public void SetDefault(int id = 0)
        {
            // A dial-up longer than 48 hours (172800 s) is flagged in the report.
            ConnectionLimitSec = 48 * 3600;
            // Devices silent for 365 days (31536000 s) count as deprecated.
            DeprecatedDeviceLimitSec = 365 * 24 * 3600;
            // IncludeConnected is not touched here, so it keeps its current value, false on a new
            // instance.
            IgnoreDeprecatedDevices = true;
        }

        /// <summary>
        /// Представление данных в byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            throw new NotImplementedException();
        }
    }
}
