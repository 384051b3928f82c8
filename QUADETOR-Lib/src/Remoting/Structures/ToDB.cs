/*
 * Stores the login details for a server database and decides how each of its two passwords,
 * Password and EPassword, is kept. A stored password takes one of three forms. It can be
 * plaintext, the EncryptionMarker prefix followed by Base64 ciphertext, or the CMsymb marker
 * meaning the value sits in the Windows Credential Manager under a target built from server,
 * database and user. PasswordD and EPasswordD read any form and write the encrypted one, while
 * EncryptPSW and PSWtoKredenc convert stored values in bulk.
 */
using Meziantou.Framework.Win32;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Prihlasovaci udaje k databazi na serveru, ukladani
    /// </summary>
    [Serializable]
    public class ToDB : IComparable<ToDB>
    {
        /// <summary>
        /// Serialized exactly as held, in whichever of the three forms it currently has.
        /// </summary>
        [XmlElement("Password")]
        public string Password { get; set; }
        [XmlIgnore]
        public Guid EUserGuid;


        byte[] IV = System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        byte[] key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_KEY_PLACEHOLDER_");
        /// <summary>
        /// Base64 text never contains '#', so this prefix cannot occur inside a ciphertext and
        /// Replace in the getters strips only the prefix.
        /// </summary>
        readonly string EncryptionMarker = "#!#enc#!#";
        /// <summary>
        /// Matched exactly: only a value equal to it is looked up in the Credential Manager;
        /// anything else is treated as ciphertext or plaintext.
        /// </summary>
        const string CMsymb = "#!CM";

        /// <summary>
        /// Same scheme as MailStruct: ASCII text, streams disposed before reading so the final
        /// block is written, a Base64 result, and an empty string on any exception.
        /// </summary>
        string Encrypt(string input)
        {
            string result = string.Empty;

            try
            {
                var crypt = System.Security.Cryptography.SymmetricAlgorithm.Create();

                using (var msEncrypt = new System.IO.MemoryStream())
                {
                    using (var encryptor = crypt.CreateEncryptor(key, IV))
                    {
                        using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            // create stream writer to crypto stream for encrypting
                            using (var swEncrypt = new System.IO.StreamWriter(csEncrypt, System.Text.Encoding.ASCII))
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
        /// Returns an empty string for invalid Base64 or a failed decryption.
        /// </summary>
        string Decrypt(string input)
        {
            string result = string.Empty;

            try
            {
                byte[] encBytes = Convert.FromBase64String(input);

                using (var msDecrypt = new System.IO.MemoryStream())
                {
                    var crypt = System.Security.Cryptography.SymmetricAlgorithm.Create();

                    using (var decStream = new System.Security.Cryptography.CryptoStream(msDecrypt, crypt.CreateDecryptor(key, IV), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        decStream.Write(encBytes, 0, encBytes.Length);
                        decStream.Close();
                        result = System.Text.Encoding.ASCII.GetString(msDecrypt.ToArray());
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
            // Checks the Credential Manager marker first, then the encryption prefix, else returns
            // the plaintext. For SQLServerName "np:SRV" and UserID "sa", the target is the fixed
            // prefix, '%', "SRV", '%', "sa". A missing credential gives null.
            get
            {
                if (Password != null)
                {
                    if (Password == CMsymb)
                    {
                        string d = SQLServerName;
                        if (d.StartsWith("np:")) d = d.Remove(0, 3);
                        return CredentialManager.ReadCredential("ENVIS" + '%' + d + '%' + UserID)?.Password;
                    }
                    if (Password.StartsWith(EncryptionMarker)) return Decrypt(Password.Replace(EncryptionMarker, string.Empty));
                    else
                        return Password;
                }
                else return null;
            }
            set
            {
                // A failed encryption stores the plaintext without the marker, which EncryptPSW
                // will later try to encrypt again.
                string encr = Encrypt(value);
                if (String.IsNullOrEmpty(encr))
                    Password = value;
                else
                    Password = EncryptionMarker + encr;
            }
        }


        public string SQLServerName { get; set; }

        public string DBName { get; set; }

        public string UserID { get; set; }


        public string EUserID { get; set; }

        /// <summary>
        /// Pri navazani spojeni XMLserializer nepouziva getter ani setter, k deserializaci pouzite nasledujici property!
        /// </summary>
        [XmlElement("EPassword")]
        public string EPassword { get; set; }

        [XmlIgnore]
        public string EPasswordD
        {
            // Works like PasswordD, but the Credential Manager target also names the database. For
            // server "SRV", database "DB" and EUserID "u", it is the prefix, then %SRV\DB%u.
            get
            {
                if (EPassword != null)
                {
                    if (EPassword == CMsymb)
                    {
                        string d = SQLServerName;
                        if (d.StartsWith("np:")) d = d.Remove(0, 3);
                        return CredentialManager.ReadCredential("ENVIS" + '%' + d + "\\" + DBName + '%' + EUserID)?.Password;
                    }
                    if (EPassword.StartsWith(EncryptionMarker)) return Decrypt(EPassword.Replace(EncryptionMarker, string.Empty));
                    else
                        return EPassword;
                }
                else return null;
            }
            set
            {
                string encr = Encrypt(value);
                if (String.IsNullOrEmpty(encr))
                    EPassword = value;
                else
                    EPassword = EncryptionMarker + encr;
            }
        }

        public ToDB()
        {

        }

        /// <summary>
        /// Assigning through PasswordD stores the password encrypted whenever encryption succeeds.
        /// </summary>
        public ToDB(string SQL, string DB, string UID, string Pass)
        {
            SQLServerName = SQL;
            DBName = DB;
            UserID = UID;
            PasswordD = Pass;
        }

        public ToDB(string SQL, string DB, string UID, string Pass, string EUID, string EPass)
        {
            SQLServerName = SQL;
            DBName = DB;
            UserID = UID;
            PasswordD = Pass;
            EUserID = EUID;
            EPasswordD = EPass;
        }


        public override string ToString()
        {
            return SQLServerName + '\\' + DBName;
        }

        /// <summary>
        /// Compares only DBName and SQLServerName, case-sensitively; users and passwords are
        /// ignored, so two logins to the same database are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is ToDB)) return false;
            return (obj as ToDB).DBName == this.DBName && (obj as ToDB).SQLServerName == this.SQLServerName;
        }

        public override int GetHashCode()
        {
            // Upper-casing makes "srv\db" and "SRV\DB" hash alike. Equal objects still share a
            // hash, because Equals is the stricter test.
            return ToString().ToUpper().GetHashCode();
        }

        /// <summary>
        /// Zasifruje plaintext hesla v ToDB
        /// </summary>
        /// <returns>true, pokud je neco zmeneno</returns>
        public bool EncryptPSW()
        {
            // Routes each non-null password lacking the encryption prefix back through its setter,
            // and returns true if either was rewritten.
            bool changed = false;

            string pass = this.Password;
            if (pass != null && !pass.StartsWith(EncryptionMarker))
            {
                PasswordD = pass; changed = true;
            }

            pass = this.EPassword;
            if (pass != null && !pass.StartsWith(EncryptionMarker))
            {
                EPasswordD = pass; changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Presune hesla do credential manageru a zamění plaintext symbolem
        /// </summary>
        public bool PSWtoKredenc()
        {
            // Writes each password not already equal to CMsymb into the Credential Manager with
            // LocalMachine persistence, then replaces the stored value with CMsymb. The secret is
            // read through PasswordD or EPasswordD before the overwrite; swapping the two steps
            // would store the marker itself. Null user IDs are written as empty user names.
            bool changed = false;
            string d = SQLServerName;
            if (d.StartsWith("np:")) d = d.Remove(0, 3);

            string pass = this.Password;
            if (pass != null && pass != CMsymb)
            {
                CredentialManager.WriteCredential("ENVIS" + '%' + d + '%' + UserID,
                    UserID ?? "", PasswordD, CredentialPersistence.LocalMachine);
                Password = CMsymb;
                changed = true;
            }

            pass = this.EPassword;
            if (pass != null && pass != CMsymb)
            {
                CredentialManager.WriteCredential("ENVIS" + '%' + d + "\\" + DBName + '%' + EUserID,
                    EUserID ?? "", EPasswordD, CredentialPersistence.LocalMachine);
                EPassword = CMsymb;
                changed = true;
            }
            
            return changed;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Orders by the server\database text using culture-sensitive comparison. A null
            // argument gives a positive result, and a non-ToDB argument throws on the cast.
            return this.ToString().CompareTo(((ToDB)obj)?.ToString());
        }

        public int CompareTo(ToDB obj)
        {
            return this.ToString().CompareTo(obj?.ToString());
        }
        #endregion

        /// <summary>
        /// A stricter equality than Equals: it also compares UserID and the stored Password text.
        /// The same password kept in different forms (plaintext, encrypted or CMsymb) therefore
        /// counts as different.
        /// </summary>
        public class EQSQLUser : IEqualityComparer<ToDB>
        {
            public bool Equals(ToDB x, ToDB y)
            {
                if (x == y) return true;
                if (x == null) return false;
                return (x.DBName == y.DBName) && (x.Password == y.Password) && (x.SQLServerName == y.SQLServerName)
                    && (x.UserID == y.UserID);
            }

            public int GetHashCode(ToDB obj)
            {
                // Null strings map to a fixed constant so that a null field still contributes to
                // the hash.
                int HashOrConstant(string s)
                {
                    if (s != null)
                        return s.GetHashCode();
                    else
                        return 12354683;
                }
                return HashOrConstant(obj.DBName) ^ HashOrConstant(obj.DBName) ^ HashOrConstant(obj.Password) ^ HashOrConstant(obj.SQLServerName) ^ HashOrConstant(obj.UserID);
            }
        }
    }
}
