/*
 * Maps an output configuration to XPO storage and builds one from a device byte structure. The
 * parsing constructor reads fields in a fixed big-endian order. It takes the number of event and
 * output groups, four, five or six, from the total byte length. Flat properties expose single
 * cells of the inherited rkWh, Vystup and Udalost arrays as separate members and cast them to the
 * DB subclasses; InputDB does the same for Input. Both constructors allocate the Udalost rows,
 * which the Udalost setters need, while the rkWh and Vystup setters allocate their arrays
 * themselves.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using System;

namespace ENVIS.Model
{
    public class SmpOutputConfigDB:SmpOutputConfig
    {
        private int _Id;
        /// <summary>
        /// Key(true) lets XPO generate Id as the primary key on first save.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public SmpInputConfigDB InputDB
        {
            // A null Input gives null. Any other object must be a SmpInputConfigDB for the cast to
            // succeed, which is the type the parsing constructor stores.
            get { return (SmpInputConfigDB)Input; }
            set { Input=value; }
        }

        public UInt16 rkWh0
        {
            // Getters index rkWh directly and do not allocate it.
            get { return rkWh[0]; }
            set { 
                // On first use each rkWh setter creates a four-element array, so the four
                // properties can be set in any order on a new object.
                if(rkWh==null)
                {
                    rkWh = new UInt16[4];
                }
                rkWh[0] = value;
            }
        }

        public UInt16 rkWh1
        {
            get { return rkWh[1]; }
            set
            {
                if (rkWh == null)
                {
                    rkWh = new UInt16[4];
                }
                rkWh[1] = value;
            }
        }

        public UInt16 rkWh2
        {
            get { return rkWh[2]; }
            set
            {
                if (rkWh == null)
                {
                    rkWh = new UInt16[4];
                }
                rkWh[2] = value;
            }
        }

        public UInt16 rkWh3
        {
            get { return rkWh[3]; }
            set
            {
                if (rkWh == null)
                {
                    rkWh = new UInt16[4];
                }
                rkWh[3] = value;
            }
        }


        public SmpOutputConfigVystupDB Vystup0
        {
            // The cast needs the slot to hold a SmpOutputConfigVystupDB or null, as both
            // constructors arrange.
            get { return (SmpOutputConfigVystupDB)Vystup[0]; }
            // This creates the six-slot array only if Vystup is still null; an existing array is
            // reused.
            set { if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[0] = value;
            }
        }

        public SmpOutputConfigVystupDB Vystup1
        {
            get { return (SmpOutputConfigVystupDB)Vystup[1]; }
            set { if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[1] = value;
            }
        }

        public SmpOutputConfigVystupDB Vystup2
        {
            get { return (SmpOutputConfigVystupDB)Vystup[2]; }
            set
            {
                if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[2] = value;
            }
        }

        public SmpOutputConfigVystupDB Vystup3
        {
            get { return (SmpOutputConfigVystupDB)Vystup[3]; }
            set
            {
                if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[3] = value;
            }
        }
        public SmpOutputConfigVystupDB Vystup4
        {
            get { return (SmpOutputConfigVystupDB)Vystup[4]; }
            set
            {
                if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[4] = value;
            }
        }

        public SmpOutputConfigVystupDB Vystup5
        {
            get { return (SmpOutputConfigVystupDB)Vystup[5]; }
            set
            {
                if (Vystup == null)
                {
                    Vystup = new SmpOutputConfigVystupDB[6];
                }
                Vystup[5] = value;
            }
        }

        public SmpOutputConfigUdalostDB Udalost00
        {
            // Udalost[o][t] is event t of output group o: six groups with four events each.
            get { return (SmpOutputConfigUdalostDB)Udalost[0][0]; }
            // Unlike the rkWh and Vystup setters, these do not allocate, so they rely on both
            // constructors creating all six rows of four slots.
            set { Udalost[0][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost01
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[0][1]; }
            set { Udalost[0][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost02
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[0][2]; }
            set { Udalost[0][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost03
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[0][3]; }
            set { Udalost[0][3] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost10
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[1][0]; }
            set { Udalost[1][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost11
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[1][1]; }
            set { Udalost[1][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost12
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[1][2]; }
            set { Udalost[1][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost13
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[1][3]; }
            set { Udalost[1][3] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost20
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[2][0]; }
            set { Udalost[2][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost21
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[2][1]; }
            set { Udalost[2][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost22
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[2][2]; }
            set { Udalost[2][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost23
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[2][3]; }
            set { Udalost[2][3] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost30
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[3][0]; }
            set { Udalost[3][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost31
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[3][1]; }
            set { Udalost[3][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost32
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[3][2]; }
            set { Udalost[3][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost33
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[3][3]; }
            set { Udalost[3][3] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost40
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[4][0]; }
            set { Udalost[4][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost41
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[4][1]; }
            set { Udalost[4][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost42
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[4][2]; }
            set { Udalost[4][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost43
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[4][3]; }
            set { Udalost[4][3] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost50
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[5][0]; }
            set { Udalost[5][0] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost51
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[5][1]; }
            set { Udalost[5][1] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost52
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[5][2]; }
            set { Udalost[5][2] = value; }
        }

        public SmpOutputConfigUdalostDB Udalost53
        {
            get { return (SmpOutputConfigUdalostDB)Udalost[5][3]; }
            set { Udalost[5][3] = value; }
        }

        /// <summary>
        /// Reads PulseOut, four rkWh words, four 15-byte event records per group, one 11-byte
        /// output record per group, one formula byte per group, and then a 16-byte input block.
        /// With n groups the size is 26 + 71n bytes, so four groups give 314, five give 386 and six
        /// give 458. Only the session goes to the base constructor; this body does all the parsing.
        /// </summary>
        public SmpOutputConfigDB(ByteArray structure, Session session) : base(session)
        {
            // Any length other than 386 or 458 keeps four groups.
            UInt16 udalostVystup = 4;// pocet  udalosti a vystupu
            if (structure.bytes.Length == 386) udalostVystup = 5;
            if (structure.bytes.Length == 458) udalostVystup = 6;
            // Resets the read position so parsing always starts at byte 0, whatever the caller had
            // read before.
            structure.counter = 0;

            PulseOut = structure.read_u16_BE();

            rkWh = new UInt16[4];
            rkWh[0] = structure.read_u16_BE();
            rkWh[1] = structure.read_u16_BE();
            rkWh[2] = structure.read_u16_BE();
            rkWh[3] = structure.read_u16_BE();

            // Udalost always gets six rows of four slots so every flat Udalost property has a cell
            // to address. Rows at or past the group count stay null and consume no bytes.
            Udalost = new SmpOutputConfigUdalost[6][];
            for (int output = 0; output < 6; output++)
            {
                Udalost[output] = new SmpOutputConfigUdalost[4];
                if (output < udalostVystup)
                    for (int ts = 0; ts < 4; ts++)
                    {
                        // The event records for group 0 come first, then group 1, and so on. Each
                        // group takes 60 bytes.
                        Udalost[output][ts] = new SmpOutputConfigUdalostDB(structure.read_ByteArray(15), session);
                    }
            }

            // Vystup always has six slots as well, but only the first udalostVystup are read, and
            // they come after all the event records.
            Vystup = new SmpOutputConfigVystup[6];
            for (int output = 0; output < udalostVystup; output++)
            {
                Vystup[output] = new SmpOutputConfigVystupDB(structure.read_ByteArray(11), session);
            }

            // One byte per group, so the 314-byte layout gives four bytes here.
            VzorecUdalosti = structure.read_ByteArray(udalostVystup).bytes;

            // The input block is stored as the DB subtype so the InputDB cast succeeds.
            Input = new SmpInputConfigDB(structure.read_ByteArray(16), session);

            // A 414-byte structure keeps the four-group layout. After the input block the counter
            // stands at 314, and TIOconfig receives the structure with the remaining 100 bytes.
            if (structure.bytes.Length == 414) IOA = new TIOconfig(structure, session);
        }
        /// <summary>
        /// Vystup is typed for the DB subtype, and all six Udalost rows get four null slots so the
        /// Udalost setters can write. rkWh is left for its own setters to create.
        /// </summary>
        public SmpOutputConfigDB(Session session) : base(session)
        {
            Vystup = new SmpOutputConfigVystupDB[6];
            Udalost = new SmpOutputConfigUdalostDB[6][];
            Udalost[0] = new SmpOutputConfigUdalostDB[4];
            Udalost[1] = new SmpOutputConfigUdalostDB[4];
            Udalost[2] = new SmpOutputConfigUdalostDB[4];
            Udalost[3] = new SmpOutputConfigUdalostDB[4];
            Udalost[4] = new SmpOutputConfigUdalostDB[4];
            Udalost[5] = new SmpOutputConfigUdalostDB[4];
        }
        /// <summary>
        /// Chains to the session constructor with XPO's default session, so the arrays are
        /// allocated here as well.
        /// </summary>
        public SmpOutputConfigDB() : this(Session.DefaultSession)
        { }
    }
}
