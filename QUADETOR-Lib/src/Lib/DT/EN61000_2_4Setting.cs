using System;

using System.Drawing.Design;
using System.Xml.Serialization;


namespace QUADETOR.Lib.DT
{
    /// <summary>
    /// Настройка отчета по гармоническим и интергамоническим составляющим согласно EN61000-4-7
    /// </summary>
    public class EN61000_2_4Setting : ICfgBase
    {
        /// <summary>
        /// Конструктор, дополнительно устанавливает значения полей по умолчанию.
        /// </summary>
        public EN61000_2_4Setting()
        {
            // Runs SetDefault at construction so every flag starts from the default template.
            SetDefault();
        }

        /// <summary>
        /// Включить Класс 1 (IEC 61000-2-4)
        /// </summary>
        public bool IncludeClass1 { get; set; }

        /// <summary>
        /// Включить Класс 2L (IEC 61000-2-4)
        /// </summary>
        public bool IncludeClass2L { get; set; }

        /// <summary>
        /// Включить Класс 2a (IEC 61000-2-4)
        /// </summary>
        public bool IncludeClass2a { get; set; }

        /// <summary>
        /// Включить Класс 2b (IEC 61000-2-4)
        /// </summary>
        public bool IncludeClass2b { get; set; }

        /// <summary>
        /// Включить Класс 3 (IEC 61000-2-4)
        /// </summary>
        public bool IncludeClass3 { get; set; }


        /// <summary>
        /// Использовать прибор основной (или текущий для автономных значений)
        /// </summary>
        public bool UsePQMain { get; set; }

        /// <summary>
        /// Включить таблицу гармоник в отчет.
        /// </summary>
        public bool HarmTable { get; set; }

        /// <summary>
        /// Включить таблицу интергармоник в отчет.
        /// </summary>
        public bool InterharmTable { get; set; }

        /// <summary>
        /// Включить таблицу супергармоник в отчет.
        /// </summary>
        public bool SupraharmTable { get; set; }


        /// <summary>
        /// Скрывать события, записи с признаком Ок.
        /// </summary>
        public bool HideOK { get; set; }

        /// <summary>
        /// Включить в отчет таблицу сводки
        /// </summary>
        public bool Summary { get; set; }

        /// <summary>
        /// Включить в отчет таблицу с дополнительными подробностями
        /// </summary>
        public bool Details { get; set; }


        /// <summary>
        /// Чтение данных из byte[]
        /// </summary>
        public void FromByteArray(byte[] data)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Установка дефолтных значений полей.
        /// </summary>
        /// <param name="id">Id шаблона</param>
        public void SetDefault(int id = 0)
        {
            // Defaults turn on every class, table and section, and show records marked OK as well.
            UsePQMain = true;
            IncludeClass1 = true;
            IncludeClass2L = true;
            IncludeClass2a = true;
            IncludeClass2b = true;
            IncludeClass3 = true;


            HarmTable = true;
            InterharmTable = true;
            SupraharmTable = true;

            Summary = true;
            Details = true;
            HideOK = false;
        }
        /// <summary>
        /// Представление данных в byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Получить имена шаблонов по умолчанию.
        /// </summary>
        /// <returns>Набор имён и id.</returns>
        public (string, int)[] GetDefaultNames()
        {
            // Only one template, id 0, is offered; SetDefault ignores id, so it applies to any
            // value.
            return [("Default", 0), ];
        }
    }
}
