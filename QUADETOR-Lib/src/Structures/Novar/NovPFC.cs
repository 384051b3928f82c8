using System.Xml.Serialization;
using Lib.Communication;
using Lib.Dt.Enums;
using Lib.Functions;
using Lib.Functions.FromDevice;

namespace QUADETOR.Structures.Novar
{
    /// <summary>
    /// Controller state held for display. Every KON and BAR element is created in the constructor,
    /// so callers can write fields without null checks.
    /// </summary>
    public class NovPFC
    {
        #region Struct definitions
        /// <summary>
        /// Osm KONZÜ – 3 byty
        /// </summary>
        public class TKON
        {
            /// <summary>
            /// Typ připojení
            /// bit 0 = 0 … L1 – N
            /// bit 0 = 1 … L1 - L2
            /// </summary>
            public int typ;
            /// <summary>
            /// Shodně s Typ
            /// </summary>
            public int typ2;
            /// <summary>
            /// Typ fáze
            /// bit 0 = 0 … L1
            /// bit 1 = 1 … L2
            /// bit 2 = 1 … L3
            /// </summary>
            public int phase;
            /// <summary>
            /// Shodně s Typem fáze
            /// </summary>
            public int phase2;
            /// <summary>
            /// Globální stavový příznak
            /// bit 0 … K.off (pokud indikuje chybu připojení – bit 4) nebo T.off (pokud indikuje chybu teploty – bit 5)
            /// bit 1 … K.hot
            /// bit 2 … K.over
            /// bit 3 … K.FH
            /// bit 4 … C.E
            /// bit 5 … T.E
            /// bit 6 … T.comp
            /// bit 7 … VLP
            /// </summary>
            public int gState;
        }
        /// <summary>
        /// BardyVstupů – 4 byty
        /// </summary>
        public class TBAR
        {
            /// <summary>
            /// Typ signálu
            /// bit 0: 1 = bipolární vstup
            /// 01b UNI vstup
            /// 00b 0-40 (CS) vstup
            /// bit 1: 0 = 0-40 (CS) vstup
            /// 10b 4-20 mA vstup
            /// 11b 0-10 V vstup
            /// bit 2: Rozvinutí stupnice
            /// 0 … 250%
            /// 1 … 100%
            /// bit 3: Příznak skupiny analogových vstupů
            /// bity 4, 5, 6 a 7 nejsou aktuálně použity a zapisují se 0.
            /// </summary>
            public int typ;
            public int value;
            /// <summary>
            /// Hodnota sloupce v %
            /// </summary>
            public float value2;
            /// <summary>
            /// Poloha sloupce v měřítku 0…255, kdy 0 je dole (při pohledu zepředu) a 255 je nahoře)
            /// </summary>
            public int y;
            /// <summary>
            /// Stavové příznaky (analogové vstupy)
            /// bit 0 … F3.min (menší než 0%),
            /// bit 1 … F3.high (FH +5%)
            /// </summary>
            public int gState;
            /// <summary>
            /// Stavové příznaky (digitální vstupy)
            /// Význam bitů je shodný s Pozice 333, data Fb (Popis Pozice 333, odst.2.2.1)"; zleva shora – 0, 1, … , 7
            /// </summary>
            public int gState2;
        }
        #endregion

        #region Vars
        /// <summary>
        /// 3 x 9 prvků (fáze L1, L2, L3 (v tomto pořadí), reléčkové a vstupní binární skupiny)
        /// </summary>
        [XmlIgnore]
        public TKON[,] KON = new TKON[3, 9];
        /// <summary>
        /// 4 prvky analogové vstupní skupiny
        /// </summary>
        public TBAR[] BAR = new TBAR[4];
        /// <summary>
        /// Odlehčovací vstup = 8 prvků
        /// </summary>
        public float[] CHL = new float[8];
        /// <summary>
        /// Lokální stavové příznaky analogových vstupů
        /// bit 4 … F3’ (necelé nebo odstavené FH)
        /// </summary>
        public int BAR_Y = 0;
        /// <summary>
        /// 8-byte structure (start from CNT[131], perfored in line 14,  counted from 0, offset 131th byte=26th bit)
        /// </summary>
        public int val_subtype;
        /// <summary>
        /// Celkové množství jalové energie spotřebované [kvarh x 10-1]
        /// </summary>
        public float val_1;
        /// <summary>
        /// Celkové množství jalové energie vyprodukované [kvarh x 10-1]
        /// </summary>
        public float val_2;
        /// <summary>
        /// Okamžitý celkový činný nebo jalový (podle konfigurace) výkon na výstupu
        /// der. hodnota; 2B s pohyb. řád. | kV | AP | AF
        /// </summary>
        public float val_3;
        /// <summary>
        /// Absolutní hodnota Val3
        /// pouze v HEX, velikost 4 bajty
        /// </summary>
        public float val_3p;
        /// <summary>
        /// Pomocná hodnota pro FU regulaci
        /// </summary>
        public float tmp1;
        /// <summary>
        /// Pomocná hodnota pro regulaci
        /// </summary>
        public float tmp2;
        /// <summary>
        /// 0x0F
        /// </summary>
        public int flags;
        /// <summary>
        /// Maska alarmu, která se nastaví, pokud je daný alarm aktivován
        /// </summary>
        public uint Alarm; // 4 bajty
        /// <summary>
        /// Maska stavu alarmu, která určuje, zda je daný alarm aktuálně detekován
        /// </summary>
        public uint AlarmSig; // 4 bajty
        /// <summary>
        /// Maska akce po vzniku alarmu, která určuje, co se stane v důsledku tohoto alarmu (makro)
        /// </summary>
        public uint AlarmAction; // 4 bajty
        /// <summary>
        /// Potřebné pro Raptor
        ///  - byte 21 (counted from 0) v raptoru a f2
        /// </summary>
        public int RegMode;
        /// <summary>
        /// Potřebné pro Raptor
        ///  - byte 22 (counted from 0) v raptoru a f2
        /// </summary>
        public int State;
        /// <summary>
        /// Potřebné pro Raptor
        /// </summary>
        public int AvgRegTime;
        /// <summary>
        /// Potřebné pro Raptor v binárním režimu
        ///  - byte 24 (counted from 0) v raptoru a f2
        ///  - pro QUADETOR: perioda přepínání na úvod v minutách
        /// </summary>
        public float Reg_Time0 = 0;
        /// <summary>
        /// Potřebné pro Raptor v binárním režimu
        /// </summary>
        public float Reg_Time1 = 0;
        /// <summary>
        /// Potřebné pro Raptor v binárním režimu
        /// </summary>
        public float Reg_Time2 = 0;
        /// <summary>
        /// Potřebné pro Raptor v binárním režimu
        /// </summary>
        public float Reg_Time3 = 0;
        /// <summary>
        /// Potřebné pro Raptor
        ///  - byte 40 až 43 (counted from 0) v raptoru a f2
        ///  - výkon v kW pro 3 fáze RMS, 10 bytů
        /// </summary>
        public float pwr3;
        /// <summary>
        /// Potřebné pro Raptor
        ///  - byte 44,45 (counted from 0) v raptoru a f2
        /// </summary>
        public int Info;
        /// <summary>
        /// Potřebné pro Raptor
        ///  -byte 100 (counted from 0) v raptoru a f2 pro QUADETOR: i
        /// </summary>
        public int Outputs;
        /// <summary>
        /// Potřebné pro Raptor
        ///  -byte 124 (counted from 0) v raptoru a f2 pro QUADETOR: T
        /// </summary>
        public float Temp;
        /// <summary>
        /// PFC100: f3 flag (binární mod)
        /// </summary>
        public bool F3 = false;
        /// <summary>
        /// PFC100: f1Y flag (binární mod)
        /// </summary>
        public bool F1Y = false;

        /// <summary>
        /// XmlSerializer cannot handle the two-dimensional KON array, which is why KON carries
        /// [XmlIgnore]. This jagged copy of 3 rows by 9 is what is written and read instead.
        /// </summary>
        public TKON[][] KONSerializace {
            get
            {
                // Each get builds new outer arrays, so assigning into the returned array does not
                // change KON. Only the TKON objects themselves are shared.
                TKON[][] ret = { new TKON[9], new TKON[9], new TKON[9] };
                for (int cnt = 0; cnt < 3; cnt++)
                    for (int kon = 0; kon < 9; kon++)
                        ret[cnt][kon] = KON[cnt, kon];
                return ret;
            }
            set
            {
                // The setter needs a value with at least 3 rows of 9 elements, or it throws
                // IndexOutOfRangeException. A null element is stored as null and replaces the
                // instance the constructor made.
                for (int cnt = 0; cnt < 3; cnt++)
                    for (int kon = 0; kon < 9; kon++)
                        KON[cnt, kon] = value[cnt][kon];
            }
        }
        #endregion

        #region Construktor
        /// <summary>
        /// Fills all 27 KON cells and all 4 BAR cells, so the serializer and the display never meet
        /// a null element.
        /// </summary>
        public NovPFC()
        {
            for (byte i = 0; i < 3; i++)
            {
                for (byte j = 0; j < 9; j++)
                {
                    KON[i, j] = new TKON();
                }
            }
            for (byte i = 0; i < 4; i++)
            {
                BAR[i] = new TBAR();
            }
        }
        #endregion
    }
}
