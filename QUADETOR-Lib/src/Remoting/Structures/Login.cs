/*
 * Keeps a login's username and numeric password value only in encrypted, Base64-encoded form. XML
 * serialization therefore writes CryptedUsername and CryptedPassword, while the plain username and
 * PasswordD properties are ignored. Each plain property's setter encrypts through Encrypt, and its
 * getter decrypts through Decrypt; both use the default SymmetricAlgorithm with this instance's
 * key and IV fields. Failures in either direction surface as an empty string, or as 0 for the
 * password.
 */
using QUADETOR.Communication;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System;
using System.Text;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures {
    public class Login
    {
        [XmlElement("CryptedUsername")]
        public string usernameC { get; set; }
        public bool enabled { get; set; }
        [XmlElement("CryptedPassword")]
        public string hash { get; set; }

        /// <summary>
        /// Field initializers run before any constructor body, so key and IV are ready for the
        /// first encrypting setter; as private fields they are not serialized.
        /// </summary>
        byte[] IV = Encoding.ASCII.GetBytes("PLACEHOLDER_IV16");
        byte[] key = Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_0000000000000032");

        /// <summary>
        /// Both values pass through the property setters, so only their encrypted forms are stored.
        /// </summary>
        public Login(string _user, uint _hash, bool _enbl)
        {
            this.username = _user;
            this.enabled = _enbl;
            this.PasswordD = _hash;
        }


        private string Encrypt(uint input)
        {
            // The uint is encrypted as its decimal text, so 1234 is encrypted as "1234".
            return Encrypt(input.ToString());
        }

        private string Encrypt(string input)
        {
            string ret = string.Empty;

            try
            {
                SymmetricAlgorithm sa = SymmetricAlgorithm.Create();
                using (MemoryStream ms = new MemoryStream())
                {
                    using (ICryptoTransform ct = sa.CreateEncryptor(this.key, this.IV))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write))
                        {
                            // Disposing the writer closes the CryptoStream, which writes the final
                            // padded block into ms; ToArray runs only after that, so the
                            // ciphertext is complete.
                            using (var sw = new StreamWriter(cs, Encoding.ASCII))
                            {
                                sw.Write(input);
                            }
                        }
                    }
                    // Base64 turns the binary ciphertext into text that fits an XML element.
                    ret = Convert.ToBase64String(ms.ToArray());
                }
                sa.Clear();
            }
            catch
            {
            }

            // Any exception leaves ret empty, so callers get an empty string instead of an error.
            return ret;
        }

        private uint DecryptUint(string input)
        {
            uint s = 0;
            // A failed decryption gives an empty string, which TryParse rejects, leaving 0.
            uint.TryParse(Decrypt(input), out s);

            return s;
        }
        private string Decrypt(string input)
        {
            string ret = string.Empty;

            try
            {
                byte[] inputb = Convert.FromBase64String(input);
                using (MemoryStream ms = new MemoryStream())
                {
                    SymmetricAlgorithm sa = SymmetricAlgorithm.Create();
                    using (CryptoStream cs = new CryptoStream(ms, sa.CreateDecryptor(key, IV), CryptoStreamMode.Write))
                    {
                        cs.Write(inputb, 0, inputb.Length);
                        // Close flushes the final block into ms before it is read back as ASCII,
                        // the same encoding Encrypt wrote with.
                        cs.Close();
                        ret = Encoding.ASCII.GetString(ms.ToArray());
                    }
                }
            }
            catch
            {
            }

            return ret;
        }

        [XmlIgnore]
        public uint PasswordD
        {
            get
            {
                // A null hash, such as a deserialized login without CryptedPassword, reads as 0.
                if(this.hash != null)
                return this.DecryptUint(this.hash);
                return 0;
            }

            set
            {
                string h = this.Encrypt(value);
                // A failed encryption is stored as an empty string, not null.
                if (string.IsNullOrEmpty(h))
                {
                    this.hash = string.Empty;
                }
                else
                {
                    this.hash = h; ;
                }
            }
        }
        [XmlIgnore]
        public string username
        {
            get
            {
                // A null usernameC reads as an empty string.
                if (this.usernameC != null)
                    return this.Decrypt(this.usernameC);
                return string.Empty;
                
            }

            set
            {
                string h = this.Encrypt(value);
                if (string.IsNullOrEmpty(h))
                {
                    this.usernameC = string.Empty;
                }
                else
                {
                    this.usernameC = h; ;
                }
            }
        }

        public Login() { }
    }
}
