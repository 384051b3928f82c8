using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Licence-file cipher. Its key and algorithm are not part of these sources, so no licence file
    /// can be read or written here: both directions refuse, and the licence checks answer "not licensed".
    /// </summary>
    public class EncryptDecryptLicense
    {
        public byte[] DecrypNew(byte[] data)
        {
            throw new InvalidOperationException("Licence data cannot be decoded.");
        }

        public LicStruct Decrypt_DeserializeLicense(byte[] data)
        {
            throw new InvalidOperationException("Licence data cannot be decoded.");
        }

        public byte[] EncryptLicenseNew(ulong value)
        {
            throw new InvalidOperationException("Licence data cannot be encoded.");
        }
    }
}
