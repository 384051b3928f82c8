/*
 * Describes one device found on a connection: its identity, notebook, connection, archive and
 * live-data lists, plus download counters and license state. It turns these into display text.
 * ToString builds a label from the notebook object and measurement names, falling back to the
 * identity text and bus address; dName and ToString2 give variants, and ToIPString formats the
 * connection. The constructors only store the caller's objects without copying them; every other
 * member keeps its default until assigned.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.Act;

using System;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class AvailableDevice
    {


        [XmlElement("DevIdentNumber")]
        public int DevIdentNmbr = 0;

        [XmlElement("Identify")]
        public SmpIdentify Identify = null;

        [XmlElement("DeviceURL")]
        public DeviceUrl DeviceUrl = null;

        public SmpNotebook Notebook = null;

        public ArchiveList ListOfAvArchives;

        public ActDictList ListOfActData;

        /// <summary>
        /// With no identity the result is "---". With notebook object Hall and measurement M1 the
        /// label is Hall\M1. When both names are DEFAULT, the identity string and address are
        /// appended, e.g. DEFAULT\DEFAULT, ID, Adr. 5. With no notebook the result is ", ID, Adr.
        /// 5", with a leading comma.
        /// </summary>
        public override string ToString()
        {
            var  ret = "";
            if (Identify != null)
            {
                if(Notebook != null)
                {
                    ret = String.Format("{0}\\{1}", Notebook.objekt,  Notebook.measName);
                }

                // ret is empty only when Notebook is null, because the format always yields at
                // least a backslash; the empty test short-circuits before Notebook is read.
                if(string.IsNullOrEmpty(ret) || (Notebook.objekt == "DEFAULT" && Notebook.measName == "DEFAULT"))
                {
                    return ret + ", " + Identify.IdentifyStringL + ", Adr. " + Identify.DeviceAddr.ToString();
                }

                return ret;
            }
            else
                return "---";
        }

        public string PacketSizeS
        {
            // Falls back to "---" when no connection is known.
            get { return (DeviceUrl == null) ? "---" : DeviceUrl.PackedSize.ToString(); }
        }

        public int kRunning
        {
            get;
            set;
        }
        public int kPaused
        {
            get;
            set;
        }

        public int kWaiting
        {
            get;
            set;
        }
        public int kQueued
        {
            get;
            set;
        }
        public int kOther
        {
            get;
            set;
        }

        public uint DevSerNr { get; set; }

        public bool LastDownSucc { get; set; }
        public int SucDown { get; set; }
        public int TotDown { get; set; }

        /// <summary>
        /// Multiplying by 100.0f first makes the division floating point, so SucDown 1 and TotDown
        /// 3 give 33.33% rather than 0. The "F" format uses two decimals and the current culture's
        /// separator. A zero total returns N/A instead of dividing by zero.
        /// </summary>
        public string DownSucRate
        {
            get
            {
                if (TotDown != 0)
                {
                    return (100.0f * SucDown / TotDown).ToString("F") + "%";
                }

                return "N/A";
            }
        }

        /// <summary>
        /// Returns the same text as ToString, offered as a property.
        /// </summary>
        public string dName {
            get
            {
                return ToString();
            }
        }
        /// <summary>
        /// Gives only the identity string, without notebook names or address.
        /// </summary>
        public string ToString2()
        {
            return (Identify != null) ? Identify.IdentifyStringL : "---";
        }

        /// <summary>
        /// A TCP connection yields IP:port/address; a serial connection yields the port name
        /// followed by /address. With no connection the result is an empty string.
        /// </summary>
        public string ToIPString()
        {
            string ret = "";

            if (DeviceUrl != null)
            {
                if (DeviceUrl.isTCP)
                {
                    ret = ret + DeviceUrl.IP + ":" + DeviceUrl.Tcp_Port;
                }
                else
                {
                    ret = ret + DeviceUrl.ComName;
                }


                ret = ret + "/" + DeviceUrl.deviceAddress;
            }

            return ret;
        }

        /// <summary>
        /// Set only by the eight-argument constructor or by direct assignment; otherwise null.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Raw license key bytes, read and written only through LicenseKey; null means no key is
        /// stored.
        /// </summary>
        byte[] _LicenseKey = null;
        /// <summary>
        /// Licensed and Recording start at 0 and change only through the constructors that take
        /// them or by direct assignment.
        /// </summary>
        public int Licensed = 0;
        public int Recording = 0;


        /// <summary>
        /// Returns an empty string when no key is stored; otherwise returns the text
        /// Fce.LicenseKeyToString builds from the bytes.
        /// </summary>
        public string GetLicenseKeyString()
        {
            if (_LicenseKey != null)
            {
                return QUADETOR.Remoting.Structures.Fce.LicenseKeyToString(_LicenseKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// As a public property the key is carried by XmlSerializer as base64 text; the setter
        /// keeps the caller's array by reference.
        /// </summary>
        public byte[] LicenseKey
        {
            get
            {
                return _LicenseKey;
            }
            set
            {
                _LicenseKey = value;
            }
        }


        public ResDevice ResDevice { get; set; }


        /// <summary>
        /// Parameterless constructor for XmlSerializer; all references stay null and all counters
        /// stay 0.
        /// </summary>
        public AvailableDevice()
        {

        }
        public AvailableDevice(int DevIdentNumber, SmpIdentify SmpIdentify, SmpNotebook SmpNote, DeviceUrl DevUrl)
        {
            this.Identify = SmpIdentify;
            this.DevIdentNmbr = DevIdentNumber;
            this.Notebook = SmpNote;
            this.DeviceUrl = DevUrl;
        }
        public AvailableDevice(int DevIdentNumber, SmpIdentify SmpIdentify, SmpNotebook SmpNote, DeviceUrl DevUrl, ArchiveList AvArcList)
        {
            this.Identify = SmpIdentify;
            this.DevIdentNmbr = DevIdentNumber;
            this.Notebook = SmpNote;
            this.DeviceUrl = DevUrl;
            this.ListOfAvArchives = AvArcList;
        }
        public AvailableDevice(int DevIdentNumber, SmpIdentify SmpIdentify, SmpNotebook SmpNote, DeviceUrl DevUrl, int Licens)
        {
            this.Identify = SmpIdentify;
            this.DevIdentNmbr = DevIdentNumber;
            this.Notebook = SmpNote;
            this.DeviceUrl = DevUrl;
            this.Licensed = Licens;
        }
        public AvailableDevice(int DevIdentNumber, SmpIdentify SmpIdentify, SmpNotebook SmpNote, DeviceUrl DevUrl, ArchiveList AvArcList, int Licens)
        {
            this.Identify = SmpIdentify;
            this.DevIdentNmbr = DevIdentNumber;
            this.Notebook = SmpNote;
            this.DeviceUrl = DevUrl;
            this.ListOfAvArchives = AvArcList;
            this.Licensed = Licens;
        }
        /// <summary>
        /// The only constructor that also sets ErrorCode and Recording.
        /// </summary>
        public AvailableDevice(int DevIdentNumber, SmpIdentify SmpIdentify, SmpNotebook SmpNote, DeviceUrl DevUrl, ArchiveList AvArcList, int Licens, string errcode, int Recording)
        {
            this.Identify = SmpIdentify;
            this.DevIdentNmbr = DevIdentNumber;
            this.Notebook = SmpNote;
            this.DeviceUrl = DevUrl;
            this.ListOfAvArchives = AvArcList;
            this.Licensed = Licens;
            this.ErrorCode = errcode;
            this.Recording = Recording;
        }


        //Pro standardní komunikaci se MCA8 a MCA8GSM   
        public AvailableDevice(DeviceUrl DevUrl)
        {
            // Identity and notebook stay null here, so ToString returns "---" until they are
            // assigned.
            this.Identify = null;
            this.DevIdentNmbr = 0;
            this.Notebook = null;
            this.DeviceUrl = DevUrl;
        }

    }
}
