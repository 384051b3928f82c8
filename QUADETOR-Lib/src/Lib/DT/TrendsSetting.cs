using System;

namespace QUADETOR.Lib.DT
{
    public class TrendsSetting : ICfgBase
    {
        /// <summary>
        /// Тренды показывать до события
        /// </summary>
        public int BeforeEventMS { get; set; }
        /// <summary>
        /// Тренды показывать после события
        /// </summary>
        public int AfterEventsMS { get; set; }

        /// <summary>
        /// Разделить напряжения и токи по разным бланкам
        /// </summary>
        public bool SplitVoltageAndCurrentAcrossPages { get; set; }

        /// <summary>
        /// Создание конфигурации экземпляра класса.
        /// </summary>
        public TrendsSetting()
        {
            // Defaults are applied at construction.
            SetDefault();
        }




        public void FromByteArray(byte[] data)
        {
            throw new NotImplementedException();
        }



        /// <summary>
        /// Установить шаблон по умолчанию
        /// </summary>
        /// <param name="id">Id шаблона</param>
        public void SetDefault(int id = 0)
        {
            // A 200 ms before and 800 ms after window, the same as the waveform defaults;
            // SplitVoltageAndCurrentAcrossPages is left unchanged, false on a new instance.
            BeforeEventMS = 200;
            AfterEventsMS = 800;
        }

        public byte[] ToByteArray()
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
    }
}
