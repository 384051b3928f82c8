/*
 * Carries one certificate's subject, issuer, root, validity, fingerprint, raw data and endpoint as
 * strings, with received, accepted and self-signed flags. Update and AddFingerprint only raise
 * their events, with this object as sender.
 */
using System;

namespace QUADETOR.Lib
{
    public class BasicCertificate
    {
        public string Subject = "";
        public string Issuer = "";
        public string RootCA = "";
        public string NotBefore = "";
        public string NotAfter = "";
        public string Fingerprint = "";
        public string RawData = "";
        public string Endpoint = "";
        public bool Received;
        public bool Accepted;
        public bool IsSelfSigned;

        public event EventHandler OnUpdate;
        public event EventHandler OnAddFingerprint;
        #region Methods
        public void Update() { OnUpdate?.Invoke(this, EventArgs.Empty); }
        public void AddFingerprint() { OnAddFingerprint?.Invoke(this, EventArgs.Empty); }
        #endregion Methods
    }
}
