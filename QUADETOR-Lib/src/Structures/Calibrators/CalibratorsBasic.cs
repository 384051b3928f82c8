using System;
using QUADETOR.Structures.Calibrators;

namespace QUADETOR.Structures.Calibrators
{
    /// <summary>
    ///	<para xml:lang="cs">Základní komunikační funkce.</para>
    /// </summary>
    public class CalibratorsBasic
    {
        /// <summary>
        ///	<para xml:lang="cs">Základní komunikační funkce.</para>
        /// </summary>
        public class Globls
        {
            /// <summary>
            ///	<para xml:lang="cs">Adresa generátoru.</para>
            /// </summary>
            public static int Addr;
            /// <summary>
            ///	<para xml:lang="cs">Číslo COM portu generátoru.</para>
            /// </summary>
            public static string ComPort;
            /// <summary>
            ///	<para xml:lang="cs">Přenosová rychlost.</para>
            /// </summary>
            public static int PortSpeed;
            /// <summary>
            ///	<para xml:lang="cs">Typ kalibráturu.</para>
            /// </summary>
            public static ETyp_Kalibratoru TypKalibratoru = ETyp_Kalibratoru.Undefined;

            /// <summary>
            ///	<para xml:lang="cs">TRUE pokud je kalibrátor připojen.</para>
            /// </summary>
            public static bool connected
            {
                get
                {
                    // Undefined is checked first, so no driver is asked about its connection
                    // before a calibrator type has been identified.
                    if (TypKalibratoru == ETyp_Kalibratoru.Undefined) return false;
                    if (TypKalibratoru == ETyp_Kalibratoru.Fluke) return FlukeKalibrator.Globls.connected;
                    if (TypKalibratoru == ETyp_Kalibratoru.Meatest_New) return MeatestNewKalibrator.Globls.connected;
                    // Meatest_Old takes its connection state from MeatestNewKalibrator, the same
                    // driver that serves its commands through the Old variants.
                    if (TypKalibratoru == ETyp_Kalibratoru.Meatest_Old) return MeatestNewKalibrator.Globls.connected;
                    if (TypKalibratoru == ETyp_Kalibratoru.Meatest_New2) return MeatestNewKalibrator2.Globls.connected;
                    return false;
                }
            }
            /// <summary>
            ///	<para xml:lang="cs">TRUE pokud mají být převody hodnot do kalibrátoru zpomaleny.</para>
            /// </summary>
            public static bool SlowValues
            {
                get
                {
                    // The getter always reports false whatever was last assigned, so this property
                    // cannot be read back to learn the driver setting.
                    return false;
                }

                set
                {
                    // The setting is passed on only while a calibrator is connected, and only the
                    // Fluke driver takes it. For every other type the assignment does nothing.
                    if (!connected) return;
                    switch (TypKalibratoru)
                    {
                        case ETyp_Kalibratoru.Fluke:
                            FlukeKalibrator.Gvalues.SlowValues = value;
                            break;
                        default:
                            break;
                    }
                }
            }
            /// <summary>
            ///	<para xml:lang="cs">Klič k vyvolání logického vyvolání hledání kalibrátoru Fluke.</para>
            ///	<para xml:lang="cs">Pokud 0 nebude se volat Fluke kalibrátor.</para>
            ///	<para xml:lang="cs">Pokud 1 bude se Fluke hledat.</para>
            ///	<para xml:lang="cs">Pokud 2 bude se MeatestNewKalibrator2 hledat.</para>
            /// </summary>
            public static int FindFluke=0;
        }

        /// <summary>
        ///	<para xml:lang="cs">Pokud v ...CS je soucastí tohoto typu, je kalibrátor dostupný.</para>
        /// </summary>
        public enum ETyp_Kalibratoru
        {
            /// <summary>
            ///	<para xml:lang="cs">Konstanta Meatest_Old.</para>
            /// </summary>
            Meatest_Old,
            /// <summary>
            /// Undefined is the initial value of TypKalibratoru and the only value that connected
            /// treats as "no calibrator" without asking a driver.
            /// </summary>
            Meatest_New,
            Meatest_New2,
            Fluke, Undefined,
            /// <summary>MT5000 calibrator: no driver here, Identify never gives it.</summary>
            MT5000,
            /// <summary>Meatest M133C: OpenPort cannot tell it from an M133 (both answer "MEATEST,M133"), so it is never identified.</summary>
            MET_133C,
            Fluke6100a = Fluke,
            /// <summary>Meatest M133 (OpenPort gives Meatest_New for an "MEATEST,M133" answer).</summary>
            MET = Meatest_New
        }
        /// <summary>
        ///	<para xml:lang="cs">Otevření kalibrátoru Meatest.</para>
        /// </summary>
        /// <param name="Addr"></param>
        /// <param name="ComPort"></param>
        /// <param name="PortSpeed"></param>
        /// <param name="id"></param>
        /// <param name="sip"></param>
        /// <returns></returns>
        public static bool OpenPort(int Addr, string ComPort, int PortSpeed, int id, string sip)
        {
            //Vrátí hodnotu TRUE pokud došlo k nastavení portu, nebo pokud je port už nastaven.
            if (Globls.connected) return true;
            // The id picks a preset network address, 1 to 3. Any other id leaves the address empty
            // unless sip supplies one.
            string s = "";
            if (id == 1)
            {
                s = "10.1.1.141";
            }
            if (id == 2)
            {
                s = "10.0.7.60";
            }
            if (id == 3)
            {
                s = "10.0.7.50";
            }
            // A non-empty sip always overrides the address chosen by id.
            if (!String.IsNullOrEmpty(sip)) s = sip;
            // The port settings are stored before Identify runs, because the Meatest_New branch of
            // Identify reads ComPort and PortSpeed from Globls.
            Globls.Addr = Addr;
            Globls.ComPort = ComPort;
            Globls.PortSpeed = PortSpeed;
            Globls.SlowValues = false;
            // Identify picks the driver to try from FindFluke. Set FindFluke before calling
            // OpenPort.
            Globls.TypKalibratoru = CalibratorsBasic.Identify(s);
            // Undefined is the only result that counts as failure. Any identified type returns
            // true.
            if (Globls.TypKalibratoru == ETyp_Kalibratoru.Undefined) return false;
            return true;
        }
        /// <summary>
        ///	<para xml:lang="cs">Identifikuje typ kalibrátoru podle portu a tabulky identifikovaného HW.</para>
        /// </summary>
        /// <param name="ip"></param>
        /// <returns>Hodnotu ze seznamu ETyp_Kalibratoru definující typ kalibrátoru</returns>
        public static ETyp_Kalibratoru Identify(string ip)
        {
            // FindFluke 1 tries Fluke first. If Fluke does not open, the code goes on to the
            // Meatest_New check below.
            if (Globls.FindFluke == 1)
            {
                if (!FlukeKalibrator.Globls.connected)
                {
                    // The Fluke driver is opened with a fixed argument of 18; the address, port
                    // and speed passed to OpenPort are not used here.
                    if (FlukeKalibrator.OpenPort(18)) return ETyp_Kalibratoru.Fluke;
                }
                else
                {
                    return ETyp_Kalibratoru.Fluke;
                }
            }
            // FindFluke 2 uses the network address, and Meatest_New2 is returned only when the
            // driver's OpenPort reports a connection.
            if (Globls.FindFluke == 2)
            {
                if (MeatestNewKalibrator2.OpenPort(0, ip)) return ETyp_Kalibratoru.Meatest_New2;
                return ETyp_Kalibratoru.Undefined;
            }
            // Here the Meatest driver's own OpenPort result becomes the identified type, so it may
            // come back as Undefined.
            if (!MeatestNewKalibrator.Globls.connected) return MeatestNewKalibrator.OpenPort(Globls.ComPort, Globls.PortSpeed);
            return ETyp_Kalibratoru.Meatest_New;
        }
        /// <summary>
        ///	<para xml:lang="cs">Komunikace s kalibrátorem. Slouží pro posílání speciálních příkazů.</para>
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Comunicate(string s)
        {
            // Meatest_Old and Undefined give the text "NO INICIALIZED" and send nothing to the
            // instrument.
            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    // This text is returned as the reply, so callers must compare against it to
                    // tell it from a real answer.
                    return "NO INICIALIZED";
                case ETyp_Kalibratoru.Meatest_New:
                    return MeatestNewKalibrator.Comunicate(s);
                case ETyp_Kalibratoru.Fluke:
                    return FlukeKalibrator.SendMessage(s);
                case ETyp_Kalibratoru.Meatest_New2:
                    return MeatestNewKalibrator2.SendMessage(s);
                case ETyp_Kalibratoru.Undefined:
                    return "NO INICIALIZED";
                default:
                    return "NO INICIALIZED";
            }
        }
        /// <summary>
        ///	<para xml:lang="cs">Nastavení parametrů kalibrátoru.</para>
        /// </summary>
        /// <param name="f"></param>
        /// <param name="U"></param>
        /// <param name="I"></param>
        public static void SetValues(float f, float U, float I)
        {
            // When nothing is connected the call returns without effect and reports no error.
            if (!Globls.connected) return;

            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    // The Old path has no three-value form, so the phase is sent as 0.
                    MeatestNewKalibrator.SetValuesOld(f, U, I, 0);
                    break;
                case ETyp_Kalibratoru.Meatest_New:
                    MeatestNewKalibrator.SetValues(f, U, I);
                    break;
                case ETyp_Kalibratoru.Fluke:
                    FlukeKalibrator.SetValues(f, U, I);
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    MeatestNewKalibrator2.SetValues(f, U, I);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///	<para xml:lang="cs">Nastavení parametrů a zapnutí kalibrátoru.</para>
        /// </summary>
        /// <param name="f">Kmitočet v Hz</param>
        /// <param name="U">Napětí v V</param>
        /// <param name="I">Proud v A</param>
        /// <param name="fi">Fázový úhel v základní radianu</param>
        public static void SetValues(float f, float U, float I, float fi)
        {
            // fi is a phase angle in radians, as the doc comment states, and is passed to each
            // driver unchanged.
            if (!Globls.connected) return;

            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    MeatestNewKalibrator.SetValuesOld(f, U, I, fi);
                    break;
                case ETyp_Kalibratoru.Meatest_New:
                    MeatestNewKalibrator.SetValues(f, U, I, fi);
                    break;
                case ETyp_Kalibratoru.Fluke:
                    FlukeKalibrator.SetValues(f, U, I, fi);
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    MeatestNewKalibrator2.SetValues(f, U, I, fi);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///	<para xml:lang="cs">Nastavení parametrů výstupu kalibrátoru při měření energií.</para>
        /// </summary>
        /// <param name="U"></param>
        /// <param name="I"></param>
        public static void SetEnergy(float U, float I, float t)
        {
            if (!Globls.connected) return;

            // Only the Meatest_New and Meatest_New2 drivers support energy output. For Fluke and
            // Meatest_Old the call does nothing.
            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_New:
                    MeatestNewKalibrator.SetEnergy(U, I, t);
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    MeatestNewKalibrator2.SetEnergy(U, I, t);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///	<para xml:lang="cs">Vypnutí kalibrátoru (přechod do pohotovostního stavu).</para>
        /// </summary>
        public static void Vypni()
        {
            // Standby is sent only to a connected calibrator. If none is connected, the output is
            // left as it was.
            if (!Globls.connected) return;

            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    MeatestNewKalibrator.VypniOld();
                    break;
                case ETyp_Kalibratoru.Meatest_New:
                    MeatestNewKalibrator.Vypni();
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    MeatestNewKalibrator2.Vypni();
                    break;
                case ETyp_Kalibratoru.Fluke:
                    FlukeKalibrator.Vypni();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///	<para xml:lang="cs">Nastavení typu napětí a proudu na stejnosměrný.</para>
        /// </summary>
        public static void SetDC()
        {
            if (!Globls.connected) return;

            // Only Meatest_Old needs an explicit switch to DC. The other types are not sent any
            // command here.
            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    MeatestNewKalibrator.SetDC_old();
                    break;
                case ETyp_Kalibratoru.Meatest_New:
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    break;
                case ETyp_Kalibratoru.Fluke:
                    break;
                case ETyp_Kalibratoru.Undefined:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        ///	<para xml:lang="cs">Nastavení typu napětí a proudu na střídavý.</para>
        /// </summary>
        public static void SetAC()
        {
            if (!Globls.connected) return;

            // Only Meatest_Old needs an explicit switch to AC. The other types are not sent any
            // command here.
            switch (Globls.TypKalibratoru)
            {
                case ETyp_Kalibratoru.Meatest_Old:
                    MeatestNewKalibrator.SetAC_old();
                    break;
                case ETyp_Kalibratoru.Meatest_New:
                    break;
                case ETyp_Kalibratoru.Meatest_New2:
                    break;
                case ETyp_Kalibratoru.Fluke:
                    break;
                case ETyp_Kalibratoru.Undefined:
                    break;

                default:
                    break;
            }
        }

    }
}

namespace QUADETOR.Types
{
    /// <summary>
    /// Calibrator addresses the calibration form (ENVIS.Daq) passes as the first argument of
    /// CalibratorsBasic.OpenPort (Globls.Addr): MTspVSYM is the generator at address 18, the address
    /// the form's other OpenPort call and the Fluke driver use.
    /// </summary>
    public enum ECalibrators
    {
        MTspVSYM = 18
    }
}
