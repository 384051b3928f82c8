/*
 * Carries the payload of one remoting message as a set of independent, optional slots. No member
 * reads or checks another, so which slots are filled depends entirely on the code that builds the
 * message. XmlSerializer writes each public property as a child element named after the property,
 * so renaming a property changes the wire format. Reference-typed slots left null are left out of
 * the XML. Value-typed slots such as Int, Bool, Long, Time, ArcLoopID and the DateTime fields are
 * always written, holding their default when unset.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.Comar;
using QUADETOR.Structures.KWZ;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using static QUADETOR.Structures.KWZ.UniversalElmeterData;

namespace QUADETOR.Remoting.Message
{ 
    /// <summary>
    /// Telo soap zpravy
    /// </summary>
    public class MsgBody
    {
        /// <summary>
        /// As a value type this is always serialized, so a reader cannot tell an unset Int from an
        /// explicit 0.
        /// </summary>
        public int Int { get; set; }

        /// <summary>
        /// Likewise, false is written whether or not the sender assigned it.
        /// </summary>
        public bool Bool { get; set; }

        /// <summary>
        /// Dostupne zarizeni na COM portech
        /// </summary>
        public AvailableDevice AvailableDevice { get; set; }

        /// <summary>
        /// Seznam nastavenych ACRLOOPu k client-gadget
        /// </summary>
        public List<RunningArcloop> ListRunningArcloop { get; set; }


        /// <summary>
        /// Seznam nastavenych ACRLOOPu k client-service
        /// </summary>
        public List<ArcDown> ListArcDown { get; set; }

        /// <summary>
        /// Bezici arcloop
        /// </summary>
        public RunningArcloop RunningArcloop { get; set; }

        /// <summary>
        /// Info at neco o naplnovani arcloopu
        /// </summary>
        public string ServiceMessage { get; set; }

        /// <summary>
        /// Textova holka
        /// </summary>
        public string String { get; set; }

        /// <summary>
        /// Informace o casech automaticke komunikace SMP
        /// </summary>
        public SmpInfoTimes SmpInfoTimes { get; set; }

        /// <summary>
        /// DBSetting pro gadget
        /// </summary>
        public DBSetting DBSetting { get; set; }

        /// <summary>
        /// List longu
        /// </summary>
        public List<long> ListLong { get; set; }

        /// <summary>
        /// Jeden long
        /// </summary>
        public long Long { get; set; }

        /// <summary>
        /// List of ByteArrays
        /// </summary>
        public List<byte[]> ListByteArray { get; set; }

        /// <summary>
        /// Each uint[] becomes a nested array element. The two lists are separate slots, and
        /// nothing here relates their lengths or order.
        /// </summary>
        public List<uint[]> ListUintArray { get; set; }
        public List<uint[]> ListUintArray2 { get; set; }

        /// <summary>
        /// Written as an integer element even when unused, defaulting to 0.
        /// </summary>
        public int ArcLoopID { get; set; }

        /// <summary>
        /// An unset value is DateTime.MinValue and is still written into the XML.
        /// </summary>
        public DateTime ArcLoopTime { get; set; }

        /// <summary>
        /// COM porty dostupne na serveru
        /// </summary>
        public string[] COMPorts { get; set; }

        /// <summary>
        /// Cas v datum time format
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// Projekt stahování
        /// </summary>
        public ArcDown ArcDown { get; set; }

        /// <summary>
        /// URL pripojenych zarizeni
        /// </summary>
        public List<DeviceUrl> ListDeviceUrl { get; set; }

        /// <summary>
        /// List counterpart of the single AvailableDevice slot; the two are filled independently.
        /// </summary>
        public List<AvailableDevice> ListAvailableDevice { get; set; }

        /// <summary>
        /// Seznam podporovanych zarizeni seriove sluzby
        /// </summary>
        public List<string[]> Operations { get; set; }
        
        /// <summary>
        /// Nastaveni emailu
        /// </summary>
        public MailStruct MailStruct { get; set; }

        /// <summary>
        /// Nacteni alarmu
        /// </summary>
        public AlarmsStruct AlarmsStruct { get; set; }

        /// <summary>
        /// List counterpart of AlarmsStruct; nothing links the list to the single slot.
        /// </summary>
        public List<AlarmsStruct> ListAlarmsStruct { get; set; }

        /// <summary>
        /// Deserializovane nastaveni zarizeni
        /// </summary>
        public DeviceUrl DeviceUrl { get; set; }

        /// <summary>
        /// List of strings
        /// </summary>
        public List<string> ListofStrings { get; set; }

        /// <summary>
        /// Datova Sekce, parametry pro rizeni komunikaci
        /// </summary>
        public DataSource KWZDataSource { get; set; }

        /// <summary>
        /// Device nastaveni k ulozeni
        /// </summary>
        public List<SaveDevice> ListSaveDevice { get; set; }

        /// <summary>
        /// Informace o verzi
        /// </summary>
        public string VersionInfoString { get; set; }

        /// <summary>
        /// Mereni casu
        /// </summary>
        public TimeSync TimeSync { get; set; }

        /// <summary>
        /// List counterpart of TimeSync, set independently of it.
        /// </summary>
        public List<TimeSync> ListTimeSync { get; set; }

        /// <summary>
        /// Nastaveni soucasneho spojeni 
        /// </summary>
        public DevsToSave DevsToSave { get; set; }  

        /// <summary>
        /// List counterpart of DevsToSave, set independently of it.
        /// </summary>
        public List<DevsToSave> ListDevsToSave { get; set; }

        /// <summary>
        /// Nastaveni zarizeni k ulozeni
        /// </summary>
        public LoadDevSetting LoadDevSetting { get; set; }

        /// <summary>
        /// Nastaveni alarmu
        /// </summary>
        public AlarmsSetting AlarmsSetting { get; set; }

        /// <summary>
        /// Identifikace klienta
        /// </summary>
        public CIdentification CIdentification { get; set; }

        /// <summary>
        /// Nastaveni zobrazeni waathcdog
        /// </summary>
        public List<Structures.ErrorsWarningsInfos> ListErrorsWarningsInfos { get; set; }

        /// <summary>
        /// Arc patches
        /// </summary>
        public List<ArcPatch> ListArcPatch { get; set; }

        /// <summary>
        /// Without an XmlElement attribute this is written under the property name and omitted when
        /// null.
        /// </summary>
        public ReportSetting ReportSetting { get; set; }

        /// <summary>
        /// List counterpart of ReportSetting, written as a wrapper element whose children are named
        /// after the item type.
        /// </summary>
        public List<ReportSetting> ListReportSetting { get; set; }

        /// <summary>
        /// List longu
        /// </summary>
        public List<Int64> ListInt64 { get; set; }

        /// <summary>
        /// List intu
        /// </summary>
        public List<int> ListInt { get; set; }

        /// <summary>
        /// Response testing listy
        /// </summary>
        public List<ResponseTesting> ListResponseTesting { get; set; }

        /// <summary>
        /// Single-item counterpart of ListResponseTesting.
        /// </summary>
        public ResponseTesting ResponseTesting { get; set; }

        /// <summary>
        /// Single-item counterpart of ListArcPatch.
        /// </summary>
        public ArcPatch ArcPatch { get; set; }

        /// <summary>
        /// Written as a wrapper element whose children are named after the item type.
        /// </summary>
        public List<MyDriveInfo> ListMyDriveInfo { get; set; }

        /// <summary>
        /// SNMP Setting
        /// </summary>
        public SNMPSetting SNMPSetting { get; set; }

        /// <summary>
        /// The property name, spelling included, is the element name. A renamed property would read
        /// messages carrying the current name as if this slot were null.
        /// </summary>
        public MQTTSetting MQTTSettting { get; set; }

        public TypeBuildDesc TypeBuildDesc { get; set; }

        public ResDevice ResDevice { get; set; }

        /// <summary>
        /// SNMP Setting
        /// </summary>
        public SNMPTrapSetting SNMPTrapSetting { get; set; }

        /// <summary>
        /// List counterpart of SNMPTrapSetting.
        /// </summary>
        public List<SNMPTrapSetting> ListSNMPTrapSetting { get; set; }

        /// <summary>
        /// Nastaveni gadget jedne zarizeni
        /// </summary>
        public Gadget_GraphConfig Gadget_GraphConfig { get; set; }

        /// <summary>
        /// Arrays serialize differently for null and empty: null leaves the element out, while an
        /// empty array writes an empty wrapper that deserializes back to an empty array.
        /// </summary>
        public Gadget_GraphConfig[] Gadget_GraphConfigArray { get; set; }
        public Gadget_ActDataConfig[] Gadget_ActDataConfigArray { get; set; }
        public Gadget_GraphConfigDB[] Gadget_GraphConfigDBArray { get; set; }

        /// <summary>
        /// Obecne Gadget nastaveni ObjectConnectionPanel
        /// </summary>
        public GadgetConfig GadgetConfig { get; set; }

        /// <summary>
        /// Status zarizeni ze service
        /// </summary>
        public DeviceStatus DeviceStatus { get; set; }

        /// <summary>
        /// Statusy sberu dat ze Service
        /// </summary>
        public List<DeviceStatus> ListDeviceStatus { get; set; }

        /// <summary>
        /// Zaloha SQL databaze
        /// </summary>
        public DBBackup DBBackup { get; set; }

        /// <summary>
        /// Seznam zaloh SQL databaze
        /// </summary>
        public List<DBBackup> ListDBBackup { get; set; }

        /// <summary>
        /// Exporty SQL databaze
        /// </summary>
        public DBExport DBExport { get; set; }

        /// <summary>
        /// Seznam exportu SQL databaze
        /// </summary>
        public List<DBExport> ListDBExport { get; set; }

        /// <summary>
        /// Konfigurace serveru pocasi
        /// </summary>
        public WeatherConfiguration WeatherConfiguration { get; set; }

        /// <summary>
        /// List counterpart of WeatherConfiguration.
        /// </summary>
        public List<WeatherConfiguration> ListWeatherConfiguration { get; set; }

        /// <summary>
        /// Identifikator typu objektu prenasen parametrem
        /// </summary>
        public TypeOfObject TypeOfObject { get; set; }

        /// <summary>
        /// List identifikatoru typu object prenasen parametrem
        /// </summary>
        public List<TypeOfObject> ListTypeOfObject { get; set; }

        /// <summary>
        /// Vyjimecny QUADETOR objekt
        /// </summary>
        public QuadetorStructure QuadetorStructure { get; set; }

        /// <summary>
        /// Seznam QUADETOR vyjimecnych objektu
        /// </summary>
        public List<QuadetorStructure> ListQuadetorStructure { get; set; }

        /// <summary>
        /// Each Smp* slot holds one SMP structure type. None depends on another, so several may
        /// travel in the same message.
        /// </summary>
        public SmpOutputConfig SmpOutputConfig { get; set; }

        public SmpPqSettings SmpPqSettings { get; set; }

        public SmpInstallConfig SmpInstallConfig { get; set; }

        public SmpArcConfig SmpArcConfig { get; set; }

        public SmpIdentify SmpIdentify { get; set; }

        public SmpModemInitString SmpModemInitString { get; set; }

        public SmpConfig SmpConfig { get; set; }

        public SmpNotebook SmpNotebook { get; set; }

        public SmpStatus SmpStatus { get; set; }

        public SmpMsgCfgInt SmpMsgCfgInt { get; set; }

        public SmpElectricityMeterConfig SmpElectricityMeterConfig { get; set; }

        public SmpRTCTime SmpRTCTime { get; set; }

        /// <summary>
        /// Written as a wrapper element whose children are named after the item type.
        /// </summary>
        public List<ActualValue> ListActualValue { get; set; }

        /// <summary>
        /// The element name is ListAlarmC, while the items are AlarmC_NEW objects; the property
        /// name, not the type name, fixes the XML.
        /// </summary>
        public List<AlarmC_NEW> ListAlarmC { get; set; }

        /// <summary>
        /// Single-item counterpart of ListAlarmC, using the same AlarmC_NEW type.
        /// </summary>
        public AlarmC_NEW AlarmC { get; set; }

        /// <summary>
        /// A second List&lt;string&gt; slot, separate from ListofStrings; filling one leaves the
        /// other null.
        /// </summary>
        public List<string> ListString { get; set; }

        // Holds device managers and a float[,] that XmlSerializer cannot write; without this no Msg
        // could be serialized at all (nothing reads it from a message).
        [System.Xml.Serialization.XmlIgnore]
        public SmpActDataC SmpDataC { get; set; }

        /// <summary>
        /// Items are EmailGroupS objects, written under the property name ListEmailGroups.
        /// </summary>
        public List<EmailGroupS> ListEmailGroups { get; set; }

        /// <summary>
        /// Items are InfoDataMB objects, written under the property name ListInfoData.
        /// </summary>
        public List<InfoDataMB> ListInfoData { get; set; }

        /// <summary>
        /// The Smyz* slots, like the Smp* ones, are independent structures that may be combined in
        /// one message.
        /// </summary>
        public SmyzConfig SmyzConfig { get; set; }

        public SmyzJaltaroTarif SmyzJaltaroTarif { get; set; }

        public SmyzOutputConfig SmyzOutputConfig { get; set; }

        public SmyzStatus SmyzStatus { get; set; }

        /// <summary>
        /// AutomClient
        /// </summary>
        public AutoScan AutoScan { get; set; }

        /// <summary>
        /// List counterpart of AutoScan.
        /// </summary>
        public List<AutoScan> ListAutoScan { get; set; }

        /// <summary>
        /// Konfigurace elektromeru M/N - priprava pro rozsireni o typy elektromeru
        /// </summary>
        public SmlmnConfig SmlmnConfig { get; set; }

        /// <summary>
        /// Konfigurace elektromeru Novar
        /// </summary>
        public NovConfig NovConfig { get; set; }

        /// <summary>
        /// Konfigurace elektromeru NRC
        /// </summary>
        public NRCconfig NRCconfig { get; set; }

        /// <summary>
        /// Konfigurace komunikacniho zarizeni S-MC - Zarizeni COMAR
        /// </summary>
        public SMCconfig SMCconfig { get; set; }

        /// <summary>
        /// Data z elektromeru COMAR typ SMC
        /// </summary>
        public SMCoutput SMCoutput { get; set; }

        /// <summary>
        /// Cas platnosti Soap dpresson URL adresy pro opakovane pouziti
        /// </summary>
        public DateTime UrlTime { get; set; }
    }
}
