#pragma warning disable 1591

namespace Resources {
    
    
    /// <summary>
    ///   Třída prostředku se silnými typy pro vyhledávání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky generována aplikací StronglyTypedResourceBuilder.
    // pomocí nástroje jako ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte prosím soubor .ResX a poté nástroj ResGen znovu
    // spusťte bez parametrů nebo znovu sestavte projekt VS.
    public partial class GlobalTR {
        
        public static string Middle {
            get {
                return ResourceManager.GetString("Middle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min.
        /// </summary>
        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min. ACTIVE POWER.
        /// </summary>
        public static string MinActivePower {
            get {
                return ResourceManager.GetString("MinActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/Avg/Max.
        /// </summary>
        public static string MinAvgMax {
            get {
                return ResourceManager.GetString("MinAvgMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minimal duration for inclusion to report.
        /// </summary>
        public static string MinimalDurationTimeLimitForInclusionInReport {
            get {
                return ResourceManager.GetString("MinimalDurationTimeLimitForInclusionInReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No minimal free space to start analysis..
        /// </summary>
        public static string MinimalFreeSpaceLimit {
            get {
                return ResourceManager.GetString("MinimalFreeSpaceLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minimum.
        /// </summary>
        public static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minimum Difference.
        /// </summary>
        public static string MinimumDifference {
            get {
                return ResourceManager.GetString("MinimumDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minimum interval.
        /// </summary>
        public static string MinimumInterval {
            get {
                return ResourceManager.GetString("MinimumInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minimum rychlost.
        /// </summary>
        public static string MinimumSpeed {
            get {
                return ResourceManager.GetString("MinimumSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min-length.
        /// </summary>
        public static string MinLength {
            get {
                return ResourceManager.GetString("MinLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/Max.
        /// </summary>
        public static string MinMax {
            get {
                return ResourceManager.GetString("MinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/Max. 0% is the worst case value, otherwise minimum is a value from curve.
        /// </summary>
        public static string MinMaxDiscard0Worst {
            get {
                return ResourceManager.GetString("MinMaxDiscard0Worst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/Max. 0% is the worst case calculated from limits, otherwise minimum is a value from curve.
        /// </summary>
        public static string MinMaxDiscard0WorstByLimits {
            get {
                return ResourceManager.GetString("MinMaxDiscard0WorstByLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/Max. of 200ms voltage values in Avg periods..
        /// </summary>
        public static string MinMaxOf200msValuesInAVGPeriod {
            get {
                return ResourceManager.GetString("MinMaxOf200msValuesInAVGPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Reset minimum/maximum.
        /// </summary>
        public static string MinMaxReset {
            get {
                return ResourceManager.GetString("MinMaxReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min/max values of a selected row (based on its start and end time).
        /// </summary>
        public static string MinMaxValuesOfSelectedRow {
            get {
                return ResourceManager.GetString("MinMaxValuesOfSelectedRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min time.
        /// </summary>
        public static string MinTime {
            get {
                return ResourceManager.GetString("MinTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minute.
        /// </summary>
        public static string Minute {
            get {
                return ResourceManager.GetString("Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Export minute.
        /// </summary>
        public static string MinuteOfExport {
            get {
                return ResourceManager.GetString("MinuteOfExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Minutes.
        /// </summary>
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Min. Voltage UL-L.
        /// </summary>
        public static string MinVoltageLL {
            get {
                return ResourceManager.GetString("MinVoltageLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Miscellaneous.
        /// </summary>
        public static string Miscellaneous {
            get {
                return ResourceManager.GetString("Miscellaneous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Mismatch in config!.
        /// </summary>
        public static string MismatchInConfig {
            get {
                return ResourceManager.GetString("MismatchInConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing.
        /// </summary>
        public static string Missing {
            get {
                return ResourceManager.GetString("Missing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing at least one module!.
        /// </summary>
        public static string MissingModules {
            get {
                return ResourceManager.GetString("MissingModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing or incorrect meter reply: {0}.
        /// </summary>
        public static string MissingOrIncorrectReply {
            get {
                return ResourceManager.GetString("MissingOrIncorrectReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing parameter.
        /// </summary>
        public static string MissingParameter {
            get {
                return ResourceManager.GetString("MissingParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing permissions: .
        /// </summary>
        public static string MissingPermissions {
            get {
                return ResourceManager.GetString("MissingPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing quantities: .
        /// </summary>
        public static string MissingQuantities {
            get {
                return ResourceManager.GetString("MissingQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing 1 record.
        /// </summary>
        public static string MissingRecord {
            get {
                return ResourceManager.GetString("MissingRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing {0} records.
        /// </summary>
        public static string MissingRecords {
            get {
                return ResourceManager.GetString("MissingRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Missing roles: .
        /// </summary>
        public static string MissingRoles {
            get {
                return ResourceManager.GetString("MissingRoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Mixed.
        /// </summary>
        public static string Mixed {
            get {
                return ResourceManager.GetString("Mixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Warning! Your configs are set to different window types! Only one can be a MeterMake!.
        /// </summary>
        public static string MixedConfigs {
            get {
                return ResourceManager.GetString("MixedConfigs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus.
        /// </summary>
        public static string Modbus {
            get {
                return ResourceManager.GetString("Modbus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus electricity meter.
        /// </summary>
        public static string ModbusElectricityMeter {
            get {
                return ResourceManager.GetString("ModbusElectricityMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus master.
        /// </summary>
        public static string ModbusMaster {
            get {
                return ResourceManager.GetString("ModbusMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus message type.
        /// </summary>
        public static string ModbusMessageType {
            get {
                return ResourceManager.GetString("ModbusMessageType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus Register Set Selection.
        /// </summary>
        public static string ModbusRegisterSetSelection {
            get {
                return ResourceManager.GetString("ModbusRegisterSetSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus RTU - 8bit,Even parity,1 stop bit.
        /// </summary>
        public static string ModbusRTU8bitEvenParity1StopBit {
            get {
                return ResourceManager.GetString("ModbusRTU8bitEvenParity1StopBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus RTU - 8bit,No parity,2 stop bits.
        /// </summary>
        public static string ModbusRTU8bitNoParity2StopBits {
            get {
                return ResourceManager.GetString("ModbusRTU8bitNoParity2StopBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus RTU - 8bit,Odd parity,1 stop bit.
        /// </summary>
        public static string ModbusRTU8bitOddParity1StopBit {
            get {
                return ResourceManager.GetString("ModbusRTU8bitOddParity1StopBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modbus RTU - TCP.
        /// </summary>
        public static string ModbusRTUTCP {
            get {
                return ResourceManager.GetString("ModbusRTUTCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Mode.
        /// </summary>
        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Model.
        /// </summary>
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modem base initialization string changed. Starting new initialization...
        /// </summary>
        public static string ModemStringChanged {
            get {
                return ResourceManager.GetString("ModemStringChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modify set index/name and/or instruments, which will be added to the set list..
        /// </summary>
        public static string ModifySetNameChooseSetNumberAndSelectInstrumentsWhichWillBeAddedToMMList {
            get {
                return ResourceManager.GetString("ModifySetNameChooseSetNumberAndSelectInstrumentsWhichWillBeAddedToMMList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Activation.
        /// </summary>
        public static string ModuleActivation {
            get {
                return ResourceManager.GetString("ModuleActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modules.
        /// </summary>
        public static string Modules {
            get {
                return ResourceManager.GetString("Modules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Modules Overview.
        /// </summary>
        public static string ModulesOverview {
            get {
                return ResourceManager.GetString("ModulesOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Money.
        /// </summary>
        public static string Money {
            get {
                return ResourceManager.GetString("Money", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Monitors instruments accessibility.
        /// </summary>
        public static string MonitorsInstrumentsAccessibility {
            get {
                return ResourceManager.GetString("MonitorsInstrumentsAccessibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Month.
        /// </summary>
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Monthly.
        /// </summary>
        public static string Monthly {
            get {
                return ResourceManager.GetString("Monthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Export month.
        /// </summary>
        public static string MonthOfExport {
            get {
                return ResourceManager.GetString("MonthOfExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Months back.
        /// </summary>
        public static string MonthsBack {
            get {
                return ResourceManager.GetString("MonthsBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný More significant odd.
        /// </summary>
        public static string MoreSignificantOdd {
            get {
                return ResourceManager.GetString("MoreSignificantOdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Most actual.
        /// </summary>
        public static string MostActual {
            get {
                return ResourceManager.GetString("MostActual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Mostly.
        /// </summary>
        public static string Mostly {
            get {
                return ResourceManager.GetString("Mostly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Most severe.
        /// </summary>
        public static string MostSevere {
            get {
                return ResourceManager.GetString("MostSevere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Mountain.
        /// </summary>
        public static string Mountain {
            get {
                return ResourceManager.GetString("Mountain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move.
        /// </summary>
        public static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move down (Ctrl+down).
        /// </summary>
        public static string MoveDownCtrldown {
            get {
                return ResourceManager.GetString("MoveDownCtrldown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move left.
        /// </summary>
        public static string MoveLeft {
            get {
                return ResourceManager.GetString("MoveLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move right.
        /// </summary>
        public static string MoveRight {
            get {
                return ResourceManager.GetString("MoveRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Moves the cursor backward by one point.
        /// </summary>
        public static string MovesTheCursorBackwardByOnePoint {
            get {
                return ResourceManager.GetString("MovesTheCursorBackwardByOnePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Moves the cursor forward by one point.
        /// </summary>
        public static string MovesTheCursorForwardByOnePoint {
            get {
                return ResourceManager.GetString("MovesTheCursorForwardByOnePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move to-.
        /// </summary>
        public static string MoveTo {
            get {
                return ResourceManager.GetString("MoveTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Move up (Ctrl+up).
        /// </summary>
        public static string MoveUpCtrlUp {
            get {
                return ResourceManager.GetString("MoveUpCtrlUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný M profile.
        /// </summary>
        public static string MProfile {
            get {
                return ResourceManager.GetString("MProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Error reading M profile.
        /// </summary>
        public static string MProfileArchiveReadError {
            get {
                return ResourceManager.GetString("MProfileArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný MQTT configuration.
        /// </summary>
        public static string MQTTConfiguration {
            get {
                return ResourceManager.GetString("MQTTConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný MQTT enabled.
        /// </summary>
        public static string MQTTEnabled {
            get {
                return ResourceManager.GetString("MQTTEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný MS profile.
        /// </summary>
        public static string MSProfile {
            get {
                return ResourceManager.GetString("MSProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multi.
        /// </summary>
        public static string Multi {
            get {
                return ResourceManager.GetString("Multi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Only one file can be deleted at a time. Please choose one.
        /// </summary>
        public static string MultipleFilesCannotBeDeleted {
            get {
                return ResourceManager.GetString("MultipleFilesCannotBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Only one file can be downloaded at a time.Please choose one.
        /// </summary>
        public static string MultipleFilesCannotBeDownloaded {
            get {
                return ResourceManager.GetString("MultipleFilesCannotBeDownloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiple instruments have been selected, but only one is allowed. Please choose one.
        /// </summary>
        public static string MultipleInstrumentsSelected {
            get {
                return ResourceManager.GetString("MultipleInstrumentsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiples of 3.
        /// </summary>
        public static string MultiplesOf3 {
            get {
                return ResourceManager.GetString("MultiplesOf3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný MULTIPLEX unit didn\&apos;t answer.
        /// </summary>
        public static string MULTIPLEXUnitDidnTAnswer {
            get {
                return ResourceManager.GetString("MULTIPLEXUnitDidnTAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier.
        /// </summary>
        public static string Multiplier {
            get {
                return ResourceManager.GetString("Multiplier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier CT.
        /// </summary>
        public static string MultiplierCT {
            get {
                return ResourceManager.GetString("MultiplierCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier N CT.
        /// </summary>
        public static string MultiplierCTN {
            get {
                return ResourceManager.GetString("MultiplierCTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier RCT.
        /// </summary>
        public static string MultiplierRCT {
            get {
                return ResourceManager.GetString("MultiplierRCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier VT.
        /// </summary>
        public static string MultiplierVT {
            get {
                return ResourceManager.GetString("MultiplierVT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multiplier N VT.
        /// </summary>
        public static string MultiplierVTN {
            get {
                return ResourceManager.GetString("MultiplierVTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multi-shot.
        /// </summary>
        public static string MultiShot {
            get {
                return ResourceManager.GetString("MultiShot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Multi user mode is required but the database is in single user mode. Do you want to switch?.
        /// </summary>
        public static string MultiUserModeIsRequiredButTheDatabaseIsInSingleUserModeDoYou {
            get {
                return ResourceManager.GetString("MultiUserModeIsRequiredButTheDatabaseIsInSingleUserModeDoYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Must be numeric.
        /// </summary>
        public static string MustBeNumeric {
            get {
                return ResourceManager.GetString("MustBeNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný MyETH Interface.
        /// </summary>
        public static string MyETHInterface {
            get {
                return ResourceManager.GetString("MyETHInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný My folders.
        /// </summary>
        public static string MyFolders {
            get {
                return ResourceManager.GetString("MyFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný NA.
        /// </summary>
        public static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Name {0} already exists!.
        /// </summary>
        public static string Name0AlreadyExists {
            get {
                return ResourceManager.GetString("Name0AlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Name cannot be empty!.
        /// </summary>
        public static string NameCanTBeEmpty {
            get {
                return ResourceManager.GetString("NameCanTBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Name of selected user setting:.
        /// </summary>
        public static string NameOfSelectedUserSetting {
            get {
                return ResourceManager.GetString("NameOfSelectedUserSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Part names processing.
        /// </summary>
        public static string NamesProcessing {
            get {
                return ResourceManager.GetString("NamesProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Negative.
        /// </summary>
        public static string Negative {
            get {
                return ResourceManager.GetString("Negative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Negative, positive, and zero sequence component of three phase current (Fortescue).
        /// </summary>
        public static string NegativePositiveAndZeroSequenceComponentOfThreePhaseCurrentFortescue {
            get {
                return ResourceManager.GetString("NegativePositiveAndZeroSequenceComponentOfThreePhaseCurrentFortescue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Negative, positive, and zero sequence component of three phase voltage (Fortescue).
        /// </summary>
        public static string NegativePositiveAndZeroSequenceComponentOfThreePhaseVoltageFortescue {
            get {
                return ResourceManager.GetString("NegativePositiveAndZeroSequenceComponentOfThreePhaseVoltageFortescue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Negative sequence current unbalance component i2=|I2|/|I1| [%].
        /// </summary>
        public static string NegativeSequenceCurrentUnbalanceComponentI2I2I1 {
            get {
                return ResourceManager.GetString("NegativeSequenceCurrentUnbalanceComponentI2I2I1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Negative sequence voltage unbalance component u2=|U2|/|U1| [%].
        /// </summary>
        public static string NegativeSequenceVoltageUnbalanceComponentU2U2U1 {
            get {
                return ResourceManager.GetString("NegativeSequenceVoltageUnbalanceComponentU2U2U1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Net mask.
        /// </summary>
        public static string NetMask {
            get {
                return ResourceManager.GetString("NetMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Neutral to PE voltage.
        /// </summary>
        public static string NeutralToPEVoltage {
            get {
                return ResourceManager.GetString("NeutralToPEVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Never.
        /// </summary>
        public static string Never {
            get {
                return ResourceManager.GetString("Never", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New application setting.
        /// </summary>
        public static string NewApplicationSetting {
            get {
                return ResourceManager.GetString("NewApplicationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New config name.
        /// </summary>
        public static string NewConfigName {
            get {
                return ResourceManager.GetString("NewConfigName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New connection.
        /// </summary>
        public static string NewConnection {
            get {
                return ResourceManager.GetString("NewConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New connection setting.
        /// </summary>
        public static string NewConnectionSetting {
            get {
                return ResourceManager.GetString("NewConnectionSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New directory.
        /// </summary>
        public static string NewDirectory {
            get {
                return ResourceManager.GetString("NewDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New download setting.
        /// </summary>
        public static string NewDownloadSetting {
            get {
                return ResourceManager.GetString("NewDownloadSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New email group.
        /// </summary>
        public static string NewEmailGroup {
            get {
                return ResourceManager.GetString("NewEmailGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New online export setting.
        /// </summary>
        public static string NewExportOnlineSetting {
            get {
                return ResourceManager.GetString("NewExportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New export setting.
        /// </summary>
        public static string NewExportSetting {
            get {
                return ResourceManager.GetString("NewExportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New filter setting.
        /// </summary>
        public static string NewFilterSetting {
            get {
                return ResourceManager.GetString("NewFilterSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New firmware from file.
        /// </summary>
        public static string NewFirmwareFromFile {
            get {
                return ResourceManager.GetString("NewFirmwareFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New folder.
        /// </summary>
        public static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New function.
        /// </summary>
        public static string NewFunction {
            get {
                return ResourceManager.GetString("NewFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New graph.
        /// </summary>
        public static string NewGraph {
            get {
                return ResourceManager.GetString("NewGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New instrument.
        /// </summary>
        public static string NewInstrument {
            get {
                return ResourceManager.GetString("NewInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New loop.
        /// </summary>
        public static string NewLoop {
            get {
                return ResourceManager.GetString("NewLoop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New module code.
        /// </summary>
        public static string NewModuleCode {
            get {
                return ResourceManager.GetString("NewModuleCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New name.
        /// </summary>
        public static string NewName {
            get {
                return ResourceManager.GetString("NewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New node.
        /// </summary>
        public static string NewNode {
            get {
                return ResourceManager.GetString("NewNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New operation.
        /// </summary>
        public static string NewOperation {
            get {
                return ResourceManager.GetString("NewOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New password.
        /// </summary>
        public static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New quantity set.
        /// </summary>
        public static string NewQuantitySet {
            get {
                return ResourceManager.GetString("NewQuantitySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New online report setting.
        /// </summary>
        public static string NewReportOnlineSetting {
            get {
                return ResourceManager.GetString("NewReportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New report setting.
        /// </summary>
        public static string NewReportSetting {
            get {
                return ResourceManager.GetString("NewReportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New report template.
        /// </summary>
        public static string NewReportTemplate {
            get {
                return ResourceManager.GetString("NewReportTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New role.
        /// </summary>
        public static string NewRole {
            get {
                return ResourceManager.GetString("NewRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New setting.
        /// </summary>
        public static string NewSetting {
            get {
                return ResourceManager.GetString("NewSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New SMTP setting.
        /// </summary>
        public static string NewSMTPSetting {
            get {
                return ResourceManager.GetString("NewSMTPSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New user.
        /// </summary>
        public static string NewUser {
            get {
                return ResourceManager.GetString("NewUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New value.
        /// </summary>
        public static string NewValue {
            get {
                return ResourceManager.GetString("NewValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New values.
        /// </summary>
        public static string NewValues {
            get {
                return ResourceManager.GetString("NewValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New version.
        /// </summary>
        public static string NewVersion {
            get {
                return ResourceManager.GetString("NewVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný New window.
        /// </summary>
        public static string NewWindow {
            get {
                return ResourceManager.GetString("NewWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next.
        /// </summary>
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next alarm check in.
        /// </summary>
        public static string NextAlarmCheckIn {
            get {
                return ResourceManager.GetString("NextAlarmCheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next attempt.
        /// </summary>
        public static string NextAttempt {
            get {
                return ResourceManager.GetString("NextAttempt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next attempt in.
        /// </summary>
        public static string NextAttemptIn {
            get {
                return ResourceManager.GetString("NextAttemptIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next attempt time.
        /// </summary>
        public static string NextAttemptTime {
            get {
                return ResourceManager.GetString("NextAttemptTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next backup.
        /// </summary>
        public static string NextBackup {
            get {
                return ResourceManager.GetString("NextBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next curve.
        /// </summary>
        public static string NextCurve {
            get {
                return ResourceManager.GetString("NextCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next download.
        /// </summary>
        public static string NextDownload {
            get {
                return ResourceManager.GetString("NextDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next export.
        /// </summary>
        public static string NextExport {
            get {
                return ResourceManager.GetString("NextExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next higher.
        /// </summary>
        public static string NextHigher {
            get {
                return ResourceManager.GetString("NextHigher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next lower.
        /// </summary>
        public static string NextLower {
            get {
                return ResourceManager.GetString("NextLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next regulation step.
        /// </summary>
        public static string NextRegulationStep {
            get {
                return ResourceManager.GetString("NextRegulationStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next send.
        /// </summary>
        public static string NextSend {
            get {
                return ResourceManager.GetString("NextSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next update.
        /// </summary>
        public static string NextUpdate {
            get {
                return ResourceManager.GetString("NextUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Next wave.
        /// </summary>
        public static string NextWave {
            get {
                return ResourceManager.GetString("NextWave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný NMEA GPS on COM.
        /// </summary>
        public static string NMEAGPSOnCOM {
            get {
                return ResourceManager.GetString("NMEAGPSOnCOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No.
        /// </summary>
        public static string No_ORDER {
            get {
                return ResourceManager.GetString("No_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No aggregation.
        /// </summary>
        public static string NoAggregation {
            get {
                return ResourceManager.GetString("NoAggregation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No archive was selected.
        /// </summary>
        public static string NoArchiveWasSelected {
            get {
                return ResourceManager.GetString("NoArchiveWasSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No quantity that can be checked for exceeded maximal value during the alarm.
        /// </summary>
        public static string NoAvailableQuantityForAlarm {
            get {
                return ResourceManager.GetString("NoAvailableQuantityForAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No configs found.
        /// </summary>
        public static string NoConfigsFound {
            get {
                return ResourceManager.GetString("NoConfigsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No damage regions have been identified..
        /// </summary>
        public static string NoDamageRegion {
            get {
                return ResourceManager.GetString("NoDamageRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No dashboard data.
        /// </summary>
        public static string NoDashboardData {
            get {
                return ResourceManager.GetString("NoDashboardData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No Data.
        /// </summary>
        public static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No database is selected.
        /// </summary>
        public static string NoDatabaseIsSelected {
            get {
                return ResourceManager.GetString("NoDatabaseIsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No database set.
        /// </summary>
        public static string NoDatabaseSet {
            get {
                return ResourceManager.GetString("NoDatabaseSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No datasource found for color expression.
        /// </summary>
        public static string NoDataSourceFoundForColorExpression {
            get {
                return ResourceManager.GetString("NoDataSourceFoundForColorExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No data sources found.
        /// </summary>
        public static string NoDataSourcesFound {
            get {
                return ResourceManager.GetString("NoDataSourcesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No data to export is loaded.
        /// </summary>
        public static string NoDataToExportSet {
            get {
                return ResourceManager.GetString("NoDataToExportSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No data was found for the {0}. data record.
        /// </summary>
        public static string NoDataWasFoundForThe0 {
            get {
                return ResourceManager.GetString("NoDataWasFoundForThe0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No data will be copied (only folders, settings, links)!.
        /// </summary>
        public static string NoDataWillBeCopiedOnlyFoldersSettingsLinks {
            get {
                return ResourceManager.GetString("NoDataWillBeCopiedOnlyFoldersSettingsLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Node.
        /// </summary>
        public static string Node {
            get {
                return ResourceManager.GetString("Node", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Node {0} already contains {1} function!.
        /// </summary>
        public static string Node0AlreadyContains1 {
            get {
                return ResourceManager.GetString("Node0AlreadyContains1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No device found.
        /// </summary>
        public static string NoDeviceFound {
            get {
                return ResourceManager.GetString("NoDeviceFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No device identification.
        /// </summary>
        public static string NoDeviceIdentification {
            get {
                return ResourceManager.GetString("NoDeviceIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No devices selected.
        /// </summary>
        public static string NoDevicesSelected {
            get {
                return ResourceManager.GetString("NoDevicesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No devices selected to backup!.
        /// </summary>
        public static string NoDevicesSelectedToBackup {
            get {
                return ResourceManager.GetString("NoDevicesSelectedToBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Node was not found.
        /// </summary>
        public static string NodeWasNotFound {
            get {
                return ResourceManager.GetString("NodeWasNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No displayable data.
        /// </summary>
        public static string NoDisplayableData {
            get {
                return ResourceManager.GetString("NoDisplayableData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No elements found.
        /// </summary>
        public static string NoElementsFound {
            get {
                return ResourceManager.GetString("NoElementsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No events found.
        /// </summary>
        public static string NoEventsHaveBeenFound {
            get {
                return ResourceManager.GetString("NoEventsHaveBeenFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No export set selected.
        /// </summary>
        public static string NoExportSetSelected {
            get {
                return ResourceManager.GetString("NoExportSetSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No file is set.
        /// </summary>
        public static string NoFileIsSet {
            get {
                return ResourceManager.GetString("NoFileIsSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No file selected.
        /// </summary>
        public static string NoFileSelected {
            get {
                return ResourceManager.GetString("NoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No folder selected.
        /// </summary>
        public static string NoFolderSelected {
            get {
                return ResourceManager.GetString("NoFolderSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No folders found.
        /// </summary>
        public static string NoFoldersFound {
            get {
                return ResourceManager.GetString("NoFoldersFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No frequency compensation.
        /// </summary>
        public static string NoFrequencyCompensation {
            get {
                return ResourceManager.GetString("NoFrequencyCompensation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No instrument selected.
        /// </summary>
        public static string NoInstrumentSelected {
            get {
                return ResourceManager.GetString("NoInstrumentSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No interruption in function region..
        /// </summary>
        public static string NoInterruptionInFunctionRegion {
            get {
                return ResourceManager.GetString("NoInterruptionInFunctionRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No item found.
        /// </summary>
        public static string NoItemFound {
            get {
                return ResourceManager.GetString("NoItemFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No keys was added. Keys already exist or are in the wrong format..
        /// </summary>
        public static string NoKeysWasAddedKeysAlreadyExistOrAreInTheWrongFormat {
            get {
                return ResourceManager.GetString("NoKeysWasAddedKeysAlreadyExistOrAreInTheWrongFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No QUADETOR device found with address:.
        /// </summary>
        public static string NoQUADETORDeviceWithAddress {
            get {
                return ResourceManager.GetString("NoQUADETORDeviceWithAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No license.
        /// </summary>
        public static string NoLicense {
            get {
                return ResourceManager.GetString("NoLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nominal frequency.
        /// </summary>
        public static string NominalFrequency {
            get {
                return ResourceManager.GetString("NominalFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nominal power Sn.
        /// </summary>
        public static string NominalPowerSn {
            get {
                return ResourceManager.GetString("NominalPowerSn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nominal voltage.
        /// </summary>
        public static string NominalVoltage {
            get {
                return ResourceManager.GetString("NominalVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nom. Primary Line Voltage Upn.
        /// </summary>
        public static string NomPrimaryLineVoltageUpn {
            get {
                return ResourceManager.GetString("NomPrimaryLineVoltageUpn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nom. Secondary Line Current In..
        /// </summary>
        public static string NomSecondaryLineCurrentI2n {
            get {
                return ResourceManager.GetString("NomSecondaryLineCurrentI2n", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nom. Secondary Line Voltage Usn.
        /// </summary>
        public static string NomSecondaryLineVoltageUsn {
            get {
                return ResourceManager.GetString("NomSecondaryLineVoltageUsn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nonactive.
        /// </summary>
        public static string Nonactive {
            get {
                return ResourceManager.GetString("Nonactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No name was specified.
        /// </summary>
        public static string NoNameIsSpecified {
            get {
                return ResourceManager.GetString("NoNameIsSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Noncompliances.
        /// </summary>
        public static string NonCompliancesCount {
            get {
                return ResourceManager.GetString("NonCompliancesCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Noncompliant.
        /// </summary>
        public static string Noncompliant {
            get {
                return ResourceManager.GetString("Noncompliant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Non-compliant Parameter.
        /// </summary>
        public static string NonCompliantParameter {
            get {
                return ResourceManager.GetString("NonCompliantParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný None of objects or measures name agrees with the database content.
        /// </summary>
        public static string NoneOfObjectsOrMeasuresNameAgreesWithTheDatabaseContent {
            get {
                return ResourceManager.GetString("NoneOfObjectsOrMeasuresNameAgreesWithTheDatabaseContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný None of the selected files have the time column set correctly.
        /// </summary>
        public static string NoneOfTheSelectedFilesHaveTheTimeColumnSetCorrectly {
            get {
                return ResourceManager.GetString("NoneOfTheSelectedFilesHaveTheTimeColumnSetCorrectly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nonfundamental Powers.
        /// </summary>
        public static string NonfundamentalPowers {
            get {
                return ResourceManager.GetString("NonfundamentalPowers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nonlicensed.
        /// </summary>
        public static string Nonlicensed {
            get {
                return ResourceManager.GetString("Nonlicensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Nonmixed.
        /// </summary>
        public static string Nonmixed {
            get {
                return ResourceManager.GetString("Nonmixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No non-compliant records.
        /// </summary>
        public static string NoNonCompliantRecords {
            get {
                return ResourceManager.GetString("NoNonCompliantRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No notification.
        /// </summary>
        public static string NoNotification {
            get {
                return ResourceManager.GetString("NoNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No object name and measure name specified.
        /// </summary>
        public static string NoObjectAndMeasureNameSpecified {
            get {
                return ResourceManager.GetString("NoObjectAndMeasureNameSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No object was specified.
        /// </summary>
        public static string NoObjectIsSpecified {
            get {
                return ResourceManager.GetString("NoObjectIsSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No object or measure names set.
        /// </summary>
        public static string NoObjectsAndMeasureNamesSet {
            get {
                return ResourceManager.GetString("NoObjectsAndMeasureNamesSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný NoOrg.
        /// </summary>
        public static string NoOrg {
            get {
                return ResourceManager.GetString("NoOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No output.
        /// </summary>
        public static string NoOutput {
            get {
                return ResourceManager.GetString("NoOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No permissions to device!.
        /// </summary>
        public static string NoPermissionsToDevice {
            get {
                return ResourceManager.GetString("NoPermissionsToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No permission to archive:.
        /// </summary>
        public static string NoPermissionToArchive {
            get {
                return ResourceManager.GetString("NoPermissionToArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No permission to create backup file on selected location!.
        /// </summary>
        public static string NoPermissionToCreateBackupFileOnSelectedLocation {
            get {
                return ResourceManager.GetString("NoPermissionToCreateBackupFileOnSelectedLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No quantities or archives are selected to be loaded..
        /// </summary>
        public static string NoQuantitiesOrArchivesAreSelected {
            get {
                return ResourceManager.GetString("NoQuantitiesOrArchivesAreSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No quantities have been selected!.
        /// </summary>
        public static string NoQuantitiesSelected {
            get {
                return ResourceManager.GetString("NoQuantitiesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No quantity lists with wrong units were found..
        /// </summary>
        public static string NoQuantityListsWithWrongUnitsWereFound {
            get {
                return ResourceManager.GetString("NoQuantityListsWithWrongUnitsWereFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No records found.
        /// </summary>
        public static string NoRecordsFound {
            get {
                return ResourceManager.GetString("NoRecordsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No records selected.
        /// </summary>
        public static string NoRecordsSelected {
            get {
                return ResourceManager.GetString("NoRecordsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Norm.
        /// </summary>
        public static string Norm {
            get {
                return ResourceManager.GetString("Norm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Normal.
        /// </summary>
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Normal start.
        /// </summary>
        public static string NormalStart {
            get {
                return ResourceManager.GetString("NormalStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Normal system voltage U(20ms) [%].
        /// </summary>
        public static string NormalSystemVoltage {
            get {
                return ResourceManager.GetString("NormalSystemVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No selected directory.
        /// </summary>
        public static string NoSelectedDirectory {
            get {
                return ResourceManager.GetString("NoSelectedDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný No suitable quantities were found in Data source. Please check that the selected data source has all fields from the old records with onlly one difference in the DataType of i-th records..
        /// </summary>
        public static string NoSuitableQuantitiesWereFoundInDS {
            get {
                return ResourceManager.GetString("NoSuitableQuantitiesWereFoundInDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá zlokalizovaný řetězec podobný Not all.
        /// </summary>
        public static string NotAll {
            get {
                return ResourceManager.GetString("NotAll", resourceCulture);
            }
        }
    }
}
