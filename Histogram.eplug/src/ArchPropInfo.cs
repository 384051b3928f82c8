using System;
using System.Collections.Generic;
using QUADETOR.Types;
using ENVIS.Model;
using QUADETOR.Structures;

namespace Histogram
{
    /// <summary>
    /// Информация об архиве полученная из атрибутов показателя
    /// </summary>
    public class ArchPropInfo
    {
        
        /// <summary>
        /// Архив
        /// </summary>
        public ArchDescriptionDB arch;
        /// <summary>
        /// Свойства архива название/значения, полученные из атрибутов показателя СЕА
        /// </summary>
        public List<PropertyDescEx> Props = new List<PropertyDescEx>();
        /// <summary>
        /// Свойства для гистограмм (Шаблон, Мин, Макс и прочее)
        /// </summary>
        public List<PropertyDInfo> PropsI = new List<PropertyDInfo>();        
        /// <summary>
        /// Есть где-то автоматический лимит
        /// </summary>
        public bool AnyAuto;

        /// <summary>
        /// Конструктор класса ArchPropInfo
        /// </summary>
        /// <param name="arch">Архив</param>
        public ArchPropInfo(ArchDescriptionDB arch)
        {
            this.arch = arch;
        }

        /// <summary>
        /// Устанавливает значение "хранить AnyAusto" true или false осуждаясь об состоянии гистограммы для ВСЕХ свойств
        /// </summary>
        public void SetAnyHistogramAuto()
        {
            // Stops at the first property whose histogram is automatic; null entries are skipped,
            // but a property with a null histogram throws.
            foreach (PropertyDInfo Prop in PropsI)
            {
                if (Prop != null)
                {
                    if (Prop.histogram.Auto)
                    {
                        AnyAuto = true;
                        return;
                    }
                }
            }
            AnyAuto = false;
        }

        /// <summary>
        /// Anything other than UniversalConfigs is ignored and leaves all limits unchanged.
        /// </summary>
        public void SetLimitsByConfig(Object cfg) {
            if (cfg is UniversalConfigs) {
                UniversalConfigs uni = cfg as UniversalConfigs;
                // Nominal voltages come from the Install section; percentage limits come from
                // PowerQuality.
                int icI = uni.GetConfIC("Install");
                int icPQ = uni.GetConfIC("PowerQuality");
                float Unom = uni.GetValue<float>(icI, "Unom", 0);
                float UnomLL = uni.GetValue<float>(icI, "ULLnom", 0);
                int cnt = Props.Count;
                // Pairs Props and PropsI by index, so PropsI must have at least as many entries as
                // Props.
                for (int i = 0; i < cnt; i++) {
                    PropsI[i].SetLimitsByConfig(uni, Unom, UnomLL, icI, icPQ, Props[i]);
                }
            }
        }
    }

    /// <summary>
    /// Класс для хранения информации об объединенных гистограммах
    /// </summary>
    public class HistProps
    {
        /// <summary>
        /// Свойства в гистограмме
        /// </summary>
        public List<PropertyDInfo> PropsI = new List<PropertyDInfo>();
        /// <summary>
        /// конструктор класса HistProps
        /// </summary>
        /// <param name="PropI">гистограмма</param>
        public HistProps(PropertyDInfo PropI)
        {
            PropsI.Add(PropI);
        }
        /// <summary>
        /// конструктор класса HistProps
        /// </summary>
        public HistProps()
        {  }
        /// <summary>
        /// Имя гистограммы первого в списке свойства
        /// </summary>
        public string Name
        {
            // Joins all names with "; ". Throws on an empty list.
            get
            {
                String res = PropsI[0].Name;
                int cnt = PropsI.Count;
                for (int i = 1; i < cnt; i++)
                    res += "; " + PropsI[i].Name;
                return res;
            }
        }

        /// <summary>
        /// Имя единиц измерения первого в списке свойства
        /// </summary>
        public string Unit
        {
            get
            {
                return PropsI[0].Unit;
            }
        }

        /// <summary>
        /// Значения будут рассчитаны автоматически первого в списке свойства
        /// </summary>
        public bool Auto
        {
            get
            {
                return PropsI[0].Auto;
            }
            set
            {
                PropsI[0].Auto = value;
            }
        }

        /// <summary>
        /// Минимальное значение первого в списке свойства
        /// </summary>
        public float Min
        {
            get
            {
                return PropsI[0].Min;
            }
            set
            {
                PropsI[0].Min = value;
            }
        }
        /// <summary>
        /// Максимальное значение первого в списке свойства
        /// </summary>
        public float Max
        {
            get
            {
                return PropsI[0].Max;
            }
            set
            {
                PropsI[0].Max = value;
            }
        }
        /// <summary>
        /// Использовать предельные значения первого в списке свойства
        /// </summary>
        public bool UseLimits
        {
            get
            {
                return PropsI[0].UseLimits;
            }

            set
            {
                PropsI[0].UseLimits = value;
            }
        }

        /// <summary>
        /// Предупреждающие пределы, нижний первого в списке свойства
        /// </summary>
        public float MinLimit
        {
            get
            {
                return PropsI[0].MinLimit;
            }
            set
            {
                PropsI[0].MinLimit = value;
            }
        }

        /// <summary>
        /// Предупреждающие пределы, верхний первого в списке свойства
        /// </summary>
        public float MaxLimit
        {
            get
            {
                return PropsI[0].MaxLimit;
            }
            set
            {
                PropsI[0].MaxLimit = value;
            }
        }
        /// <summary>
        /// Разделить первый элемент на несколько с сбросом к списка, кроме первого
        /// </summary>
        /// <returns></returns>
        public List<HistProps> Split()
        {
            List<HistProps> res = new List<HistProps>();

            int count = PropsI.Count;
            for (int i = 1; i < count; i++)
            {
                res.Add(new HistProps(PropsI[i]));
            }
            PropertyDInfo e = PropsI[0];
            // A new list is created rather than cleared, so lists obtained from PropsI earlier
            // still hold all entries.
            PropsI = new List<PropertyDInfo>();
            PropsI.Add(e);

            return res;
        }
    }
}
