using System.Collections.Generic;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Error code of a device (a bit field) and its text. int.MaxValue means the code was not read.
    /// </summary>
    public class ErrorCodeClass
    {
        public DeviceManager devM;
        public int Code;
        /// <summary>
        /// Set when the code holds a fault that makes downloaded records doubtful.
        /// </summary>
        public bool DownloadWarning;

        public ErrorCodeClass(DeviceManager devM, int code)
        {
            this.devM = devM;
            Code = code;
        }

        /// <summary>
        /// "OK" for 0, "" when not read, otherwise the set bits, e.g. 0x05 gives "E0, E2".
        /// </summary>
        public static string GetErrorS(int code)
        {
            if (code == int.MaxValue)
                return "";
            if (code == 0)
                return "OK";
            List<string> bits = new List<string>();
            for (int i = 0; i < 31; i++)
                if ((code & (1 << i)) != 0)
                    bits.Add("E" + i);
            return string.Join(", ", bits);
        }

        public override string ToString()
        {
            return GetErrorS(Code);
        }
    }
}
