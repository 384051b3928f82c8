/*
 * Holds the encryption state for one device handshake. RequestHandshake reads the device's version
 * byte and 12-byte id, looks up a 32-byte pre-shared key through PSKManager or a temporary key
 * from AddTempKey, and for version 1 creates a random generator, SHA-256 and HMAC-SHA256 objects
 * and an AES object set to CBC with PKCS7 padding. Open clears the flags before use. Close and
 * Dispose release the crypto objects and clear the same flags. GetRandom draws from the generator,
 * so it needs a successful version 1 handshake first.
 */
using System;
using System.Security.Cryptography;
using QUADETOR.Types;
using log4net;

namespace QUADETOR.Lib
{
    public class EncryptionManager
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(EncryptionManager));

        public enum Erequest
        {
            Initialized = 0,
            NoKey = 1,
            unknownMessage = 2,
            /// <summary>The handshake was set up (ENVIS.DAL tests it under this name).</summary>
            Success = Initialized,
            /// <summary>No handshake: no key for the device or its version is not supported.</summary>
            Failed = NoKey,
        }

        public uint LogedUserPin = 0;
        public string LogedUserName = "", uidt = "";
        public int DAQEncryptVersion = 1, DeviceEncryptVersion = 0;
        public bool UseEncryption;
        public RNGCryptoServiceProvider rng;
        public SHA256Managed hash;
        public HMACSHA256 HMAC;
        public Aes crypt;
        public byte[] PK;
        public byte[] uid;
        public bool Initialized;
        public bool InvalidKey, EncryptionRequested;
        public TupleC<string, byte[]> tempKey;

        /// <summary>
        /// Keeps the temporary key only when the id string is exactly 29 characters and the key
        /// exactly 32 bytes. Any other input is ignored and leaves an earlier temporary key in
        /// place.
        /// </summary>
        public void AddTempKey(string newuidt, byte[] newkey)
        {
            if (string.IsNullOrEmpty(newuidt))
                return;
            if (newuidt.Length != 29)
                return;
            if (newkey == null)
                return;
            if (newkey.Length != 32)
                return;
            tempKey = new TupleC<string, byte[]>(newuidt, newkey);
        }
        public void Open()
        {
            UseEncryption = false;
            Initialized = false;
            InvalidKey = false;
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (rng != null)
            {
                rng.Dispose();
                rng = null;
            }
            if (hash != null)
            {
                hash.Dispose();
                hash = null;
            }
            if (HMAC != null)
            {
                HMAC.Dispose();
                HMAC = null;
            }
            if (crypt != null)
            {
                crypt.Dispose();
                crypt = null;
            }
            UseEncryption = false;
            Initialized = false;
            InvalidKey = false;
        }



        public Erequest RequestHandshake(QUADETOR.Structures.ByteArray ba)
        {
            // Needs at least 13 bytes: one version byte followed by the 12-byte id. The counter is
            // reset so reading starts at the first byte.
            if (ba.bytes.Length < 13) return Erequest.unknownMessage;

            ba.counter = 0;
            DeviceEncryptVersion = ba.read_u8();

            TupleC<string, byte[]> tc = null;

            try
            {

                // A failure while converting the id or decoding the stored key is only logged and
                // leaves tc null. That ends in NoKey unless a temporary key matches.
                uidt = PSKManager.pskmanager.BtS(ba.read_Bytes(12), 0);
                string pskLs = PSKManager.pskmanager.ReadPSK(uidt);

                if (!string.IsNullOrEmpty(pskLs))
                {
                    byte[] keyls = System.Convert.FromBase64String(pskLs);
                    if (keyls.Length == 32) tc = new TupleC<string, byte[]>(uidt, keyls);
                }
            }
            catch (Exception ex) { log.Error(ex); }


            // A temporary key replaces any stored key when its id equals the device id or the
            // constant id written in this line.
            if (tempKey != null && (tempKey.Item1 == uidt || tempKey.Item1 == "0000-0000-0000-0000-0000-0000")) tc = tempKey;

            if (tc == null) return Erequest.NoKey;

            // A device version above what this side supports gets NoKey: device version 2 against
            // DAQEncryptVersion 1 fails here.
            if (DeviceEncryptVersion > DAQEncryptVersion) return Erequest.NoKey;

            // A repeated handshake releases the previous objects first, so none are left open when
            // new ones are created.
            if (Initialized) Dispose();

            // Only version 1 sets up encryption. Version 0 falls through to NoKey, after any
            // earlier state has already been disposed above.
            if (DeviceEncryptVersion == 1)
            {
                rng = new RNGCryptoServiceProvider();
                hash = new SHA256Managed();
                HMAC = new HMACSHA256();
                crypt = Aes.Create();
                crypt.Mode = CipherMode.CBC;
                crypt.Padding = PaddingMode.PKCS7;
                crypt.BlockSize = 128;
                crypt.KeySize = 128;
                PK = tc.Item2;
                UseEncryption = true;
                Initialized = true;
                InvalidKey = false;
                return Erequest.Initialized;
            }
            return Erequest.NoKey;
        }

        /// <summary>
        /// Throws while rng is null, which holds until a version 1 handshake and again after
        /// Dispose. A len of 0 returns an empty array.
        /// </summary>
        public byte[] GetRandom(int len)
        {
            byte[] re = new byte[len];
            rng.GetBytes(re);
            return re;
        }
    }
}
