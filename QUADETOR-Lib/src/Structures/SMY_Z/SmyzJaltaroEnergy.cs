using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    ///     Структура мат. описывает структуру данных, передаваемую контроллером по запросу <c>CMD_RD_JALTARO_ENERGY</c>. 
    /// </summary>
    public class SmyzJaltaroEnergy : QuadetorStructure
    {
        private byte[] _Arr;

        public SmyzJaltaroEnergy(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public override void fromByteArray(ByteArray structure)
        {
            // The 48-byte payload is stored as it arrives and is not split into fields here.
            ByteArray.checkNullAndLength(structure, "SmyzJaltaroEnergy", 48);
            structure.counter = 0;
            // The array created on this line is replaced at once by the 48 bytes read on the next
            // line.
            Arr = new byte[48];
            Arr = structure.read_ByteArray(48).bytes;
        }

        /// <summary>
        ///     Параметры счетчика.
        /// </summary>
        public byte[] Arr
        {
            get
            {
                return _Arr;
            }
            set
            {
                SetPropertyValue<byte[]>("Arr", ref _Arr, value);
            }
        }

        /// <summary>
        ///     Преобразование данных из объекта <see cref="SmyzJaltaroEnergy"/> в <c>QUADETOR.Types.ByteArray</c>.
        /// </summary>
        /// <returns>Массив байт.</returns>
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(48);
            // Arr is written at its current length, so it must hold 48 bytes for the output to
            // match what fromByteArray accepts.
            ba.append_ByteArray(Arr);
            return ba;
        }


    }
}
