using System;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace QUADETOR.Lib.DT
{
    public class OscilogramSetting : ICfgBase
    {
        /// <summary>
        /// Показыать ли осциллограмы
        /// </summary>
        public bool ShowOscilograms { get; set; }
        /// <summary>
        /// Осциллограммы показывать до события
        /// </summary>
        public int OscilogramsBeforeEventMS { get; set; }
        /// <summary>
        /// Осциллограммы показывать после события
        /// </summary>
        public int OscilogramsAfterEventsMS { get; set; }

        /// <summary>
        /// Показыать ли тренды
        /// </summary>
        public bool ShowTrends { get; set; }
        /// <summary>
        /// Тренды показывать до события
        /// </summary>
        public int TrendsBeforeEventMS { get; set; }
        /// <summary>
        /// Тренды показывать после события
        /// </summary>
        public int TrendsAfterEventsMS { get; set; }

        /// <summary>
        /// Показывать информацию по журналам 
        /// </summary>
        public bool ShowLOGInfo { get; set; }
        /// <summary>
        /// Показывать информацию по журналам 
        /// </summary>
        public bool ShowELOGInfo { get; set; }
        /// <summary>
        /// Показывать информацию по событиям
        /// </summary>
        public bool ShowPQEventsInfo { get; set; }


        /// <summary>
        /// Create setting for OscilogramSetting with default values
        /// </summary>
        public OscilogramSetting()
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
            ShowOscilograms = true;
            // Waveforms span 200 ms before and 800 ms after an event, 1 s in total.
            OscilogramsBeforeEventMS = 200;
            OscilogramsAfterEventsMS = 800;

            ShowTrends = true;
            // Trends use the same 200 ms before and 800 ms after window.
            TrendsBeforeEventMS = 200;
            TrendsAfterEventsMS = 800;

            ShowLOGInfo = true;
            ShowELOGInfo = true;
            ShowPQEventsInfo = true;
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
