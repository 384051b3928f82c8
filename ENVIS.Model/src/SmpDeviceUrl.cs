/*
 * Persists a device URL record through XPO, keyed by SmpDeviceUrlsKey and carrying a Time field.
 * The constructors chain down to the session constructor, then write deviceUrl and IdentifyId
 * straight into _key without SetPropertyValue.
 */
using DevExpress.Xpo;
using System;

namespace ENVIS.Model
{
    public class SmpDeviceUrl : XPLiteObject
    {
        
        private SmpDeviceUrlsKey _key;

        [Key()]
        [Persistent()]
        public SmpDeviceUrlsKey key
        {
            get => _key;
            set => SetPropertyValue(nameof(key), ref _key, value);
        }

        public DateTime Time;

        public SmpDeviceUrl(Session session, string deviceUrl) : this(session)
        {
            _key.deviceUrl = deviceUrl;
        }

        public SmpDeviceUrl(Session session, string deviceUrl, SmpIdentifyDB ident) : this(session, deviceUrl)
        {
            _key.IdentifyId = ident;
        }

        public SmpDeviceUrl(Session session) : base(session)
        {
        }

        public SmpDeviceUrl()
        {
        }

    }
}
