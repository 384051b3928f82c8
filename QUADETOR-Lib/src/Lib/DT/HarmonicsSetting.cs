using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;


namespace QUADETOR.Lib.DT
{
    /// <summary>
    /// Описывает параметры согласно стандарту IEEE 519-2022
    /// </summary>
    public class HarmonicsSetting : ICfgBase
    {
        /// <summary>
        /// Класс задает предельное значение содержания гармоник для одной выбранной гармоники.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class HarmonicLimit
        {
            /// <summary>
            /// Получить значение предела гармоники
            /// </summary>
            public ushort Limit { get; set; }
            /// <summary>
            /// Получить значение номера гармоники
            /// </summary>
            public ushort Number { get; set; }

            /// <summary>
            /// Конструктор объекта класса HarmonicLimit
            /// </summary>
            public HarmonicLimit()
            {
            }

            /// <summary>
            /// Конструктор объекта класса HarmonicLimit
            /// </summary>
            public HarmonicLimit(ushort harmonicNumber, ushort harmonicLimit)
            {
                // Limit is stored in hundredths of a percent-like unit: 500 is shown as 5.
                Limit = harmonicLimit;
                Number = harmonicNumber;
            }
            /// <summary>
            /// Метод, получить строковое представление предела гармоники
            /// </summary>
            public override string ToString()
            {
                // Divides by 100 for display, e.g. Number 5, Limit 600 prints "#5 limit: 6".
                return $"#{Number} limit: {(float)Limit / 100}";
            }
        }

        /// <summary>
        /// Получить/Установить значения гармоник для напряжения
        /// </summary>
        public HarmonicLimit[] HarmonicsLimitsU { get; set; }
        /// <summary>
        /// Получить/Установить значения интергармоник для напряжения
        /// </summary>
        public HarmonicLimit[] InterharmonicsLimitsU { get; set; }
        /// <summary>
        /// Получить/Установить значения гармоник для тока
        /// </summary>
        public HarmonicLimit[] HarmonicsLimitsI { get; set; }
        /// <summary>
        /// Получить/Установить значения интергармоник для тока
        /// </summary>
        public HarmonicLimit[] InterharmonicsLimitsI { get; set; }


        /// <summary>
        /// Получить/Установить значения супергармоник для напряжения
        /// </summary>
        public HarmonicLimit[] SHarmonicsLimitsU { get; set; }
        /// <summary>
        /// Получить/Установить значения суперинтергармоник для напряжения
        /// </summary>
        public HarmonicLimit[] SInterharmonicsLimitsU { get; set; }
        /// <summary>
        /// Получить/Установить значения супергармоник для тока
        /// </summary>
        public HarmonicLimit[] SHarmonicsLimitsI { get; set; }
        /// <summary>
        /// Получить/Установить значения суперинтергармоник для тока
        /// </summary>
        public HarmonicLimit[] SInterharmonicsLimitsI { get; set; }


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
        /// Конструктор объекта класса HarmonicsSetting 
        /// </summary>
        public HarmonicsSetting()
        {
            // Fills all limit arrays so none is null after construction.
            SetDefault();
        }
        /// <summary>
        /// Установить шаблон по умолчанию
        /// </summary>
        /// <param name="id">Id шаблона</param>
        public void SetDefault(int id = 0)
        {
            // Default voltage harmonic limits for orders 2 to 25, in hundredths: order 3 at 500
            // means 5.
            HarmonicsLimitsU =
                    [
                    new(2,200), new(3,500), new(4,100), new(5,600), new(6,50),
                    new(7,500), new(8,50), new(9,150), new(10,50), new(11,350),
                    new(12,50), new(13,300), new(14,50), new(15,50), new(16,50),
                    new(17,200), new(18,50), new(19,150), new(20,50),new(21,50),
                    new(22,50), new(23,150), new(24,50), new(25,150),
                    ];

            // Default voltage interharmonic limits fall by 20 per order from 500 at 1 down to 100
            // at 21, stay at 100 to 24, then 150 at 25.
            InterharmonicsLimitsU =
                [
                new(1,500), new(2,480), new(3,460), new(4,440), new(5,420),
                new(6,400), new(7,380), new(8,360), new(9,340), new(10,320),
                new(11,300), new(12,280), new(13,260), new(14,240), new(15,220),
                new(16,200), new(17,180), new(18,160), new(19,140), new(20,120),
                new(21,100), new(22,100), new(23,100), new(24,100), new(25,150),
                ];

            // Current and supraharmonic tables start empty rather than null, so callers can
            // iterate them without checks.
            HarmonicsLimitsI = [];
            InterharmonicsLimitsI = [];


            SHarmonicsLimitsU = [];
            SInterharmonicsLimitsU = [];

            SHarmonicsLimitsI = [];
            SInterharmonicsLimitsI = [];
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
