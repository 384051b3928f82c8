using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    public class SmpInstallConfigDB : SmpInstallConfig
    {
        private int _Id;
        /// <summary>
        /// Key(true) makes Id the primary key, and XPO generates its value on first save.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public SmpInstallConfigDB(ByteArray structure, Session session) : base(structure, session)
        { }
        public SmpInstallConfigDB(Session session) : base(session)
        { }
        public SmpInstallConfigDB() : base(Session.DefaultSession)
        { }

        /// <summary>
        /// Mul16 is the highest slot; setting it non-null grows Multiplier to at least 16 elements.
        /// </summary>
        public Multiplier Mul16
        {
            get { return GetMultiplierElement(16); }
            set { SetMultiplierElement(16, value); }
        }

        public Multiplier Mul15
        {
            get { return GetMultiplierElement(15); }
            set { SetMultiplierElement(15, value); }
        }

        public Multiplier Mul14
        {
            get { return GetMultiplierElement(14); }
            set { SetMultiplierElement(14, value); }
        }
        public Multiplier Mul13
        {
            get { return GetMultiplierElement(13); }
            set { SetMultiplierElement(13, value); }
        }
        public Multiplier Mul12
        {
            get { return GetMultiplierElement(12); }
            set { SetMultiplierElement(12, value); }
        }
        public Multiplier Mul11
        {
            get { return GetMultiplierElement(11); }
            set { SetMultiplierElement(11, value); }
        }

        public Multiplier Mul10
        {
            get { return GetMultiplierElement(10); }
            set { SetMultiplierElement(10, value); }
        }

        public Multiplier Mul9
        {
            get { return GetMultiplierElement(9); }
            set { SetMultiplierElement(9, value); }
        }

        public Multiplier Mul8
        {
            get { return GetMultiplierElement(8); }
            set { SetMultiplierElement(8, value); }
        }

        public Multiplier Mul7
        {
            get { return GetMultiplierElement(7); }
            set { SetMultiplierElement(7, value); }
        }

        public Multiplier Mul6
        {
            get { return GetMultiplierElement(6); }
            set { SetMultiplierElement(6, value); }
        }

        public Multiplier Mul5
        {
            get { return GetMultiplierElement(5); }
            set { SetMultiplierElement(5, value); }
        }

        public Multiplier Mul4
        {
            get { return GetMultiplierElement(4); }
            set { SetMultiplierElement(4, value); }
        }

        public Multiplier Mul3
        {
            get { return GetMultiplierElement(3); }
            set { SetMultiplierElement(3, value); }
        }

        public Multiplier Mul2
        {
            get { return GetMultiplierElement(2); }
            set { SetMultiplierElement(2, value); }
        }

        public Multiplier Mul1
        {
            get { return GetMultiplierElement(1); }
            set { SetMultiplierElement(1, value); }
        }

        /// <summary>
        /// Storing null never allocates or grows the array. It only clears slot index - 1 if that
        /// slot already exists, and otherwise does nothing.
        /// </summary>
        private void SetMultiplierElement(int index, Multiplier value)
        {

            if (value == null)
            {
                if (Multiplier != null && Multiplier.Length >= index)
                {
                    Multiplier[index - 1] = value;
                }
            }
            else
            {
                // Array.Resize creates the array when it is null and otherwise keeps the existing
                // elements, padding with null. For example, setting Mul5 on a two-element array
                // gives length 5, with slots 2 and 3 left null. The array is never shrunk here.
                if (Multiplier == null || Multiplier.Length < index)
                {
                    System.Array.Resize(ref Multiplier, index);
                }
                Multiplier[index - 1] = value;
            }

        }

        /// <summary>
        /// Returns null instead of throwing when the array is null or shorter than index; for
        /// example, Mul3 on a two-element array gives null.
        /// </summary>
        private Multiplier GetMultiplierElement(int index)
        {
            if (Multiplier == null || Multiplier.Length < index)
            { return null; }
            return Multiplier[index - 1];
        }
    }
}
