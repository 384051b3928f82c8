/*
 * Holds MQTT publishing settings (broker, port, credentials, client id, output folder, GUID list
 * and database target) in a shape XmlSerializer can read and write. The password reaches XML only
 * through Client_pass_enc. Client_pass is an XML-ignored view that encrypts on set and decrypts on
 * get, using a marker prefix to tell encrypted values from plain ones, so a plain value in the XML
 * is still returned as is. Copying and equality work on the stored form and never decrypt.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class MQTTSetting
    {
        public bool MQTTEnabled { get; set; }
        public string outputfolder { get; set; }
        public List<string> GUIDList{ get; set; }
        public string ClientID { get; set; }
        public ToDB ToDB { get; set; }
        public string Broker { get; set; }
        public int BrokerPort{ get; set; }
        public string Client_user { get; set; }

        /// <summary>
        /// Only password form written to XML: either plain text or EncryptionMarker followed by
        /// Base64 ciphertext.
        /// </summary>
        [XmlElement("Client_pass_enc")]
        public string Client_pass_enc { get; set; }

        /// <summary>
        /// Fixed IV and key shared by every encryption, so the same password always yields the same
        /// Client_pass_enc.
        /// </summary>
        private byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
        private byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");

        /// <summary>
        /// Writes the ASCII bytes of input through the algorithm from SymmetricAlgorithm.Create()
        /// and returns Base64. Any exception yields an empty string, which the Client_pass setter
        /// treats as failure. Characters outside ASCII become '?' before encryption.
        /// </summary>
        private string Encrypt(string input)
        {
            string encrypted = string.Empty;
            try
            {
                var crypto = SymmetricAlgorithm.Create();
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    using (var cryptoTransform = crypto.CreateEncryptor(key, IV))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                        {
                            using (var writer = new System.IO.StreamWriter(cryptoStream, Encoding.ASCII))
                            {
                                writer.Write(input);
                            }
                        }
                    }
                    // Read only after the writer, crypto stream and transform are disposed,
                    // because disposing the CryptoStream flushes the final padded block into
                    // memoryStream.
                    encrypted = Convert.ToBase64String(memoryStream.ToArray());
                }
                crypto.Clear();
            }
            catch
            {
            }

            return encrypted;
        }
        /// <summary>
        /// Reverses Encrypt with the same key and IV; bad Base64 or ciphertext yields an empty
        /// string rather than an exception.
        /// </summary>
        private string Decrypt(string input)
        {
            string decrypted = string.Empty;
            try
            {
                var inputByteArray = Convert.FromBase64String(input);
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    var crypto = SymmetricAlgorithm.Create();
                    using (var cryptoStream = new CryptoStream(memoryStream, crypto.CreateDecryptor(key, IV), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
                        // Close flushes the final block before the buffer is read; reading earlier
                        // would lose the padded tail.
                        cryptoStream.Close();
                        decrypted = Encoding.ASCII.GetString(memoryStream.ToArray());
                    }
                }
            }
            catch
            {
            }

            return decrypted;
        }

        /// <summary>
        /// '#' and '!' are not Base64 characters, so this marker never occurs inside ciphertext and
        /// removing it leaves only the Base64 text.
        /// </summary>
        private readonly string EncryptionMarker = "#!#enc#!#";

        /// <summary>
        /// Get: null stays null, a marked value is decrypted, an unmarked one is returned
        /// unchanged. Set: the value is encrypted and marked, or stored plain and unmarked if
        /// Encrypt returned empty.
        /// </summary>
        [XmlIgnore]
        public string Client_pass
        {
            get
            {
             
                if (this.Client_pass_enc != null) 
                {
                    if (Client_pass_enc.StartsWith(this.EncryptionMarker))
                        return Decrypt(Client_pass_enc.Replace(EncryptionMarker, string.Empty));
                    else
                        return this.Client_pass_enc;
                }
                else
                    return null;
            }
            set
            {
                // A null value writes nothing to the stream, so when encryption succeeds it is
                // stored as the encrypted empty string and reads back as "" rather than null.
                string enc = this.Encrypt(value);
                if (string.IsNullOrEmpty(enc))
                    this.Client_pass_enc = value;
                else
                    this.Client_pass_enc = EncryptionMarker +  enc;                    
            }
        }
      


        /// <summary>
        /// Copies field by field, sharing the source's GUIDList and ToDB references; the password
        /// is copied in stored form, so it is not encrypted again. A null source gives a disabled
        /// setting with empty strings, leaving Broker, BrokerPort, Client_user and Client_pass_enc
        /// at their defaults.
        /// </summary>
        public MQTTSetting(MQTTSetting x)
        {
            if(x==null)
            {
                this.MQTTEnabled = false;
                this.outputfolder = "";
                this.GUIDList = null;                
                this.ClientID = "";
                this.ToDB = null;
            }
            else
            {
                this.MQTTEnabled = x.MQTTEnabled;
                this.outputfolder = x.outputfolder;
                this.GUIDList = x.GUIDList;
                this.ClientID = x.ClientID;
                this.ToDB = x.ToDB;
                this.Broker = x.Broker;
                this.BrokerPort = x.BrokerPort;
                this.Client_user = x.Client_user;
                this.Client_pass_enc = x.Client_pass_enc;
            }
        }

        /// <summary>
        /// client_pass_enc is stored as given: pass the stored, marked form; a plain string stays
        /// plain and Client_pass returns it unchanged.
        /// </summary>
        public MQTTSetting(bool enabled, string outfolder, List<string> GUIDs, string clientID, ToDB toDB, string broker, int brokerPort, string client_user , string client_pass_enc)
        {
            this.MQTTEnabled = enabled;
            this.outputfolder = outfolder;
            this.GUIDList = GUIDs;
            this.ClientID = clientID;
            this.ToDB = toDB;
            this.Broker = broker;
            this.BrokerPort = brokerPort;
            this.Client_user = client_user;
            this.Client_pass_enc = client_pass_enc;
        }

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs; every property keeps its default.
        /// </summary>
        public MQTTSetting()
        {
        }

        /// <summary>
        /// Compares the stored password form rather than decrypted text, ToDB through its !=
        /// operator, and GUIDList as a set. Both lists null is equal and one null is not; otherwise
        /// counts must match and each list must contain every entry of the other, in any order.
        /// With duplicates, ["a","a","b"] and ["a","b","b"] therefore compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            MQTTSetting val = obj as MQTTSetting;
            if (val == null)
                return false;

            if (val.MQTTEnabled != this.MQTTEnabled)
                return false;

            if (val.outputfolder != this.outputfolder)
                return false;

            if (val.ClientID != this.ClientID)
                return false;

            if (val.Client_user != this.Client_user)
                return false;

            if (val.Client_pass_enc != this.Client_pass_enc)
                return false;

            if (val.Broker != this.Broker)
                return false;

            if (val.BrokerPort != this.BrokerPort)
                return false;

            if (val.ToDB != this.ToDB)
                return false;

            // Reached only after every scalar field matched, so both lists being null means equal.
            if (val.GUIDList == null && this.GUIDList == null)
                return true;

            if ((val.GUIDList != null && this.GUIDList == null) || (val.GUIDList == null && this.GUIDList != null))
                return false;

            if (val.GUIDList.Count != this.GUIDList.Count)
                return false;

            foreach (string s in val.GUIDList)
            {
                if (!this.GUIDList.Contains(s))
                    return false;
            }

            foreach (string s in this.GUIDList)
            {
                if (!val.GUIDList.Contains(s))
                    return false;
            }

            return true;
        }
    }
}
