/*
 * Holds a linear scaling k*x + q together with a quantity and a unit code, as 16 big-endian bytes
 * in the order k, q, quantity, unit. fromByteArray and toByteArray use this same layout.
 * Properties go through SetPropertyValue, so each change raises the XPO change notification.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Vstupně/výstupní konfigurace (Data Analyser)
    /// </summary>
    [NonPersistent]
    public class SmpInputConfig : QuadetorStructure
    {
        /// <summary>
        /// Parametr K (k*x + q)
        /// 4,8
        /// </summary>
        float _k;
        /// <summary>
        /// Parametr Q (k*x + q)
        /// 4,8
        /// </summary>
        float _q;
        /// <summary>
        /// Velikost veličiny. U limitů = 0.
        /// 4,12
        /// </summary>
        uint _quantity;
        /// <summary>
        /// Jednotka
        /// 4,16
        /// </summary>
        uint _unit;

        public SmpInputConfig(Session session)
            : base(session)
        {
        }

        public SmpInputConfig()
        {
        }

        public SmpInputConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public SmpInputConfig(ByteArray structure, Session session)
            : base(session)
        {
            fromByteArray(structure);
        }

        #region construct form/to ByteArray
        public override void fromByteArray(ByteArray structure)
        {
            // The layout is two 4-byte floats, then two 4-byte unsigned integers. The counter is
            // reset so reading starts at offset 0.
            ByteArray.checkNullAndLength(structure, "SmpInputOutputConfig",16);
            structure.counter = 0;
            // Floats read here pass through QUADETORConvert.OsetriFloat. toByteArray writes k and
            // q back without it, as they are currently stored.
            k = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            q = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            quantity = structure.read_u32_BE();
            unit = structure.read_u32_BE();
        }

        #endregion


        #region  properties!
        public float k
        {
            get { return _k; }
            set { SetPropertyValue("k", ref _k, value); }
        }

        public float q
        {
            get { return _q; }
            set { SetPropertyValue("q", ref _q, value); }
        }

        public uint quantity
        {
            get { return _quantity; }
            set { SetPropertyValue("quantity", ref _quantity, value); }
        }

        public uint unit
        {
            get { return _unit; }
            set { SetPropertyValue("Jednotka", ref _unit, value); }
        }
        #endregion    

        public override ByteArray toByteArray()
        {
            // The four appends total 16 bytes, the size given here and the length fromByteArray
            // requires.
            ByteArray retval = new ByteArray(16);
            retval.append_float_BE(k);
            retval.append_float_BE(q);
            retval.append_u32_BE(quantity);
            retval.append_u32_BE(unit);
            return retval;
        }
    }
}
