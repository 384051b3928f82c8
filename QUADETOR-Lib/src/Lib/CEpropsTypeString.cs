/*
 * Turns one stored EPropsType value into a short display label. The constructor stores the value,
 * and the overridden ToString maps it through a switch to a fixed string. Because ToString is
 * overridden, string interpolation or concatenation of the object gives this label rather than the
 * class name.
 */
namespace QUADETOR.Lib
{
    public class CEpropsTypeString
    {
        /// <summary>
        /// This field is public and mutable, so it can change after construction. ToString reads it
        /// on each call, so the label always follows the current value.
        /// </summary>
        public EPropsType propsType;
        public override string ToString()
        {
            string ret;
            // Several labels differ from their enum member names. For example, Simon, SMC_Comar,
            // KLASA and IOd each map to another string, so Enum.ToString on propsType would not
            // give the same result.
            switch (propsType)
            {
                case EPropsType.SM:
                    ret = "SM";
                    break;
                case EPropsType.Simon:
                    ret = "NEMO";
                    break;
                case EPropsType.Modem:
                    ret = "Modem";
                    break;
                case EPropsType.SMC_Comar:
                    ret = "SMC";
                    break;
                case EPropsType.SMD:
                    ret = "SMD";
                    break;
                case EPropsType.EM:
                    ret = "EM";
                    break;
                case EPropsType.Novar:
                    ret = "Novar";
                    break;
                case EPropsType.KWZ:
                    ret = "KWZ";
                    break;
                case EPropsType.KLASA:
                    ret = "ARTIQ";
                    break;
                case EPropsType.Universal:
                    ret = "Universal";
                    break;
                case EPropsType.UniversalF4:
                    ret = "UniversalF4";
                    break;
                case EPropsType.ZPA:
                    ret = "ZPA";
                    break;
                case EPropsType.NZR:
                    ret = "NZR";
                    break;
                case EPropsType.RC:
                    ret = "RC";
                    break;
                case EPropsType.MBUS:
                    ret = "MBUS";
                    break;
                case EPropsType.REST:
                    ret = "REST";
                    break;
                case EPropsType.IOd:
                    ret = "IO";
                    break;
                case EPropsType.Pegas:
                    ret = "Pegas";
                    break;
                case EPropsType.PQT:
                    ret = "PQT";
                    break;
                case EPropsType.Sydam:
                    ret = "Sydam";
                    break;
                case EPropsType.Peggy:
                    ret = "Peggy";
                    break;
                case EPropsType.Hades:
                    ret = "Hades";
                    break;
                // Undefined gives "N/A". So does any value with no case, including an integer cast
                // to EPropsType that no member names. ToString therefore never returns null.
                case EPropsType.Undefined:
                    ret = "N/A";
                    break;
                default:
                    ret = "N/A";
                    break;
            }
            return ret;
        }
        public CEpropsTypeString(EPropsType PT)
        {
            propsType = PT;
        }
    }
}
