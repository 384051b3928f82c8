/*
 * Holds three float settings behind the same ICfgBase contract as the other report settings;
 * unlike those classes it declares no constructor, so SetDefault is not run on creation.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace QUADETOR.Lib.DT
{
    public class IEEE519Setting : ICfgBase
    {
        #region [ Поля ]
        /// <summary>
        /// I_SC, I_L and Unom stay at the float default of 0 until a caller assigns them, because
        /// no initializer or constructor sets them.
        /// </summary>
        public float I_SC { get; set; }
        public float I_L { get; set; }
        public float Unom { get; set; }
        #endregion

        #region [ Методы ]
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
            throw new NotImplementedException();
        }

        public byte[] ToByteArray()
        {
            throw new NotImplementedException();
        }

        public (string, int)[] GetDefaultNames()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
