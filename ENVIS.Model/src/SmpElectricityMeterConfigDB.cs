using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    public class SmpElectricityMeterConfigDB : SmpElectricityMeterConfig
    {
        private int _Id;
        /// <summary>
        /// Key(true) makes XPO use Id as the primary key and generate its value when the object is
        /// first saved.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// ConversionRateRC maps to ConversionRate[R][C]; for example, ConversionRate12 is row 1,
        /// column 2. A set writes straight into the inherited array.
        /// </summary>
        public float ConversionRate00
        {
            get { return ConversionRate[0][0]; }
            set { ConversionRate[0][0] = value; }
        }

        public float ConversionRate01
        {
            get { return ConversionRate[0][1]; }
            set { ConversionRate[0][1] = value; }
        }

        public float ConversionRate02
        {
            get { return ConversionRate[0][2]; }
            set { ConversionRate[0][2] = value; }
        }

        public float ConversionRate10
        {
            get { return ConversionRate[1][0]; }
            set { ConversionRate[1][0] = value; }
        }

        public float ConversionRate11
        {
            get { return ConversionRate[1][1]; }
            set { ConversionRate[1][1] = value; }
        }

        public float ConversionRate12
        {
            get { return ConversionRate[1][2]; }
            set { ConversionRate[1][2] = value; }
        }

        public float ConversionRate20
        {
            get { return ConversionRate[2][0]; }
            set { ConversionRate[2][0] = value; }
        }

        public float ConversionRate21
        {
            get { return ConversionRate[2][1]; }
            set { ConversionRate[2][1] = value; }
        }

        public float ConversionRate22
        {
            get { return ConversionRate[2][2]; }
            set { ConversionRate[2][2] = value; }
        }


        /// <summary>
        /// The column is sized to match exactly three rows of six bytes.
        /// </summary>
        [DbType("varbinary(18)")]
        public byte[] etDB
        {
            get
            {
                int i = 0;
                byte[] tmp = new byte[18];

                // Rows go out in order, so et[s][ch] lands at byte s*6+ch; for example, et[1][2]
                // goes to byte 8.
                for (int s = 0; s < 3; s++)
                {
                    for (int ch = 0; ch < 6; ch++)
                    {
                        tmp[i] = et[s][ch];
                        i++;
                    }
                }
                return tmp;

            }
            set
            {
                // A null blob or one of any length other than 18 is ignored and leaves et as it
                // was, so a partial blob is never applied.
                if (value != null)
                    if (value.Length == 18)
                    {
                        int i = 0;

                        for (int s = 0; s < 3; s++)
                        {
                            for (int ch = 0; ch < 6; ch++)
                            {
                                // This writes into the rows et already has, so each of its three
                                // rows needs at least six entries.
                                et[s][ch] = value[i];
                                i++;
                            }
                        }
                    }

            }
        }

        public SmpElectricityMeterConfigDB(ByteArray structure, Session session) : base(structure, session)
        { }
        public SmpElectricityMeterConfigDB(Session session) : base(session)
        { }
        /// <summary>
        /// With no session given, the object is bound to XPO's default session.
        /// </summary>
        public SmpElectricityMeterConfigDB() : base(Session.DefaultSession)
        { }
    }


}
