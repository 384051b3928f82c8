/*
 * Encrypts and decrypts strings with TripleDES, using the 16-byte password both as key and as IV,
 * and passes ciphertext around as Base64. Because both methods use the same algorithm name and
 * key/IV pair, output from sifrujString decrypts with desifrujString under the same password. Both
 * methods return null instead of throwing; exceptions are logged, but a bad key length is not.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using log4net;

namespace ENVIS.Model
{
    public class Encrypt
    {

        protected static readonly ILog log = LogManager.GetLogger(typeof(Encrypt));


        /// <summary>
        /// funkce pro sifrovani, heslo je pole 16 bajtu
        /// </summary>
        /// <param name="str"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string sifrujString(string str, byte[] password)
        {
            try
            {
                // Only a 16-byte password is accepted; any other length, or null, returns null
                // before any crypto object is created.
                if (password == null || password.Length != 16)
                    return null;
                SymmetricAlgorithm srm = System.Security.Cryptography.SymmetricAlgorithm.Create("TripleDes");
                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, srm.CreateEncryptor(password, password), CryptoStreamMode.Write);
                // StreamWriter encodes the text as UTF-8 by default, and StreamReader on the
                // decrypt side reads it back the same way.
                StreamWriter swEncrypt = new StreamWriter(csEncrypt);

                swEncrypt.Write(str);
                // The writer must flush into the crypto stream before FlushFinalBlock pads and
                // writes the last block; without this the final block would be missing from
                // msEncrypt.
                swEncrypt.Flush();
                csEncrypt.FlushFinalBlock();
                swEncrypt.Flush();
                // GetBuffer can be longer than the written data, so only Length bytes are encoded.
                return Convert.ToBase64String(msEncrypt.GetBuffer(), 0, (int)msEncrypt.Length);

            }
            catch (Exception ex)
            {
                Encrypt.log.Error("Unexcepted exception", ex);
                return null;
            }
        }

        // Decrypt the string.
        public static string desifrujString(string str, byte[] password)
        {
            try
            {
                if (password == null || password.Length != 16)
                    return null;
                // An empty or null input returns null without logging.
                if (string.IsNullOrEmpty(str))
                    return null;
                SymmetricAlgorithm srm = System.Security.Cryptography.SymmetricAlgorithm.Create("TripleDes");
                ICryptoTransform ct = srm.CreateDecryptor(password, password);
                // Invalid Base64, or a key that does not match, throws here or while reading. The
                // catch below turns that into a logged null.
                CryptoStream cryptostreamDecr = new CryptoStream(new MemoryStream(Convert.FromBase64String(str)), ct, CryptoStreamMode.Read);
                return new StreamReader(cryptostreamDecr).ReadToEnd();

            }
            catch (Exception ex)
            {
                // The log message includes the ciphertext that failed.
                Encrypt.log.Error(string.Format("Decryption failed:{0}", str), ex);
                return null;
            }
        }

    }
}
