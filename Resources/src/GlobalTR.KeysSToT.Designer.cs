namespace Resources
{
    public partial class GlobalTR {

        /// <summary>
        ///   Looks up a localized string similar to Startup-Up.
        /// </summary>
        public static string StartupType {
            get {
                return ResourceManager.GetString("StartupType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stationarity analysis.
        /// </summary>
        public static string StatAnalysis {
            get {
                return ResourceManager.GetString("StatAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State change to {0}.
        /// </summary>
        public static string StateChangeTo0 {
            get {
                return ResourceManager.GetString("StateChangeTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State monitoring.
        /// </summary>
        public static string StateMonitoring {
            get {
                return ResourceManager.GetString("StateMonitoring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State report.
        /// </summary>
        public static string StateReport {
            get {
                return ResourceManager.GetString("StateReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stat graph.
        /// </summary>
        public static string StatGraph {
            get {
                return ResourceManager.GetString("StatGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stationary.
        /// </summary>
        public static string Stationary {
            get {
                return ResourceManager.GetString("Stationary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stationary voltage change.
        /// </summary>
        public static string StationaryVoltageChange {
            get {
                return ResourceManager.GetString("StationaryVoltageChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stationary voltage state.
        /// </summary>
        public static string StationaryVoltageState {
            get {
                return ResourceManager.GetString("StationaryVoltageState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stations report.
        /// </summary>
        public static string StationsReport {
            get {
                return ResourceManager.GetString("StationsReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistical Analysis.
        /// </summary>
        public static string StatisticalAnalysis {
            get {
                return ResourceManager.GetString("StatisticalAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status bar.
        /// </summary>
        public static string StatusBar {
            get {
                return ResourceManager.GetString("StatusBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status of operations.
        /// </summary>
        public static string StatusOfOperations {
            get {
                return ResourceManager.GetString("StatusOfOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stay logged.
        /// </summary>
        public static string StayLogged {
            get {
                return ResourceManager.GetString("StayLogged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step Item Setup.
        /// </summary>
        public static string StepItemSetup {
            get {
                return ResourceManager.GetString("StepItemSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step Line Chart.
        /// </summary>
        public static string StepLineChart {
            get {
                return ResourceManager.GetString("StepLineChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop address.
        /// </summary>
        public static string StopAddress {
            get {
                return ResourceManager.GetString("StopAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop all operations.
        /// </summary>
        public static string StopAllOperations {
            get {
                return ResourceManager.GetString("StopAllOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop bits.
        /// </summary>
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped.
        /// </summary>
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped by user.
        /// </summary>
        public static string StoppedByUser {
            get {
                return ResourceManager.GetString("StoppedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping.
        /// </summary>
        public static string Stopping {
            get {
                return ResourceManager.GetString("Stopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop processes.
        /// </summary>
        public static string StopProcesses {
            get {
                return ResourceManager.GetString("StopProcesses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop rec..
        /// </summary>
        public static string StopRec {
            get {
                return ResourceManager.GetString("StopRec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop recording.
        /// </summary>
        public static string StopRecording {
            get {
                return ResourceManager.GetString("StopRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage.
        /// </summary>
        public static string Storage {
            get {
                return ResourceManager.GetString("Storage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored data.
        /// </summary>
        public static string StoredData {
            get {
                return ResourceManager.GetString("StoredData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored files.
        /// </summary>
        public static string StoredFiles {
            get {
                return ResourceManager.GetString("StoredFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored Records.
        /// </summary>
        public static string StoredRecords {
            get {
                return ResourceManager.GetString("StoredRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store reports.
        /// </summary>
        public static string StoreReports {
            get {
                return ResourceManager.GetString("StoreReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store to ....
        /// </summary>
        public static string StoreTo {
            get {
                return ResourceManager.GetString("StoreTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store to database.
        /// </summary>
        public static string StoreToDB {
            get {
                return ResourceManager.GetString("StoreToDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store to database every.
        /// </summary>
        public static string StoreToDBEvery {
            get {
                return ResourceManager.GetString("StoreToDBEvery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store to file.
        /// </summary>
        public static string StoreToFile {
            get {
                return ResourceManager.GetString("StoreToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Street.
        /// </summary>
        public static string Street {
            get {
                return ResourceManager.GetString("Street", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SUB.
        /// </summary>
        public static string SUB {
            get {
                return ResourceManager.GetString("SUB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subdivision.
        /// </summary>
        public static string Subdivision {
            get {
                return ResourceManager.GetString("Subdivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subfolder name.
        /// </summary>
        public static string SubFolderName {
            get {
                return ResourceManager.GetString("SubFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sub group.
        /// </summary>
        public static string SubGroup {
            get {
                return ResourceManager.GetString("SubGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subplot.
        /// </summary>
        public static string Subplot {
            get {
                return ResourceManager.GetString("Subplot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subtitle.
        /// </summary>
        public static string Subtitle {
            get {
                return ResourceManager.GetString("Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful downloads.
        /// </summary>
        public static string SuccDownloads {
            get {
                return ResourceManager.GetString("SuccDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful activation of the module.
        /// </summary>
        public static string SuccessfulActivationOfTheModule {
            get {
                return ResourceManager.GetString("SuccessfulActivationOfTheModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful activation of the module, device will restart..
        /// </summary>
        public static string SuccessfulActivationOfTheModuleDeviceWillRestart {
            get {
                return ResourceManager.GetString("SuccessfulActivationOfTheModuleDeviceWillRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful downloads.
        /// </summary>
        public static string SuccessfulDownloads {
            get {
                return ResourceManager.GetString("SuccessfulDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success rate.
        /// </summary>
        public static string SuccRate {
            get {
                return ResourceManager.GetString("SuccRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suffix.
        /// </summary>
        public static string Suffix {
            get {
                return ResourceManager.GetString("Suffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum.
        /// </summary>
        public static string Sum {
            get {
                return ResourceManager.GetString("Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary column.
        /// </summary>
        public static string SummaryColumn {
            get {
                return ResourceManager.GetString("SummaryColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary of all records.
        /// </summary>
        public static string SummaryOfAllRecords {
            get {
                return ResourceManager.GetString("SummaryOfAllRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary of all subintervals.
        /// </summary>
        public static string SummaryOfAllSubintervals {
            get {
                return ResourceManager.GetString("SummaryOfAllSubintervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary table.
        /// </summary>
        public static string SummaryTable {
            get {
                return ResourceManager.GetString("SummaryTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summer time changed.
        /// </summary>
        public static string SummerTimeChanged {
            get {
                return ResourceManager.GetString("SummerTimeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summer time detection.
        /// </summary>
        public static string SummerTimeDetection {
            get {
                return ResourceManager.GetString("SummerTimeDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum of all line currents.
        /// </summary>
        public static string SumOfAllLineCurrents {
            get {
                return ResourceManager.GetString("SumOfAllLineCurrents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum of P1 P2 P3 active powers.
        /// </summary>
        public static string SumOfP1P2P3ActivePowers {
            get {
                return ResourceManager.GetString("SumOfP1P2P3ActivePowers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunrise.
        /// </summary>
        public static string Sunrise {
            get {
                return ResourceManager.GetString("Sunrise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunset.
        /// </summary>
        public static string Sunset {
            get {
                return ResourceManager.GetString("Sunset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supplier.
        /// </summary>
        public static string Supplier {
            get {
                return ResourceManager.GetString("Supplier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply OFF.
        /// </summary>
        public static string SupplyOFF {
            get {
                return ResourceManager.GetString("SupplyOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply ON.
        /// </summary>
        public static string SupplyON {
            get {
                return ResourceManager.GetString("SupplyON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supraharmonics.
        /// </summary>
        public static string Supraharmonics {
            get {
                return ResourceManager.GetString("Supraharmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swatch.
        /// </summary>
        public static string Swatch {
            get {
                return ResourceManager.GetString("Swatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell.
        /// </summary>
        public static string Swell {
            get {
                return ResourceManager.GetString("Swell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell count.
        /// </summary>
        public static string SwellCount {
            get {
                return ResourceManager.GetString("SwellCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swell threshold.
        /// </summary>
        public static string SwellThreshold {
            get {
                return ResourceManager.GetString("SwellThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching limit exceeded.
        /// </summary>
        public static string SwitchingLimitExceeded {
            get {
                return ResourceManager.GetString("SwitchingLimitExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching mode.
        /// </summary>
        public static string SwitchingMode {
            get {
                return ResourceManager.GetString("SwitchingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching operations.
        /// </summary>
        public static string SwitchingOperations {
            get {
                return ResourceManager.GetString("SwitchingOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching program.
        /// </summary>
        public static string SwitchingProgram {
            get {
                return ResourceManager.GetString("SwitchingProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching statistics.
        /// </summary>
        public static string SwitchingStatistics {
            get {
                return ResourceManager.GetString("SwitchingStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching to multi-user mode failed.
        /// </summary>
        public static string SwitchingToMultiUserModeFailed {
            get {
                return ResourceManager.GetString("SwitchingToMultiUserModeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching to single-user mode.
        /// </summary>
        public static string SwitchingToSingleUserMode {
            get {
                return ResourceManager.GetString("SwitchingToSingleUserMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch-on time.
        /// </summary>
        public static string SwitchonTime {
            get {
                return ResourceManager.GetString("SwitchonTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to administrator.
        /// </summary>
        public static string SwitchToAdmin {
            get {
                return ResourceManager.GetString("SwitchToAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch user.
        /// </summary>
        public static string SwitchUser {
            get {
                return ResourceManager.GetString("SwitchUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Symmetrical components.
        /// </summary>
        public static string SymmetricalComponents {
            get {
                return ResourceManager.GetString("SymmetricalComponents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization.
        /// </summary>
        public static string Synchronization {
            get {
                return ResourceManager.GetString("Synchronization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization error.
        /// </summary>
        public static string SynchronizationError {
            get {
                return ResourceManager.GetString("SynchronizationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization interval = {0}.
        /// </summary>
        public static string SynchronizationInterval {
            get {
                return ResourceManager.GetString("SynchronizationInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization is disabled.
        /// </summary>
        public static string SynchronizationIsDisabled {
            get {
                return ResourceManager.GetString("SynchronizationIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization timeout.
        /// </summary>
        public static string SynchronizationTimeout {
            get {
                return ResourceManager.GetString("SynchronizationTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize 0 to 1.
        /// </summary>
        public static string Synchronize0To1 {
            get {
                return ResourceManager.GetString("Synchronize0To1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize 1.0min:.
        /// </summary>
        public static string Synchronize10min {
            get {
                return ResourceManager.GetString("Synchronize10min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (S)ynchronize all zero.
        /// </summary>
        public static string SynchronizeAllZero {
            get {
                return ResourceManager.GetString("SynchronizeAllZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize all zero to 0.
        /// </summary>
        public static string SynchronizeAllZeroTo0 {
            get {
                return ResourceManager.GetString("SynchronizeAllZeroTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize Ax.
        /// </summary>
        public static string SynchronizeAx {
            get {
                return ResourceManager.GetString("SynchronizeAx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize zero.
        /// </summary>
        public static string SynchronizeZero {
            get {
                return ResourceManager.GetString("SynchronizeZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize zero of 0 to 1.
        /// </summary>
        public static string SynchronizeZeroOf0To1 {
            get {
                return ResourceManager.GetString("SynchronizeZeroOf0To1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronizing instrument time.
        /// </summary>
        public static string SynchronizingInstrumentTime {
            get {
                return ResourceManager.GetString("SynchronizingInstrumentTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync interval.
        /// </summary>
        public static string SyncInterval {
            get {
                return ResourceManager.GetString("SyncInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SYNOPSIS: Ege.Tool.MpopGet.exeUrlPacketmaxPacketSizeTcpIpport Com&lt;ComPortbaudRateAddress &gt; [&lt;ModuleAddressmodDateTimeFrom &gt;modDateTimeTo].
        /// </summary>
        public static string SYNOPSISEgetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddress5BE0F2E5 {
            get {
                return ResourceManager.GetString("SYNOPSISEgetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddress5BE0F2E5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SYNOPSIS: Ege.Tool.MpopSet.exeUrlPacketmaxPacketSizeTcpIpport Com&lt;ComPortbaudRateAddress &gt;&lt;DstAddrFile &gt;.
        /// </summary>
        public static string SYNOPSISEsetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddresA67B51D {
            get {
                return ResourceManager.GetString("SYNOPSISEsetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddresA67B51D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System administrator.
        /// </summary>
        public static string SystemAdministrator {
            get {
                return ResourceManager.GetString("SystemAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System-defined.
        /// </summary>
        public static string SystemDefined {
            get {
                return ResourceManager.GetString("SystemDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SystemFrequency.
        /// </summary>
        public static string SystemFrequency {
            get {
                return ResourceManager.GetString("SystemFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System overview.
        /// </summary>
        public static string SystemOverview {
            get {
                return ResourceManager.GetString("SystemOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System setting.
        /// </summary>
        public static string SystemSetting {
            get {
                return ResourceManager.GetString("SystemSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2CPower.
        /// </summary>
        public static string T2CPower {
            get {
                return ResourceManager.GetString("T2CPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tabbed layout.
        /// </summary>
        public static string TabbedLayout {
            get {
                return ResourceManager.GetString("TabbedLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table.
        /// </summary>
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table 2 - Classification of dips according to residual voltage and duration.
        /// </summary>
        public static string Table2ClassificationOfDipsAccordingToResidualVoltageAndDuration {
            get {
                return ResourceManager.GetString("Table2ClassificationOfDipsAccordingToResidualVoltageAndDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table 3 - Classification of temporary voltage swells according to maximum voltage and duration.
        /// </summary>
        public static string Table3ClassificationOfTemporaryVoltageSwellsAccordingToMaximumVoltageAndDuration {
            get {
                return ResourceManager.GetString("Table3ClassificationOfTemporaryVoltageSwellsAccordingToMaximumVoltageAndDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of all values.
        /// </summary>
        public static string TableOfAllValues {
            get {
                return ResourceManager.GetString("TableOfAllValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of events.
        /// </summary>
        public static string TableOfEvents {
            get {
                return ResourceManager.GetString("TableOfEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of operations.
        /// </summary>
        public static string TableOfOperations {
            get {
                return ResourceManager.GetString("TableOfOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of selected values.
        /// </summary>
        public static string TableOfSelectedValues {
            get {
                return ResourceManager.GetString("TableOfSelectedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tables.
        /// </summary>
        public static string Tables {
            get {
                return ResourceManager.GetString("Tables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tab panels.
        /// </summary>
        public static string TabPanels {
            get {
                return ResourceManager.GetString("TabPanels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tabs.
        /// </summary>
        public static string Tabs {
            get {
                return ResourceManager.GetString("Tabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tabulator.
        /// </summary>
        public static string Tabulator {
            get {
                return ResourceManager.GetString("Tabulator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target.
        /// </summary>
        public static string Target {
            get {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target file.
        /// </summary>
        public static string TargetFile {
            get {
                return ResourceManager.GetString("TargetFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target power factor.
        /// </summary>
        public static string TargetPowerFactor {
            get {
                return ResourceManager.GetString("TargetPowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tariff.
        /// </summary>
        public static string Tariff {
            get {
                return ResourceManager.GetString("Tariff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T0.
        /// </summary>
        public static string Tariff0 {
            get {
                return ResourceManager.GetString("Tariff0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tariff control.
        /// </summary>
        public static string TariffControl {
            get {
                return ResourceManager.GetString("TariffControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tariffs.
        /// </summary>
        public static string Tariffs {
            get {
                return ResourceManager.GetString("Tariffs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tariff table.
        /// </summary>
        public static string TariffTable {
            get {
                return ResourceManager.GetString("TariffTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP Error.
        /// </summary>
        public static string TcpError {
            get {
                return ResourceManager.GetString("TcpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tel.
        /// </summary>
        public static string Tel {
            get {
                return ResourceManager.GetString("Tel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temp.
        /// </summary>
        public static string Temp {
            get {
                return ResourceManager.GetString("Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template.
        /// </summary>
        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template name.
        /// </summary>
        public static string TemplateName {
            get {
                return ResourceManager.GetString("TemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (X) Temporary voltage swell U.
        /// </summary>
        public static string TemporaryVoltageSwellU {
            get {
                return ResourceManager.GetString("TemporaryVoltageSwellU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temp path.
        /// </summary>
        public static string TempPath {
            get {
                return ResourceManager.GetString("TempPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        public static string Test {
            get {
                return ResourceManager.GetString("Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test device.
        /// </summary>
        public static string TestDevice {
            get {
                return ResourceManager.GetString("TestDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test inputs.
        /// </summary>
        public static string TestInputs {
            get {
                return ResourceManager.GetString("TestInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text file.
        /// </summary>
        public static string TextFile {
            get {
                return ResourceManager.GetString("TextFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text for zero..
        /// </summary>
        public static string TextForZero {
            get {
                return ResourceManager.GetString("TextForZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text qualifier.
        /// </summary>
        public static string TextQualifier {
            get {
                return ResourceManager.GetString("TextQualifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texts.
        /// </summary>
        public static string Texts {
            get {
                return ResourceManager.GetString("Texts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Texts editor.
        /// </summary>
        public static string TextsEditor {
            get {
                return ResourceManager.GetString("TextsEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD.
        /// </summary>
        public static string THD {
            get {
                return ResourceManager.GetString("THD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THDi.
        /// </summary>
        public static string THDi {
            get {
                return ResourceManager.GetString("THDi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD (I) over limit.
        /// </summary>
        public static string THDIOverLimit {
            get {
                return ResourceManager.GetString("THDIOverLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THDu.
        /// </summary>
        public static string THDu {
            get {
                return ResourceManager.GetString("THDu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD(U) limit.
        /// </summary>
        public static string THDULimit {
            get {
                return ResourceManager.GetString("THDULimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD(U) over limit.
        /// </summary>
        public static string THDUOverLimit {
            get {
                return ResourceManager.GetString("THDUOverLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD(U) up to the.
        /// </summary>
        public static string THDUpToThe {
            get {
                return ResourceManager.GetString("THDUpToThe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (A) The analysed record does not contain values for the following required quantities.
        /// </summary>
        public static string TheAnalysedRecordDoesNotContainValuesForTheFollowingRequiredQuantities {
            get {
                return ResourceManager.GetString("TheAnalysedRecordDoesNotContainValuesForTheFollowingRequiredQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The changes will take effect after restarting the {0} service.
        /// </summary>
        public static string TheChangesWillTakeEffectAfterRestartingThe0service {
            get {
                return ResourceManager.GetString("TheChangesWillTakeEffectAfterRestartingThe0service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The conversation has been deleted by someone else. Keep it deleted and discard new comment or save... to save your comment elsewhere.
        /// </summary>
        public static string TheConversationHasBeenDeletedBySomeoneElseKeepItDeletedAndDiscardNewCommentOrSaveF016AD3 {
            get {
                return ResourceManager.GetString("TheConversationHasBeenDeletedBySomeoneElseKeepItDeletedAndDiscardNewCommentOrSaveF016AD3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The conversation has been modified by someone else..
        /// </summary>
        public static string TheConversationHasBeenModifiedBySomeoneElse {
            get {
                return ResourceManager.GetString("TheConversationHasBeenModifiedBySomeoneElse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database will be switched to single use mode. We recommend closing all SYVEZA applications (Reportmate, MDU, PowerProfi, etc.) Note: If the database is open by some application, there may be problems with losing changes when switching.
        /// </summary>
        public static string TheDatabaseWillBeSwitchedToSingleUseModeWeRecommendClosingAllSYVEZA {
            get {
                return ResourceManager.GetString("TheDatabaseWillBeSwitchedToSingleUseModeWeRecommendClosingAllSYVEZA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data will be copied and will not be synchronized with the original data..
        /// </summary>
        public static string TheDataWillBeCopiedAndWillNotBeSynchronizedWithTheOriginalData {
            get {
                return ResourceManager.GetString("TheDataWillBeCopiedAndWillNotBeSynchronizedWithTheOriginalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The device is not {0}.
        /// </summary>
        public static string TheDeviceIsNot0 {
            get {
                return ResourceManager.GetString("TheDeviceIsNot0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file does not contain the structures necessary for the function: {0}.
        /// </summary>
        public static string TheFileDoesNotContainTheStructuresNecessaryForTheFunction0 {
            get {
                return ResourceManager.GetString("TheFileDoesNotContainTheStructuresNecessaryForTheFunction0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file does not contain any usable archive..
        /// </summary>
        public static string TheFileDoesnTContainAnyUsableArchive {
            get {
                return ResourceManager.GetString("TheFileDoesnTContainAnyUsableArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Theme.
        /// </summary>
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation did not complete within the time limit..
        /// </summary>
        public static string TheOperationDidNotCompleteWithinTheTimeLimit {
            get {
                return ResourceManager.GetString("TheOperationDidNotCompleteWithinTheTimeLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Password and Confirm Password fields do not match..
        /// </summary>
        public static string ThePasswordAndConfirmPasswordFieldsDoNotMatch {
            get {
                return ResourceManager.GetString("ThePasswordAndConfirmPasswordFieldsDoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The process cannot access the file because it is being used by another process..
        /// </summary>
        public static string TheProcessCannotAccessTheFileBecauseItIsBeingUsedByAnotherProcess {
            get {
                return ResourceManager.GetString("TheProcessCannotAccessTheFileBecauseItIsBeingUsedByAnotherProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no any data.
        /// </summary>
        public static string ThereAreNoAnyData {
            get {
                return ResourceManager.GetString("ThereAreNoAnyData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no archives.
        /// </summary>
        public static string ThereAreNoArchives {
            get {
                return ResourceManager.GetString("ThereAreNoArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no data to create histogram..
        /// </summary>
        public static string ThereAreNoDataToCreateHistogram {
            get {
                return ResourceManager.GetString("ThereAreNoDataToCreateHistogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no main archive data..
        /// </summary>
        public static string ThereAreNoMainArchiveData {
            get {
                return ResourceManager.GetString("ThereAreNoMainArchiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are too many curves for histograms! It will be limited to 5000 curves..
        /// </summary>
        public static string ThereAreTooManyCurvesForHistogramsItWillBeLimitedTo0Curves {
            get {
                return ResourceManager.GetString("ThereAreTooManyCurvesForHistogramsItWillBeLimitedTo0Curves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is already a folder &apos;{0}&apos; with default reports!.
        /// </summary>
        public static string ThereIsAlreadyAFolder0WithDefaultReports {
            get {
                return ResourceManager.GetString("ThereIsAlreadyAFolder0WithDefaultReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is already a folder &apos;{0}&apos; with default reports, but is not visible in your current tree..
        /// </summary>
        public static string ThereIsAlreadyAFolder0WithDefaultReportsButIsNotVisibleInYourCurrentTree {
            get {
                return ResourceManager.GetString("ThereIsAlreadyAFolder0WithDefaultReportsButIsNotVisibleInYourCurrentTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no any user.
        /// </summary>
        public static string ThereIsNoAnyUser {
            get {
                return ResourceManager.GetString("ThereIsNoAnyUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no data to calculate energy.
        /// </summary>
        public static string ThereIsNoDataToCalculateEnergy {
            get {
                return ResourceManager.GetString("ThereIsNoDataToCalculateEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no required data to create report for.
        /// </summary>
        public static string ThereIsNoRequiredDataToCreateReport {
            get {
                return ResourceManager.GetString("ThereIsNoRequiredDataToCreateReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no required data to create report in followed records..
        /// </summary>
        public static string ThereIsNoRequiredDataToCreateReportInFollowedRecords {
            get {
                return ResourceManager.GetString("ThereIsNoRequiredDataToCreateReportInFollowedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thermal.
        /// </summary>
        public static string Thermal {
            get {
                return ResourceManager.GetString("Thermal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (A) The selected database &apos;0&apos;, will be completely deleted, all data will be LOST.. Are you sure you want to continue?.
        /// </summary>
        public static string TheSelectedDatabase01WillBeCompletelyDeletedAllDataWillBeLOSTAreYouSureYou2F680D82 {
            get {
                return ResourceManager.GetString("TheSelectedDatabase01WillBeCompletelyDeletedAllDataWillBeLOSTAreYouSureYou2F680D82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These settings are not yet reflected in *.{0}
        ///00 files! Another read is needed for the files to match!.
        /// </summary>
        public static string TheseSettingsAreNotYetReflectedIn0 {
            get {
                return ResourceManager.GetString("TheseSettingsAreNotYetReflectedIn0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The url {0} is not valid!.
        /// </summary>
        public static string TheUrl0IsNotValid {
            get {
                return ResourceManager.GetString("TheUrl0IsNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to They should be converted to standard schema but You don&apos;t have permissions to edit database!.
        /// </summary>
        public static string TheyShouldBeConvertedToStandardSchemaButYouDontHavePermissions {
            get {
                return ResourceManager.GetString("TheyShouldBeConvertedToStandardSchemaButYouDontHavePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to They will be converted to standard schema!.
        /// </summary>
        public static string TheyWillBeConvertedToStandardSchema {
            get {
                return ResourceManager.GetString("TheyWillBeConvertedToStandardSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action deletes all archive data and resets configurations to default values..
        /// </summary>
        public static string ThisActionDeletesAllArchiveDataAndResetsConfigurationsToDefaultValues {
            get {
                return ResourceManager.GetString("ThisActionDeletesAllArchiveDataAndResetsConfigurationsToDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This archive does not contain any supported plugin!.
        /// </summary>
        public static string ThisArchiveDoesNotContainAnySupportedPlugin {
            get {
                return ResourceManager.GetString("ThisArchiveDoesNotContainAnySupportedPlugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This cell accepts only positive numbers..
        /// </summary>
        public static string ThisCellAcceptsOnlyPositiveNumbers {
            get {
                return ResourceManager.GetString("ThisCellAcceptsOnlyPositiveNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This char is used to separate two columns in csv or text file..
        /// </summary>
        public static string ThisCharIsUsedToSeparateTwoColumnsInCsvOrTextFile {
            get {
                return ResourceManager.GetString("ThisCharIsUsedToSeparateTwoColumnsInCsvOrTextFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This device does not support archives!.
        /// </summary>
        public static string ThisDeviceDoesntSupportArchives {
            get {
                return ResourceManager.GetString("ThisDeviceDoesntSupportArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This device is already in list. You must delete it first..
        /// </summary>
        public static string ThisDeviceIsAlreadyInList {
            get {
                return ResourceManager.GetString("ThisDeviceIsAlreadyInList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is still in active development..
        /// </summary>
        public static string ThisFeatureIsStillInActiveDevelopment {
            get {
                return ResourceManager.GetString("ThisFeatureIsStillInActiveDevelopment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This kind of request is not available (unknown request).
        /// </summary>
        public static string ThisKindOfRequestIsNotAvailableUnknownRequest {
            get {
                return ResourceManager.GetString("ThisKindOfRequestIsNotAvailableUnknownRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This License will be valid for.
        /// </summary>
        public static string ThisLicenseWillBeValidFor {
            get {
                return ResourceManager.GetString("ThisLicenseWillBeValidFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This may be because it is used by another process..
        /// </summary>
        public static string ThisMayBeBecauseItIsUsedByAnotherProcess {
            get {
                return ResourceManager.GetString("ThisMayBeBecauseItIsUsedByAnotherProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This month.
        /// </summary>
        public static string ThisMonth {
            get {
                return ResourceManager.GetString("ThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This name already exists!.
        /// </summary>
        public static string ThisNameAlreadyExists {
            get {
                return ResourceManager.GetString("ThisNameAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation can clear the archive(s)..
        /// </summary>
        public static string ThisOperationCanClearTheArchiveS {
            get {
                return ResourceManager.GetString("ThisOperationCanClearTheArchiveS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation can collide with others DHCP servers! Do you want to continue?.
        /// </summary>
        public static string ThisOperationCanCollideWithOthersDHCPServersDoYouWantToContinue {
            get {
                return ResourceManager.GetString("ThisOperationCanCollideWithOthersDHCPServersDoYouWantToContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This PC.
        /// </summary>
        public static string ThisPC {
            get {
                return ResourceManager.GetString("ThisPC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This plugin will be installed by pressing OK.
        /// </summary>
        public static string ThisPluginWillBeInstalledByPressingOK {
            get {
                return ResourceManager.GetString("ThisPluginWillBeInstalledByPressingOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This plugin will be uninstalled by pressing OK.
        /// </summary>
        public static string ThisPluginWillBeUninstalledByPressingOK {
            get {
                return ResourceManager.GetString("ThisPluginWillBeUninstalledByPressingOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This procedure will erase all archive data!.
        /// </summary>
        public static string ThisProcedureWillEraseAllArchiveData {
            get {
                return ResourceManager.GetString("ThisProcedureWillEraseAllArchiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This procedure will erase all data and reset all configs to default values!.
        /// </summary>
        public static string ThisProcedureWillEraseAllDataAndResetAllConfigsToDefaultValues {
            get {
                return ResourceManager.GetString("ThisProcedureWillEraseAllDataAndResetAllConfigsToDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This process irreversibly erases unrecoverable parts of the data..
        /// </summary>
        public static string ThisProcessIrreversiblyErasesUnrecoverablePartsOfTheData {
            get {
                return ResourceManager.GetString("ThisProcessIrreversiblyErasesUnrecoverablePartsOfTheData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This setting will erase all archive data!.
        /// </summary>
        public static string ThisSettingWillEraseAllArchiveData {
            get {
                return ResourceManager.GetString("ThisSettingWillEraseAllArchiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This software was created with financial support of TAT.
        /// </summary>
        public static string ThisSoftwareWasCreatedWithFinancialSupportOfTAR {
            get {
                return ResourceManager.GetString("ThisSoftwareWasCreatedWithFinancialSupportOfTAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This table shows worst periods for sum of all selected records..
        /// </summary>
        public static string ThisTableShowsWorstPeriodsForSumOfAllSelectedRecords {
            get {
                return ResourceManager.GetString("ThisTableShowsWorstPeriodsForSumOfAllSelectedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This text is shown in DIS+DIP table instead of zero values..
        /// </summary>
        public static string ThisTextIsShownInDISDIPTableInsteadOfZeroValues {
            get {
                return ResourceManager.GetString("ThisTextIsShownInDISDIPTableInsteadOfZeroValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This tool is not intended for a standalone execution.
        /// </summary>
        public static string ThisToolIsNotIntendedForAStandaloneExecution {
            get {
                return ResourceManager.GetString("ThisToolIsNotIntendedForAStandaloneExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This week.
        /// </summary>
        public static string ThisWeek {
            get {
                return ResourceManager.GetString("ThisWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will permanently delete the following records from all folders:.
        /// </summary>
        public static string ThisWillPermanentlyDeleteTheFollowingRecordsFromAllFolders {
            get {
                return ResourceManager.GetString("ThisWillPermanentlyDeleteTheFollowingRecordsFromAllFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will result in loss of configuration and archived data!.
        /// </summary>
        public static string ThisWillResultInLossOfConfigurationAndArchivedData {
            get {
                return ResourceManager.GetString("ThisWillResultInLossOfConfigurationAndArchivedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Th order.
        /// </summary>
        public static string ThOrder {
            get {
                return ResourceManager.GetString("ThOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thread.
        /// </summary>
        public static string Thread {
            get {
                return ResourceManager.GetString("Thread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threephase.
        /// </summary>
        public static string Threephase {
            get {
                return ResourceManager.GetString("Threephase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threephase EVENTS.
        /// </summary>
        public static string Threephase_EVENTS {
            get {
                return ResourceManager.GetString("Threephase_EVENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three-phase Cos() calculated from 3Pfh/(3Qfh+3Pfh).
        /// </summary>
        public static string ThreePhaseCosCalculatedFrom3PfhA3Qfh {
            get {
                return ResourceManager.GetString("ThreePhaseCosCalculatedFrom3PfhA3Qfh", resourceCulture);
            }
        }
    }
}
