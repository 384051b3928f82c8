/*
 * Describes one configured weather feed: its URL, whether it is enabled, download and storage
 * timestamps, the last parsed weatherdata, and the MnameObject and ToDB it belongs to.
 */
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class WeatherConfiguration
    {
        public long id { get; set; }
        public bool Enabled { get; set; }
        public string URL { get; set; }
        public System.DateTime NextDownload { get; set; }
        public System.DateTime LastDownload { get; set; }
        public System.DateTime LastStoredTime { get; set; }
        public weatherdata LastWeather { get; set; }
        public MnameObject MnameObject { get; set; }
        public ToDB DB { get; set; }
    }

    
}
