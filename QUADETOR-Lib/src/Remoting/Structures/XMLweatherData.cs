/*
 * Maps a weather forecast XML document onto classes that XmlSerializer fills by element and
 * attribute name. A weatherdata root holds location, credit, links, meta, sun and a forecast whose
 * tabular part lists time periods. Each period carries symbol, precipitation, wind, temperature
 * and pressure between its from and to instants. Tabular adds the earliest and latest period
 * start, and Location formats its decimal coordinates as degrees, minutes and seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class weatherdata
    {

        /// <summary>
        /// Element names must match the XML exactly, including lower case; an element absent from
        /// the document leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "location")]
        public location location { get; set; }
        [XmlElement(ElementName = "credit")]
        public Credit credit { get; set; }
        [XmlElement(ElementName = "links")]
        public Links links { get; set; }
        [XmlElement(ElementName = "meta")]
        public Meta meta { get; set; }
        [XmlElement(ElementName = "sun")]
        public Sun sun { get; set; }
        [XmlElement(ElementName = "forecast")]
        public Forecast forecast { get; set; }
    }

    public class Links
    {

        [XmlElement(ElementName = "link")]
        public List<Link> links { get; set; }
    }

    public class Forecast
    {

        [XmlElement(ElementName = "tabular")]
        public Tabular tabular { get; set; }
    }

    public class Tabular
    {

        /// <summary>
        /// Each time element becomes one list entry in document order; the list shares the name
        /// tabular with its class.
        /// </summary>
        [XmlElement(ElementName = "time")]
        public List<time> tabular { get; set; }

        /// <summary>
        /// Latest from value, found by scanning every period so document order does not matter;
        /// DateTime.MinValue when the list is null or empty.
        /// </summary>
        [XmlIgnore]
        public DateTime LastDate
        {
            get
            {
                if (this.tabular == null)
                    return DateTime.MinValue;

                if (this.tabular.Count <= 0)
                    return DateTime.MinValue;

                DateTime res = DateTime.MinValue;

                for(int i = this.tabular.Count-1; i>=0; i--)
                {
                    if (tabular[i].from > res)
                        res = tabular[i].from;
                }

                return res;
            }
        }
        /// <summary>
        /// Earliest from value, the counterpart of LastDate; DateTime.MaxValue when there are no
        /// periods, so an empty forecast has FirstDate later than LastDate.
        /// </summary>
        [XmlIgnore]
        public DateTime FirstDate
        {
            get
            {
                if (this.tabular == null)
                    return DateTime.MaxValue;

                if (this.tabular.Count <= 0)
                    return DateTime.MaxValue;

                DateTime res = DateTime.MaxValue;

                for (int i = 0; i < this.tabular.Count; i++)
                {
                    if (tabular[i].from < res)
                        res = tabular[i].from;
                }

                return res;
            }
        }
    }

    public class time
    {

        /// <summary>
        /// Attribute absent from the document leaves 0.
        /// </summary>
        [XmlAttribute(AttributeName = "period")]
        public int period { get; set; }
        [XmlElement(ElementName = "symbol")]
        public Symbol symbol { get; set; }
        [XmlElement(ElementName = "precipitation")]
        public Precipitation precipitation { get; set; }
        [XmlElement(ElementName = "windDirection")]
        public WindDirection windDirection { get; set; }
        [XmlElement(ElementName = "windSpeed")]
        public WindSpeed windSpeed { get; set; }
        /// <summary>
        /// Temperature and pressure share the Value shape of unit plus numeric value.
        /// </summary>
        [XmlElement(ElementName = "temperature")]
        public Value temperature { get; set; }
        [XmlElement(ElementName = "pressure")]
        public Value pressure { get; set; }
        /// <summary>
        /// from and to are parsed as XML dateTime attributes; LastDate and FirstDate look only at
        /// from.
        /// </summary>
        [XmlAttribute(AttributeName = "to")]
        public DateTime to { get; set; }
        [XmlAttribute(AttributeName = "from")]
        public DateTime from { get; set; }
    }

    public class Symbol
    {

        [XmlAttribute(AttributeName = "number")]
        public int number { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string name { get; set; }
        [XmlAttribute(AttributeName = "var")]
        public string var { get; set; }
    }

    public class Precipitation
    {

        [XmlAttribute(AttributeName = "value")]
        public float value { get; set; }

        /// <summary>
        /// Bounds are kept as raw attribute text, so a non-numeric bound does not break
        /// deserialization; code that needs a number must parse it.
        /// </summary>
        [XmlAttribute(AttributeName = "minvalue")]
        public string minvalueString { get; set; }

        [XmlAttribute(AttributeName = "maxvalue")]
        public string maxvalueString { get; set; }
    }

    public class WindDirection
    {

        [XmlAttribute(AttributeName = "deg")]
        public float deg { get; set; }
        [XmlAttribute(AttributeName = "code")]
        public string code { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string name { get; set; }
    }

    public class WindSpeed
    {

        [XmlAttribute(AttributeName = "mps")]
        public float mps { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string name { get; set; }
    }

    public class Value
    {

        [XmlAttribute(AttributeName = "unit")]
        public string unit { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public float value { get; set; }
    }

    public class Sun
    {

        [XmlAttribute(AttributeName = "rise")]
        public DateTime rise { get; set; }
        [XmlAttribute(AttributeName = "set")]
        public DateTime set { get; set; }
    }

    public class Meta
    {

        [XmlElement(ElementName = "lastupdate")]
        public DateTime lastupdate { get; set; }
        [XmlElement(ElementName = "nextupdate")]
        public DateTime nextupdate { get; set; }
    }

    public class location
    {

        [XmlElement(ElementName = "name")]
        public string name { get; set; }
        [XmlElement(ElementName = "type")]
        public string type { get; set; }
        [XmlElement(ElementName = "country")]
        public string country { get; set; }
        [XmlElement(ElementName = "timezone")]
        public Timezone timezone { get; set; }
        /// <summary>
        /// The nested location element carries the coordinate attributes and maps to the
        /// capitalised Location class, not this lowercase one.
        /// </summary>
        [XmlElement(ElementName = "location")]
        public Location Location { get; set; }
    }

    public class Credit
    {

        [XmlElement(ElementName = "link")]
        public LinkCredit link { get; set; }
    }

    public class LinkCredit
    {

        [XmlAttribute(AttributeName = "text")]
        public string text { get; set; }
        [XmlAttribute(AttributeName = "url")]
        public string url { get; set; }
    }

    public class Link
    {

        [XmlAttribute(AttributeName = "id")]
        public string id { get; set; }
        [XmlAttribute(AttributeName = "url")]
        public string url { get; set; }
    }

    public class Location
    {

        [XmlAttribute(AttributeName = "altitude")]
        public float altitude { get; set; }
        [XmlAttribute(AttributeName = "latitude")]
        public float latitude { get; set; }
        [XmlAttribute(AttributeName = "longitude")]
        public float longitude { get; set; }
        [XmlAttribute(AttributeName = "geobase")]
        public string geobase { get; set; }
        [XmlAttribute(AttributeName = "geobaseid")]
        public int geobaseid { get; set; }

        /// <summary>
        /// Computed on every read; XmlIgnore keeps these display strings out of the XML.
        /// </summary>
        [XmlIgnore]
        public string latitudeString { get { return DoubleToAngle(this.latitude, CoordinateType.latitude); } }
        [XmlIgnore]
        public string longitudeString { get { return DoubleToAngle(this.longitude, CoordinateType.longitude); } }

        /// <summary>
        /// Converts decimal degrees to whole degrees, two-digit minutes and rounded two-digit
        /// seconds, then appends the hemisphere letter from the original sign. Example: latitude
        /// 48.1234 gives 48°, then 0.1234*60 = 7.404 so 07', then 0.404*60 = 24.24 so 24", hence
        /// 48°07'24"N. Longitude -0.5 gives 0°30'00"W.
        /// </summary>
        public static string DoubleToAngle(double coordinate, CoordinateType type)
        {
            bool isNegative = coordinate < 0;
            // The sign is removed first so Floor works on the magnitude; the hemisphere letter
            // carries the sign instead.
            coordinate = Math.Abs(coordinate);

            // Get the degrees
            double degrees = Math.Floor(coordinate);
            coordinate -= degrees;
            coordinate *= 60.0;

            // Get the minutes
            double minutes = Math.Floor(coordinate);
            coordinate -= minutes;
            coordinate *= 60.0;

            // Get the seconds
            double seconds = Math.Round(coordinate);
            char n0 = '0';

            // Convert to string
            string output = degrees.ToString();
            string minute = minutes.ToString().PadLeft(2, n0);
            string second = seconds.ToString().PadLeft(2, n0);
            string result = string.Format("{0}°{1}'{2}\"", output, minute, second);

            // Any other CoordinateType value gets no hemisphere letter.
            switch (type)
            {
                case CoordinateType.longitude:
                    result += isNegative ? "W" : "E";
                    break;
                case CoordinateType.latitude:
                    result += isNegative ? "S" : "N";
                    break;
            }

            // return
            return result;
        }
    }
}
