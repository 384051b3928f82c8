/*
 * Holds SMTP mail settings as they travel in XML, with the password kept only in the
 * CryptedPassword element. PasswordD encrypts on set and decrypts on get through Encrypt and
 * Decrypt. Both share the key and IV fields and the platform's default symmetric algorithm, and
 * both swallow any exception and return an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class MailStruct
    {
        [XmlElement("Smtp_IP")]
        public string smtp_IP { get; set; }
        [XmlElement("Smtp_Port")]
        public int smtp_Port { get; set; }
        [XmlElement("Smtp_login_name")]
        public string login { get; set; }

        public bool enabled { get; set; }

        public bool ssl { get; set; }

        /// <summary>
        /// Pri navazani spojeni XMLserializer nepouziva getter ani setter, k deserializaci pouzite nasledujici property!
        /// Plaintext - nevhodny ulozeny v ostrem provozu, pouzijte prosim property PasswordD
        /// </summary>
        [XmlElement("CryptedPassword")]
        public string cryppass { get; set; }

        /// <summary>
        /// Shared by Encrypt and Decrypt; text encrypted with one key and IV pair can be read back
        /// only with the same pair.
        /// </summary>
        byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_KEY_PLACEHOLDER_");
        /// <summary>
        /// Writes the text as ASCII, so characters outside ASCII become '?' before encryption. The
        /// memory stream is read only after the writer and crypto stream are disposed, because
        /// disposal writes the final padded block. The result is Base64.
        /// </summary>
        string Encrypt(string input)
        {
            string result = string.Empty;

            try
            {
                var crypt = SymmetricAlgorithm.Create();

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (ICryptoTransform encryptor = crypt.CreateEncryptor(key, IV))
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            // create stream writer to crypto stream for encrypting
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt, Encoding.ASCII))
                            {
                                // encrypt data
                                swEncrypt.Write(input);
                            }
                        }
                    }

                    result = Convert.ToBase64String(msEncrypt.ToArray());
                }

                crypt.Clear();
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Pushes the Base64-decoded bytes through a decrypting stream into memory. Close must run
        /// before ToArray so the last block is unpadded and flushed. Invalid Base64 or a failed
        /// decryption yields an empty string.
        /// </summary>
        string Decrypt(string input)
        {
            string result = string.Empty;

            try
            {
                byte[] encBytes = Convert.FromBase64String(input);

                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    var crypt = SymmetricAlgorithm.Create();

                    using (CryptoStream decStream = new CryptoStream(msDecrypt, crypt.CreateDecryptor(key, IV), CryptoStreamMode.Write))
                    {
                        decStream.Write(encBytes, 0, encBytes.Length);
                        decStream.Close();
                        result = Encoding.ASCII.GetString(msDecrypt.ToArray());
                    }
                }
            }
            catch { }

            return result;
        }
        /// <summary>
        /// Retrieving decrypted password
        /// </summary>
        [XmlIgnore]
        public string PasswordD
        {
            get 
            {
                // A null stored value reads back as null rather than being passed to Decrypt.
                if (cryppass != null)
                    return Decrypt(cryppass);
                else
                    return null;
            }
            set 
            {
                // If encryption fails, the value is stored as given, so cryppass may hold
                // plaintext.
                string encr = Encrypt(value);
                if (String.IsNullOrEmpty(encr))
                    cryppass = value;
                else
                    cryppass = encr;
            }
        }
        [XmlElement("Sender")]
        public string sender { get; set; }
        public List<string> receiver { get; set; }
        [XmlElement("Path_to_Attachment")]
        public string attachment { get; set; }

        /// <summary>
        /// Serialized as Last_send.
        /// </summary>
        [XmlElement("Last_send")]
        public DateTime LastSend { get; set; }

        public int SendTime { get; set; }
    }

   
}
