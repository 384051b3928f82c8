namespace Resources {
    using System;
    
    
    public partial class GlobalTR {
        
        public static string UserFormattedTimeOfTheEndOfRequestedInterval {
            get {
                return ResourceManager.GetString("UserFormattedTimeOfTheEndOfRequestedInterval", resourceCulture);
            }
        }
        
        public static string UserFormattedTimeOfTheStartOfRequestedInterval {
            get {
                return ResourceManager.GetString("UserFormattedTimeOfTheStartOfRequestedInterval", resourceCulture);
            }
        }
        
        public static string UserGroup {
            get {
                return ResourceManager.GetString("UserGroup", resourceCulture);
            }
        }
        
        public static string UserGroups {
            get {
                return ResourceManager.GetString("UserGroups", resourceCulture);
            }
        }
        
        public static string UserHasNotSufficientPermission {
            get {
                return ResourceManager.GetString("UserHasNotSufficientPermission", resourceCulture);
            }
        }
        
        public static string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }
        
        public static string UserIsDeactiveted {
            get {
                return ResourceManager.GetString("UserIsDeactiveted", resourceCulture);
            }
        }
        
        public static string UserLog {
            get {
                return ResourceManager.GetString("UserLog", resourceCulture);
            }
        }
        
        public static string UserManagement {
            get {
                return ResourceManager.GetString("UserManagement", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        public static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }
        
        public static string UserPQSetting {
            get {
                return ResourceManager.GetString("UserPQSetting", resourceCulture);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }
        
        public static string UsersAlreadyExists {
            get {
                return ResourceManager.GetString("UsersAlreadyExists", resourceCulture);
            }
        }
        
        public static string UserSelection {
            get {
                return ResourceManager.GetString("UserSelection", resourceCulture);
            }
        }
        
        public static string UserSets {
            get {
                return ResourceManager.GetString("UserSets", resourceCulture);
            }
        }
        
        public static string UsersFolders {
            get {
                return ResourceManager.GetString("UsersFolders", resourceCulture);
            }
        }
        
        public static string UsersInFolder {
            get {
                return ResourceManager.GetString("UsersInFolder", resourceCulture);
            }
        }
        
        public static string UseSavedLimits {
            get {
                return ResourceManager.GetString("UseSavedLimits", resourceCulture);
            }
        }
        
        public static string UStationary {
            get {
                return ResourceManager.GetString("UStationary", resourceCulture);
            }
        }
        
        public static string UTCDifference {
            get {
                return ResourceManager.GetString("UTCDifference", resourceCulture);
            }
        }
        
        public static string v_Version {
            get {
                return ResourceManager.GetString("v_Version", resourceCulture);
            }
        }
        
        public static string ValidFWis {
            get {
                return ResourceManager.GetString("ValidFWis", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueAscending {
            get {
                return ResourceManager.GetString("ValueAscending", resourceCulture);
            }
        }
        
        public static string ValueAt {
            get {
                return ResourceManager.GetString("ValueAt", resourceCulture);
            }
        }
        
        public static string ValueDescending {
            get {
                return ResourceManager.GetString("ValueDescending", resourceCulture);
            }
        }
        
        public static string ValueMustBeGreaterThanMin {
            get {
                return ResourceManager.GetString("ValueMustBeGreaterThanMin", resourceCulture);
            }
        }
        
        public static string ValueMustBeLower {
            get {
                return ResourceManager.GetString("ValueMustBeLower", resourceCulture);
            }
        }
        
        public static string ValueOf0Is1then2ActualValueIs3 {
            get {
                return ResourceManager.GetString("ValueOf0Is1then2ActualValueIs3", resourceCulture);
            }
        }
        
        public static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }
        
        public static string ValueThresholds {
            get {
                return ResourceManager.GetString("ValueThresholds", resourceCulture);
            }
        }
        
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        public static string VariableInput {
            get {
                return ResourceManager.GetString("VariableInput", resourceCulture);
            }
        }
        
        public static string VE_VoltageEvent {
            get {
                return ResourceManager.GetString("VE_VoltageEvent", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string ViaCT {
            get {
                return ResourceManager.GetString("ViaCT", resourceCulture);
            }
        }
        
        public static string ViaVT {
            get {
                return ResourceManager.GetString("ViaVT", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string ViewRoot {
            get {
                return ResourceManager.GetString("ViewRoot", resourceCulture);
            }
        }
        
        public static string ViewType {
            get {
                return ResourceManager.GetString("ViewType", resourceCulture);
            }
        }
        
        public static string VirtualDeviceConfiguration {
            get {
                return ResourceManager.GetString("VirtualDeviceConfiguration", resourceCulture);
            }
        }
        
        public static string VisualizeTopologyOfTheMeasuredSystem {
            get {
                return ResourceManager.GetString("VisualizeTopologyOfTheMeasuredSystem", resourceCulture);
            }
        }
        
        public static string VisualStyleOfApplication {
            get {
                return ResourceManager.GetString("VisualStyleOfApplication", resourceCulture);
            }
        }
        
        public static string Voltage {
            get {
                return ResourceManager.GetString("Voltage", resourceCulture);
            }
        }
        
        public static string VoltageCF {
            get {
                return ResourceManager.GetString("VoltageCF", resourceCulture);
            }
        }
        
        public static string VoltageChange {
            get {
                return ResourceManager.GetString("VoltageChange", resourceCulture);
            }
        }
        
        public static string VoltageCurrentAggregation {
            get {
                return ResourceManager.GetString("VoltageCurrentAggregation", resourceCulture);
            }
        }
        
        public static string VoltageDip {
            get {
                return ResourceManager.GetString("VoltageDip", resourceCulture);
            }
        }
        
        public static string VoltageEvent {
            get {
                return ResourceManager.GetString("VoltageEvent", resourceCulture);
            }
        }
        
        public static string VoltageEvents {
            get {
                return ResourceManager.GetString("VoltageEvents", resourceCulture);
            }
        }
        
        public static string VoltageEvents_SHORT {
            get {
                return ResourceManager.GetString("VoltageEvents_SHORT", resourceCulture);
            }
        }
        
        public static string VoltageEventsAccordingTo0 {
            get {
                return ResourceManager.GetString("VoltageEventsAccordingTo0", resourceCulture);
            }
        }
        
        public static string VoltageEventsInDISDIPTable {
            get {
                return ResourceManager.GetString("VoltageEventsInDISDIPTable", resourceCulture);
            }
        }
        
        public static string VoltageFailure {
            get {
                return ResourceManager.GetString("VoltageFailure", resourceCulture);
            }
        }
        
        public static string VoltageFluctuation {
            get {
                return ResourceManager.GetString("VoltageFluctuation", resourceCulture);
            }
        }
        
        public static string VoltageInterruption {
            get {
                return ResourceManager.GetString("VoltageInterruption", resourceCulture);
            }
        }
        
        public static string VoltageSwell {
            get {
                return ResourceManager.GetString("VoltageSwell", resourceCulture);
            }
        }
        
        public static string VTNRatio {
            get {
                return ResourceManager.GetString("VTNRatio", resourceCulture);
            }
        }
        
        public static string VTRatio {
            get {
                return ResourceManager.GetString("VTRatio", resourceCulture);
            }
        }
        
        public static string W_WeekShort {
            get {
                return ResourceManager.GetString("W_WeekShort", resourceCulture);
            }
        }
        
        public static string Waiting {
            get {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }
        
        public static string WaitingForProcessesStop {
            get {
                return ResourceManager.GetString("WaitingForProcessesStop", resourceCulture);
            }
        }
        
        public static string WantToFixThem {
            get {
                return ResourceManager.GetString("WantToFixThem", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningLimit {
            get {
                return ResourceManager.GetString("WarningLimit", resourceCulture);
            }
        }
        
        public static string WatchdogReset {
            get {
                return ResourceManager.GetString("WatchdogReset", resourceCulture);
            }
        }
        
        public static string WatchdogTimeWithoutCommunication {
            get {
                return ResourceManager.GetString("WatchdogTimeWithoutCommunication", resourceCulture);
            }
        }
        
        public static string Wave {
            get {
                return ResourceManager.GetString("Wave", resourceCulture);
            }
        }
        
        public static string WaveEnvelope {
            get {
                return ResourceManager.GetString("WaveEnvelope", resourceCulture);
            }
        }
        
        public static string Waves {
            get {
                return ResourceManager.GetString("Waves", resourceCulture);
            }
        }
        
        public static string WaveTRMSTrigger {
            get {
                return ResourceManager.GetString("WaveTRMSTrigger", resourceCulture);
            }
        }
        
        public static string Weather {
            get {
                return ResourceManager.GetString("Weather", resourceCulture);
            }
        }
        
        public static string WeatherForecast {
            get {
                return ResourceManager.GetString("WeatherForecast", resourceCulture);
            }
        }
        
        public static string WeatherForecastSetting {
            get {
                return ResourceManager.GetString("WeatherForecastSetting", resourceCulture);
            }
        }
        
        public static string WeatherStation {
            get {
                return ResourceManager.GetString("WeatherStation", resourceCulture);
            }
        }
        
        public static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
        
        public static string WebServer {
            get {
                return ResourceManager.GetString("WebServer", resourceCulture);
            }
        }
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        public static string Weekend {
            get {
                return ResourceManager.GetString("Weekend", resourceCulture);
            }
        }
        
        public static string Weekly {
            get {
                return ResourceManager.GetString("Weekly", resourceCulture);
            }
        }
        
        public static string WeeksBack {
            get {
                return ResourceManager.GetString("WeeksBack", resourceCulture);
            }
        }
        
        public static string WelcomeTo0 {
            get {
                return ResourceManager.GetString("WelcomeTo0", resourceCulture);
            }
        }
        
        public static string WhenFirstNoticed {
            get {
                return ResourceManager.GetString("WhenFirstNoticed", resourceCulture);
            }
        }
        
        public static string WhenImportingAnErrorOccurred {
            get {
                return ResourceManager.GetString("WhenImportingAnErrorOccurred", resourceCulture);
            }
        }
        
        public static string Where {
            get {
                return ResourceManager.GetString("Where", resourceCulture);
            }
        }
        
        public static string WhetherFilesWillBeStoredOnHDDAfterSend {
            get {
                return ResourceManager.GetString("WhetherFilesWillBeStoredOnHDDAfterSend", resourceCulture);
            }
        }
        
        public static string WhichDoYouWantToKeep {
            get {
                return ResourceManager.GetString("WhichDoYouWantToKeep", resourceCulture);
            }
        }
        
        public static string WhichPasswordDoYouWantToKeep {
            get {
                return ResourceManager.GetString("WhichPasswordDoYouWantToKeep", resourceCulture);
            }
        }
        
        public static string WhichSubgroupsDoYouWantToKeep {
            get {
                return ResourceManager.GetString("WhichSubgroupsDoYouWantToKeep", resourceCulture);
            }
        }
        
        public static string WifiModuleConfiguration {
            get {
                return ResourceManager.GetString("WifiModuleConfiguration", resourceCulture);
            }
        }
        
        public static string WildcardsQQuantityOOperatorLTrigValueAActualValue {
            get {
                return ResourceManager.GetString("WildcardsQQuantityOOperatorLTrigValueAActualValue", resourceCulture);
            }
        }
        
        public static string Wind {
            get {
                return ResourceManager.GetString("Wind", resourceCulture);
            }
        }
        
        public static string WindDirection {
            get {
                return ResourceManager.GetString("WindDirection", resourceCulture);
            }
        }
        
        public static string WindowsAuthentication {
            get {
                return ResourceManager.GetString("WindowsAuthentication", resourceCulture);
            }
        }
        
        public static string WindowSize {
            get {
                return ResourceManager.GetString("WindowSize", resourceCulture);
            }
        }
        
        public static string WindSpeed {
            get {
                return ResourceManager.GetString("WindSpeed", resourceCulture);
            }
        }
        
        public static string WithCondition {
            get {
                return ResourceManager.GetString("WithCondition", resourceCulture);
            }
        }
        
        public static string WithoutCharts {
            get {
                return ResourceManager.GetString("WithoutCharts", resourceCulture);
            }
        }
        
        public static string WithoutTimeColumn {
            get {
                return ResourceManager.GetString("WithoutTimeColumn", resourceCulture);
            }
        }
        
        public static string WithWarnings {
            get {
                return ResourceManager.GetString("WithWarnings", resourceCulture);
            }
        }
        
        public static string Wizard {
            get {
                return ResourceManager.GetString("Wizard", resourceCulture);
            }
        }
        
        public static string WizardComplete {
            get {
                return ResourceManager.GetString("WizardComplete", resourceCulture);
            }
        }
        
        public static string WorkingDay {
            get {
                return ResourceManager.GetString("WorkingDay", resourceCulture);
            }
        }
        
        public static string WorkingDays {
            get {
                return ResourceManager.GetString("WorkingDays", resourceCulture);
            }
        }
        
        public static string WorkingNTPserver {
            get {
                return ResourceManager.GetString("WorkingNTPserver", resourceCulture);
            }
        }
        
        public static string Worst {
            get {
                return ResourceManager.GetString("Worst", resourceCulture);
            }
        }
        
        public static string WorstMaximum {
            get {
                return ResourceManager.GetString("WorstMaximum", resourceCulture);
            }
        }
        
        public static string WorstStationary {
            get {
                return ResourceManager.GetString("WorstStationary", resourceCulture);
            }
        }
        
        public static string WorstSum {
            get {
                return ResourceManager.GetString("WorstSum", resourceCulture);
            }
        }
        
        public static string WouldYouLikeToInstallMissingComponents {
            get {
                return ResourceManager.GetString("WouldYouLikeToInstallMissingComponents", resourceCulture);
            }
        }
        
        public static string WouldYouLikeToSetItNow {
            get {
                return ResourceManager.GetString("WouldYouLikeToSetItNow", resourceCulture);
            }
        }
        
        public static string Write {
            get {
                return ResourceManager.GetString("Write", resourceCulture);
            }
        }
        
        public static string WriteActualData {
            get {
                return ResourceManager.GetString("WriteActualData", resourceCulture);
            }
        }
        
        public static string WriteAverageData {
            get {
                return ResourceManager.GetString("WriteAverageData", resourceCulture);
            }
        }
        
        public static string WriteConfiguration {
            get {
                return ResourceManager.GetString("WriteConfiguration", resourceCulture);
            }
        }
        
        public static string WriteStatus {
            get {
                return ResourceManager.GetString("WriteStatus", resourceCulture);
            }
        }
        
        public static string WriteToDeviceObjectAndRecordName {
            get {
                return ResourceManager.GetString("WriteToDeviceObjectAndRecordName", resourceCulture);
            }
        }
        
        public static string WrongCode {
            get {
                return ResourceManager.GetString("WrongCode", resourceCulture);
            }
        }
        
        public static string WrongFileFormat {
            get {
                return ResourceManager.GetString("WrongFileFormat", resourceCulture);
            }
        }
        
        public static string WrongIPAddressFormat {
            get {
                return ResourceManager.GetString("WrongIPAddressFormat", resourceCulture);
            }
        }
        
        public static string WrongPin {
            get {
                return ResourceManager.GetString("WrongPin", resourceCulture);
            }
        }
        
        public static string WrongSegment {
            get {
                return ResourceManager.GetString("WrongSegment", resourceCulture);
            }
        }
        
        public static string WrongSenderEmailAddressFormat {
            get {
                return ResourceManager.GetString("WrongSenderEmailAddressFormat", resourceCulture);
            }
        }
        
        public static string WrongSMTPAddressFormat {
            get {
                return ResourceManager.GetString("WrongSMTPAddressFormat", resourceCulture);
            }
        }
        
        public static string WrongTypeOfConfig {
            get {
                return ResourceManager.GetString("WrongTypeOfConfig", resourceCulture);
            }
        }
        
        public static string XlsMSExcel {
            get {
                return ResourceManager.GetString("XlsMSExcel", resourceCulture);
            }
        }
        
        public static string XMLFile {
            get {
                return ResourceManager.GetString("XMLFile", resourceCulture);
            }
        }
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        public static string Yearly {
            get {
                return ResourceManager.GetString("Yearly", resourceCulture);
            }
        }
        
        public static string YearsBack {
            get {
                return ResourceManager.GetString("YearsBack", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        
        public static string YouAreNotRequestingAnyNewLicensesDoYouWantToContinueAnyway {
            get {
                return ResourceManager.GetString("YouAreNotRequestingAnyNewLicensesDoYouWantToContinueAnyway", resourceCulture);
            }
        }
        
        public static string YouAreUsingAnOlderVersionOfSQLServerThisFeatureIsSupportedInSQLServer2016AndNewer {
            get {
                return ResourceManager.GetString("YouAreUsingAnOlderVersionOfSQLServerThisFeatureIsSupportedInSQLServer2016AndNewer", resourceCulture);
            }
        }
        
        public static string YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual {
            get {
                return ResourceManager.GetString("YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual", resourceCulture);
            }
        }
        
        public static string YouCanGetLicenseBySendMailOrPhoneCall {
            get {
                return ResourceManager.GetString("YouCanGetLicenseBySendMailOrPhoneCall", resourceCulture);
            }
        }
        
        public static string YouCannotEnableFILESTREAMOnA0BitVersionOfSQLServerRunningOnA1BitOperatingSystem {
            get {
                return ResourceManager.GetString("YouCannotEnableFILESTREAMOnA0BitVersionOfSQLServerRunningOnA1BitOperatingSystem", resourceCulture);
            }
        }
        
        public static string YouCanSpecify0TariffZones {
            get {
                return ResourceManager.GetString("YouCanSpecify0TariffZones", resourceCulture);
            }
        }
        
        public static string YouDoNotHaveSelectedAnyNotificationMethod {
            get {
                return ResourceManager.GetString("YouDoNotHaveSelectedAnyNotificationMethod", resourceCulture);
            }
        }
        
        public static string YouDoNotHaveSMTPServerSettings {
            get {
                return ResourceManager.GetString("YouDoNotHaveSMTPServerSettings", resourceCulture);
            }
        }
        
        public static string YouDonTCurrentlyHavePermissionTo0 {
            get {
                return ResourceManager.GetString("YouDonTCurrentlyHavePermissionTo0", resourceCulture);
            }
        }
        
        public static string YouDonTHaveAllPermissionsForDatabase0SomeFeaturesMayNotWorkCorrectlyContinueEEBB26B9 {
            get {
                return ResourceManager.GetString("YouDonTHaveAllPermissionsForDatabase0SomeFeaturesMayNotWorkCorrectlyContinueEEBB26B9", resourceCulture);
            }
        }
        
        public static string YouDonTHavePermissionsToReadForDatabase0 {
            get {
                return ResourceManager.GetString("YouDonTHavePermissionsToReadForDatabase0", resourceCulture);
            }
        }
        
        public static string YouDonTHavePermissionToCreateDatabaseOnThisServer {
            get {
                return ResourceManager.GetString("YouDonTHavePermissionToCreateDatabaseOnThisServer", resourceCulture);
            }
        }
        
        public static string YouDontHaveRequiredPermissions {
            get {
                return ResourceManager.GetString("YouDontHaveRequiredPermissions", resourceCulture);
            }
        }
        
        public static string Your0SerialNumber {
            get {
                return ResourceManager.GetString("Your0SerialNumber", resourceCulture);
            }
        }
        
        public static string YourDatabaseWillBeUpdated {
            get {
                return ResourceManager.GetString("YourDatabaseWillBeUpdated", resourceCulture);
            }
        }
        
        public static string YourTrialExpired {
            get {
                return ResourceManager.GetString("YourTrialExpired", resourceCulture);
            }
        }
        
        public static string YourTrialExpiresIn0 {
            get {
                return ResourceManager.GetString("YourTrialExpiresIn0", resourceCulture);
            }
        }
        
        public static string Zero {
            get {
                return ResourceManager.GetString("Zero", resourceCulture);
            }
        }
        
        public static string ZeroLimitI {
            get {
                return ResourceManager.GetString("ZeroLimitI", resourceCulture);
            }
        }
        
        public static string ZeroLimitU {
            get {
                return ResourceManager.GetString("ZeroLimitU", resourceCulture);
            }
        }
        
        public static string ZeroOnRight {
            get {
                return ResourceManager.GetString("ZeroOnRight", resourceCulture);
            }
        }
        
        public static string ZeroOnTop {
            get {
                return ResourceManager.GetString("ZeroOnTop", resourceCulture);
            }
        }
        
        public static string ZeroSequenceCurrentUnbalanceComponentI0I0I1 {
            get {
                return ResourceManager.GetString("ZeroSequenceCurrentUnbalanceComponentI0I0I1", resourceCulture);
            }
        }
        
        public static string ZeroSequenceVoltageUnbalanceComponentU0U0U1 {
            get {
                return ResourceManager.GetString("ZeroSequenceVoltageUnbalanceComponentU0U0U1", resourceCulture);
            }
        }
        
        public static string Zoom {
            get {
                return ResourceManager.GetString("Zoom", resourceCulture);
            }
        }
        
        public static string ZoomMINUS {
            get {
                return ResourceManager.GetString("ZoomMINUS", resourceCulture);
            }
        }
        
        public static string ZoomPLUS {
            get {
                return ResourceManager.GetString("ZoomPLUS", resourceCulture);
            }
        }
        
        public static string ZoomToOriginal {
            get {
                return ResourceManager.GetString("ZoomToOriginal", resourceCulture);
            }
        }
    }
}
