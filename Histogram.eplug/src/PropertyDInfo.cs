using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Histogram
{
    /// <summary>
    /// Информация о парамтре показателя и мин/мах диапазоне гистораммы, придназначенной для него
    /// </summary>
    public class PropertyDInfo
    {
        /// <summary>
        /// Тоже что и Max
        /// </summary>
        float _Min = 0;// для подготовки класса к сериализации, ClassSerializer работает только с полями
        /// <summary>
        /// Мин. Значение
        /// </summary>
        public float Min
        {
            get
            {
                return _Min;
            }
            set
            {
                _Min = value;
            }
        }
        
        float _Max = 100f; // для подготовки класса к сериализации, ClassSerializer работает только с полями
        
        /// <summary>
        /// Макс. Значение
        /// </summary>
        public float Max
        {
            get
            {
                return _Max;
            }
            set
            {
                _Max = value;
            }
        }
                
        private bool _Auto = true; // для подготовки класса к сериализации, ClassSerializer работает только с полями
        
        /// <summary>
        /// Значение объект определяется автоматически
        /// </summary>
        public bool Auto
        {
            get
            {
                return _Auto;
            }
            set
            {
                _Auto = value;
            }
        }
        /// <summary>
        /// Связанная с диапазаоном гистограмма
        /// </summary>
        public HistogramGraph histogram;
        /// <summary>
        /// ID созданной гистораммы (объекта в таблице).
        /// </summary>
        public int HID = 0;

        /// <summary>
        /// Имя гистограммы
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Еденица измерения гистограммы
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        float _MinLimit;
        /// <summary>
        /// Предельное минимальное значение, выход за пределы которого, ложится в столбец "вне диапазаона"
        /// (Значение не влияет на гистограмму)
        /// </summary>
        public float MinLimit { get => _MinLimit; set => _MinLimit = value; }

        float _MaxLimit = 100f;
        /// <summary>
        /// Максимальное предельное значение, выход за пределы которого, ложится в столбец "вне диапазаона"
        /// (Значение не влияет на гистограмму)
        /// </summary>
        public float MaxLimit { get => _MaxLimit; set => _MaxLimit = value; }

        bool _UseLimits = false;
        /// <summary>
        /// Использовать предельные значения (на них есть комбобокс) (Значение не влияет на гистограмму)
        /// </summary>
        public bool UseLimits { get => _UseLimits; set => _UseLimits = value; }

        /// <summary>
        ///  Конструктор для класса PropertyDInfo
        /// </summary>
        /// <param name="Temp"></param>
        /// <param name="SimonPQ">флаг категорий качества для "Показатели" в терминах Simon PQ</param>
        /// <param name="Prop">показатель*описатель</param>
        public PropertyDInfo(PropertyDescEx Prop, bool SimonPQ, bool Temp)
        {
            Name = Prop.GetUserName(Temp, SimonPQ); // имя показателя из QuantityDescriptor для линейного показателя
            Unit = Prop.QuantityAtribute.GetUnitStr(); // информация об единицах измерения из QuantityDescriptor для линейного показателя
        }

        /// <summary>
        /// Derives display range and warning limits from the power-quality config; they are applied
        /// only when a group yields an upper limit, otherwise the object keeps its current values.
        /// </summary>
        public void SetLimitsByConfig(UniversalConfigs uni, float Unom, float UnomLL, int icI, int icPQ, PropertyDescEx Prop) {
            QuantityDescriptAttribute qda = Prop.QuantityAtribute;
            string name = qda.userName;
            string grp = qda.group;
            string sgrp = qda.subgroup;
            string unit = qda.unit;

            float defaultLimitMin = 0.0f;
            // NegativeInfinity marks "no limit found"; any group not listed below leaves it
            // unchanged, so nothing is applied.
            float defaultLimitMax = float.NegativeInfinity;
            switch (grp) {
                case "U":
                    // Line-to-line names (containing 12, 23 or 31) scale by the line-to-line
                    // nominal, others by the phase nominal. With U100L = 90 and Unom = 230, the
                    // minimum is 90 * 230 / 100 = 207.
                    float nom = isLL(name) ? UnomLL : Unom;
                    defaultLimitMin = uni.GetValue<float>(icPQ, "U100L", 0) * nom / 100.0f;
                    defaultLimitMax = uni.GetValue<float>(icPQ, "U100H", 0) * nom / 100.0f;
                    break;
                case "Harmonics/Uh":
                    nom = isLL(sgrp) ? UnomLL : Unom;
                    // Entry 0 of the HARM array belongs to harmonic 2, so harmonic n reads index n
                    // - 2; the default holds 24 entries, covering harmonics 2 to 25.
                    var harmPer = uni.GetValue<float[]>(icPQ, "HARM", new float[24]);
                    int harmn;
                    // The harmonic number is whatever follows the first two characters of the
                    // name; an unparsable or absent number falls back to 25. A name shorter than
                    // two characters throws here.
                    if(!int.TryParse( name.Remove(0, 2), out harmn)) {
                        harmn = 25;
                    }
                    // Capped at 25 so that the index stays within the default 24-entry array.
                    if(harmn > 25) {
                        harmn = 25;
                    }
                    // The fundamental uses the ordinary voltage band rather than a harmonic
                    // percentage. Numbers 0 or below set no limit.
                    if (harmn == 1) {
                        defaultLimitMin = uni.GetValue<float>(icPQ, "U100L", 0) * nom / 100.0f;
                        defaultLimitMax = uni.GetValue<float>(icPQ, "U100H", 0) * nom / 100.0f;
                    } else if(harmn > 1) {
                        defaultLimitMax = harmPer[harmn - 2] * nom / 100.0f;
                    }
                    break;
                case "Frequency":
                case "f":
                    if (unit == "Hz") {
                        // Frequency limits are percentages of the nominal frequency, defaulting to
                        // 50. With F100L = 99 the minimum is 99 * 50 / 100 = 49.5.
                        ushort fnom = uni.GetValue<ushort>(icI, "Fnom", 50);
                        defaultLimitMin = uni.GetValue<float>(icPQ, "F100L", 0) * fnom / 100.0f;
                        defaultLimitMax = uni.GetValue<float>(icPQ, "F100H", 0) * fnom / 100.0f;
                    }
                    break;
                case "Symmetrical Components":
                    if (name == "unbU" || name == "u2") {
                        defaultLimitMax = uni.GetValue<float>(icPQ, "Unb100", 0);
                    }
                    break;
                case "Flicker":
                    if (name.Contains("Pst")) {
                        defaultLimitMax = uni.GetValue<float>(icPQ, "PST", 0);
                    } else if (name.Contains("Plt")) {
                        defaultLimitMax = uni.GetValue<float>(icPQ, "PLT", 0);
                    }
                    break;
                case "Harmonics/THDU":
                    defaultLimitMax = uni.GetValue<float>(icPQ, "THDu", 0);
                    break;
                case "P":
                    defaultLimitMax = uni.GetValue<float>(icI, "Pnom", 0);
                    break;
                case "I":
                    // Uses NegativeInfinity as the fallback so that a missing Inom leaves the
                    // limits untouched, unlike Pnom, whose fallback 0 is applied.
                    defaultLimitMax = uni.GetValue<float>(icI, "Inom", float.NegativeInfinity);
                    break;
            }

            // Range and warning limits are set to the same values and limits are switched on.
            if(defaultLimitMax != float.NegativeInfinity) {
                Min = defaultLimitMin;
                Max = defaultLimitMax;
                MinLimit = defaultLimitMin;
                MaxLimit = defaultLimitMax;
                UseLimits = true;
            }
        }

        /// <summary>
        /// Looks only for the substrings 12, 23 or 31, so any name containing them counts as
        /// line-to-line.
        /// </summary>
        static bool isLL(string name) {
            return name.Contains("12") || name.Contains("23") || name.Contains("31");
        }
    }
}
