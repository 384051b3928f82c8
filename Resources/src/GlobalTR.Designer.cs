namespace Resources
{
    /// <summary>
    ///   Provides access to localized resources for GlobalTR
    /// </summary>
    public partial class GlobalTR
    {
        /// <summary>
        ///   Looks up a localized string similar to Do you want to clear all electricity meter data?.
        /// </summary>
        public static string DoYouWantToClearAllElectricityMeterData {
            get {
                return ResourceManager.GetString("DoYouWantToClearAllElectricityMeterData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to clear all PMax data?.
        /// </summary>
        public static string DoYouWantToClearAllPmaxData {
            get {
                return ResourceManager.GetString("DoYouWantToClearAllPmaxData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to clear selected archives from the station?.
        /// </summary>
        public static string DoYouWantToClearSelectedArchives {
            get {
                return ResourceManager.GetString("DoYouWantToClearSelectedArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue ?.
        /// </summary>
        public static string DoYouWantToContinue {
            get {
                return ResourceManager.GetString("DoYouWantToContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue anyway?.
        /// </summary>
        public static string DoYouWantToContinueAnyway {
            get {
                return ResourceManager.GetString("DoYouWantToContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to create a new order &lt;0x0D&gt;to the string list?.
        /// </summary>
        public static string DoYouWantToCreateANewOrder0x {
            get {
                return ResourceManager.GetString("DoYouWantToCreateANewOrder0x", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to delete and replace it?.
        /// </summary>
        public static string DoYouWantToDeleteAndReplaceIt {
            get {
                return ResourceManager.GetString("DoYouWantToDeleteAndReplaceIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to download the selected archive?.
        /// </summary>
        public static string DoYouWantToDownloadSelectedArchive {
            get {
                return ResourceManager.GetString("DoYouWantToDownloadSelectedArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to fix inconsistent blocks?.
        /// </summary>
        public static string DoYouWantToFixInconsistentBlocks {
            get {
                return ResourceManager.GetString("DoYouWantToFixInconsistentBlocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to open DAQ window?.
        /// </summary>
        public static string DoYouWantToOpenDAQWindow {
            get {
                return ResourceManager.GetString("DoYouWantToOpenDAQWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to overwrite similar devices?.
        /// </summary>
        public static string DoYouWantToOverwriteSimilarDevices {
            get {
                return ResourceManager.GetString("DoYouWantToOverwriteSimilarDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to release recording?.
        /// </summary>
        public static string DoYouWantToReleaseRecording {
            get {
                return ResourceManager.GetString("DoYouWantToReleaseRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to replace existing list of devices?.
        /// </summary>
        public static string DoYouWantToReplaceExistingListOfDevices {
            get {
                return ResourceManager.GetString("DoYouWantToReplaceExistingListOfDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to reset data?.
        /// </summary>
        public static string DoYouWantToResetData {
            get {
                return ResourceManager.GetString("DoYouWantToResetData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;br&gt;Do you want to restart the device?.
        /// </summary>
        public static string DoYouWantToRestartDevice {
            get {
                return ResourceManager.GetString("DoYouWantToRestartDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save changes to {0}?.
        /// </summary>
        public static string DoYouWantToSaveChangesTo0 {
            get {
                return ResourceManager.GetString("DoYouWantToSaveChangesTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save your changes?.
        /// </summary>
        public static string DoYouWantToSaveYourChanges {
            get {
                return ResourceManager.GetString("DoYouWantToSaveYourChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to set actual date and time?.
        /// </summary>
        public static string DoYouWantToSetActualDateAndTime {
            get {
                return ResourceManager.GetString("DoYouWantToSetActualDateAndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to set given date and time?.
        /// </summary>
        public static string DoYouWantToSetGivenDateAndTime {
            get {
                return ResourceManager.GetString("DoYouWantToSetGivenDateAndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to skip archive?.
        /// </summary>
        public static string DoYouWantToSkipArchive {
            get {
                return ResourceManager.GetString("DoYouWantToSkipArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to stop downloading?.
        /// </summary>
        public static string DoYouWantToStopDownloading {
            get {
                return ResourceManager.GetString("DoYouWantToStopDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to stop following processes?.
        /// </summary>
        public static string DoYouWantToStopFollowingProcesses {
            get {
                return ResourceManager.GetString("DoYouWantToStopFollowingProcesses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to transfer settings and stop &apos;{0}&apos;?.
        /// </summary>
        public static string DoYouWantToTransferSettingsAndStopOlder0 {
            get {
                return ResourceManager.GetString("DoYouWantToTransferSettingsAndStopOlder0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to transfer settings from &apos;{0}&apos;?.
        /// </summary>
        public static string DoYouWantToTransferSettingsFrom0 {
            get {
                return ResourceManager.GetString("DoYouWantToTransferSettingsFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to update it?.
        /// </summary>
        public static string DoYouWantToUpdateIt {
            get {
                return ResourceManager.GetString("DoYouWantToUpdateIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Driver is successfully installed ! &lt;br&gt;Please restart EasyPQ before connecting the device to the computer !&lt;br&gt;Driver installation can be re-run at any time from the main menu under Settings &gt; Drivers info.
        /// </summary>
        public static string DriversInstalledSuccesfully {
            get {
                return ResourceManager.GetString("DriversInstalledSuccesfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drives info.
        /// </summary>
        public static string DrivesInfo {
            get {
                return ResourceManager.GetString("DrivesInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drop.
        /// </summary>
        public static string Drop {
            get {
                return ResourceManager.GetString("Drop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [DT:NDD.MM.YY HH:MM:SS] (User formated actual time).
        /// </summary>
        public static string DTNDdMMYyHhMmSsUserFormatedActualTime {
            get {
                return ResourceManager.GetString("DTNDdMMYyHhMmSsUserFormatedActualTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate.
        /// </summary>
        public static string Duplicate {
            get {
                return ResourceManager.GetString("Duplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [DX_ERROR_P_ETH_W].
        /// </summary>
        public static string DxErrorPEthW {
            get {
                return ResourceManager.GetString("DxErrorPEthW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each application logs into a file with a maximum size of {0}, {1}, {2} and {3} respectively..
        /// </summary>
        public static string EachApplicationLogsIntoAFileWithAMaximumSizeOfABCD {
            get {
                return ResourceManager.GetString("EachApplicationLogsIntoAFileWithAMaximumSizeOfABCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each column represents % of all samples, which values are inside of the compliance limit.
        /// </summary>
        public static string EachColumnRepresentsOfAllSamplesWhichValuesAreInsideOfTheComplianceLimit {
            get {
                return ResourceManager.GetString("EachColumnRepresentsOfAllSamplesWhichValuesAreInsideOfTheComplianceLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit .
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Dashboard.
        /// </summary>
        public static string EditDashboard {
            get {
                return ResourceManager.GetString("EditDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit template &lt;0x0D&gt;{0}.
        /// </summary>
        public static string EditDashboardTemplate {
            get {
                return ResourceManager.GetString("EditDashboardTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit functions.
        /// </summary>
        public static string EditFunctions {
            get {
                return ResourceManager.GetString("EditFunctions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit groups.
        /// </summary>
        public static string EditGroups {
            get {
                return ResourceManager.GetString("EditGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit mode.
        /// </summary>
        public static string EditMode {
            get {
                return ResourceManager.GetString("EditMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit operation.
        /// </summary>
        public static string EditOperation {
            get {
                return ResourceManager.GetString("EditOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit RepX.
        /// </summary>
        public static string EditRepx {
            get {
                return ResourceManager.GetString("EditRepx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit role.
        /// </summary>
        public static string EditRole {
            get {
                return ResourceManager.GetString("EditRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit selected instrument.
        /// </summary>
        public static string EditSelectedInstrument {
            get {
                return ResourceManager.GetString("EditSelectedInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit setting.
        /// </summary>
        public static string EditSetting {
            get {
                return ResourceManager.GetString("EditSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit time.
        /// </summary>
        public static string EditTime {
            get {
                return ResourceManager.GetString("EditTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit user.
        /// </summary>
        public static string EditUser {
            get {
                return ResourceManager.GetString("EditUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit user group.
        /// </summary>
        public static string EditUserGroup {
            get {
                return ResourceManager.GetString("EditUserGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit users.
        /// </summary>
        public static string EditUsers {
            get {
                return ResourceManager.GetString("EditUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit virtual device.
        /// </summary>
        public static string EditVirtualDevice {
            get {
                return ResourceManager.GetString("EditVirtualDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EEPROM restored to factory default EEPROM !.
        /// </summary>
        public static string EEPROMRestored {
            get {
                return ResourceManager.GetString("EEPROMRestored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Effective values.
        /// </summary>
        public static string EffectiveValues {
            get {
                return ResourceManager.GetString("EffectiveValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elapsed time.
        /// </summary>
        public static string ElapsedTime {
            get {
                return ResourceManager.GetString("ElapsedTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electricity meter.
        /// </summary>
        public static string ElectricityMeter {
            get {
                return ResourceManager.GetString("ElectricityMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electricity meter archive reading error!.
        /// </summary>
        public static string ElectricityMeterArchiveReadError {
            get {
                return ResourceManager.GetString("ElectricityMeterArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The configuration of the electricity meter has been changed!.
        /// </summary>
        public static string ElectricityMeterConfigChanged {
            get {
                return ResourceManager.GetString("ElectricityMeterConfigChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electricity meter readings.
        /// </summary>
        public static string ElectricityMeterReadings {
            get {
                return ResourceManager.GetString("ElectricityMeterReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elements editor.
        /// </summary>
        public static string ElementsEditor {
            get {
                return ResourceManager.GetString("ElementsEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elmeter.
        /// </summary>
        public static string Elmeter {
            get {
                return ResourceManager.GetString("Elmeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elmeter + Interval.
        /// </summary>
        public static string ElmeterInterval {
            get {
                return ResourceManager.GetString("ElmeterInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail address.
        /// </summary>
        public static string EMailAddress {
            get {
                return ResourceManager.GetString("EMailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail addresses.
        /// </summary>
        public static string EMailAddresses {
            get {
                return ResourceManager.GetString("EMailAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail group.
        /// </summary>
        public static string EmailGroup {
            get {
                return ResourceManager.GetString("EmailGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail groups.
        /// </summary>
        public static string EmailGroups {
            get {
                return ResourceManager.GetString("EmailGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail notification.
        /// </summary>
        public static string EMailNotification {
            get {
                return ResourceManager.GetString("EMailNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mails.
        /// </summary>
        public static string EMails {
            get {
                return ResourceManager.GetString("EMails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email sent.
        /// </summary>
        public static string EmailSended {
            get {
                return ResourceManager.GetString("EmailSended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email verified.
        /// </summary>
        public static string EmailVerified {
            get {
                return ResourceManager.GetString("EmailVerified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EMI Act.
        /// </summary>
        public static string EMIAct {
            get {
                return ResourceManager.GetString("EMIAct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EMI Avg.
        /// </summary>
        public static string EMIAvg {
            get {
                return ResourceManager.GetString("EMIAvg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EMI Energy.
        /// </summary>
        public static string EMIEnergy {
            get {
                return ResourceManager.GetString("EMIEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        public static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty intervals.
        /// </summary>
        public static string EmptyIntervals {
            get {
                return ResourceManager.GetString("EmptyIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty records.
        /// </summary>
        public static string EmptyRecords {
            get {
                return ResourceManager.GetString("EmptyRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty value !.
        /// </summary>
        public static string EmptyValue {
            get {
                return ResourceManager.GetString("EmptyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable {0} feature.
        /// </summary>
        public static string Enable0Feature {
            get {
                return ResourceManager.GetString("Enable0Feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable notification via acoustic signal.
        /// </summary>
        public static string EnableAlarmNotificationViaAcousticSignal {
            get {
                return ResourceManager.GetString("EnableAlarmNotificationViaAcousticSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable notification via email.
        /// </summary>
        public static string EnableAlarmNotificationViaEmail {
            get {
                return ResourceManager.GetString("EnableAlarmNotificationViaEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable notification via SMS email.
        /// </summary>
        public static string EnableAlarmNotificationViaSMSEmail {
            get {
                return ResourceManager.GetString("EnableAlarmNotificationViaSMSEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable notification via SNMP trap.
        /// </summary>
        public static string EnableAlarmNotificationViaSNMPTrap {
            get {
                return ResourceManager.GetString("EnableAlarmNotificationViaSNMPTrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable login.
        /// </summary>
        public static string EnableLogin {
            get {
                return ResourceManager.GetString("EnableLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable e-mail notification.
        /// </summary>
        public static string EnableMailNotification {
            get {
                return ResourceManager.GetString("EnableMailNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SNMP listener.
        /// </summary>
        public static string EnableSNMPListener {
            get {
                return ResourceManager.GetString("EnableSNMPListener", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoding.
        /// </summary>
        public static string Encoding {
            get {
                return ResourceManager.GetString("Encoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encrypted communication is required.
        /// </summary>
        public static string EncryptedCommunicationIsRequired {
            get {
                return ResourceManager.GetString("EncryptedCommunicationIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption.
        /// </summary>
        public static string Encryption {
            get {
                return ResourceManager.GetString("Encryption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption failed.
        /// </summary>
        public static string EncryptionFailed {
            get {
                return ResourceManager.GetString("EncryptionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption for UID.
        /// </summary>
        public static string EncryptionForUID {
            get {
                return ResourceManager.GetString("EncryptionForUID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption is not supported. Authentication and messages are sent in plain text.
        /// </summary>
        public static string EncryptionIsNotSupportedAuthenticationAndMessagesAreSentInPlainText {
            get {
                return ResourceManager.GetString("EncryptionIsNotSupportedAuthenticationAndMessagesAreSentInPlainText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption key file path.
        /// </summary>
        public static string EncryptionKeyFilePath {
            get {
                return ResourceManager.GetString("EncryptionKeyFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End.
        /// </summary>
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End measurement.
        /// </summary>
        public static string EndMeasurement {
            get {
                return ResourceManager.GetString("EndMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of powe fail.
        /// </summary>
        public static string EndOfPowerFail {
            get {
                return ResourceManager.GetString("EndOfPowerFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End time.
        /// </summary>
        public static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End time for downloading archive can not be before start time!.
        /// </summary>
        public static string EndTimeForDownloadingArchive {
            get {
                return ResourceManager.GetString("EndTimeForDownloadingArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy.
        /// </summary>
        public static string Energy {
            get {
                return ResourceManager.GetString("Energy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy consumption.
        /// </summary>
        public static string EnergyConsumption {
            get {
                return ResourceManager.GetString("EnergyConsumption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy consumption by tariffs report.
        /// </summary>
        public static string EnergyConsumptionByTariffsReport {
            get {
                return ResourceManager.GetString("EnergyConsumptionByTariffsReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy cost and consumption report.
        /// </summary>
        public static string EnergyCostAndConsumptionReport {
            get {
                return ResourceManager.GetString("EnergyCostAndConsumptionReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy format.
        /// </summary>
        public static string EnergyFormat {
            get {
                return ResourceManager.GetString("EnergyFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy report.
        /// </summary>
        public static string EnergyReport {
            get {
                return ResourceManager.GetString("EnergyReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy stacked bar.
        /// </summary>
        public static string EnergyStackedBar {
            get {
                return ResourceManager.GetString("EnergyStackedBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter directory for store FILESTREAM data. Size of data in GB e.g. &apos;57,40&apos; {0} Example path in UNC format: &apos;\\NAS\PQSW_DB&apos; {0} 
        ///Example path in standard format: &apos;D:/PQSW/FilestreamDB&apos; {0} The directory must exist and SQL server service user must have FULL access to it. {0}.
        /// </summary>
        public static string EnterDirectoryForStoreFILESTREAMData {
            get {
                return ResourceManager.GetString("EnterDirectoryForStoreFILESTREAMData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter edit mode.
        /// </summary>
        public static string EnterEditMode {
            get {
                return ResourceManager.GetString("EnterEditMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entered password does not match with the original one !.
        /// </summary>
        public static string EnteredPasswordDoNotMatch {
            get {
                return ResourceManager.GetString("EnteredPasswordDoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter license keys for plugins.
        /// </summary>
        public static string EnterLicenceKeysForPlugins {
            get {
                return ResourceManager.GetString("EnterLicenceKeysForPlugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter name of new directory.
        /// </summary>
        public static string EnterNameOfNewDirectory {
            get {
                return ResourceManager.GetString("EnterNameOfNewDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter name of new group.
        /// </summary>
        public static string EnterNameOfNewGroup {
            get {
                return ResourceManager.GetString("EnterNameOfNewGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter name of new node.
        /// </summary>
        public static string EnterNameOfNewNode {
            get {
                return ResourceManager.GetString("EnterNameOfNewNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter name of new setting.
        /// </summary>
        public static string EnterNameOfNewSetting {
            get {
                return ResourceManager.GetString("EnterNameOfNewSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new name.
        /// </summary>
        public static string EnterNewName {
            get {
                return ResourceManager.GetString("EnterNewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter path to save conversations.
        /// </summary>
        public static string EnterPathToSaveConversations {
            get {
                return ResourceManager.GetString("EnterPathToSaveConversations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the password {0} or select the file with valid key or Enter the PSK manually.
        /// </summary>
        public static string EnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKManually {
            get {
                return ResourceManager.GetString("EnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter your activation codes here.
        /// </summary>
        public static string EnterYourActivationCodesHere {
            get {
                return ResourceManager.GetString("EnterYourActivationCodesHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase.
        /// </summary>
        public static string Erase {
            get {
                return ResourceManager.GetString("Erase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase all and set default config in device EEPROM.
        /// </summary>
        public static string EraseAllAndSetDefaultConfig {
            get {
                return ResourceManager.GetString("EraseAllAndSetDefaultConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase memory.
        /// </summary>
        public static string EraseMemory {
            get {
                return ResourceManager.GetString("EraseMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase object directory and Last input directory &apos;{0}&apos;. {1} {1} Do you want to continue?.
        /// </summary>
        public static string EraseObjectDirectory {
            get {
                return ResourceManager.GetString("EraseObjectDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase record.
        /// </summary>
        public static string EraseRecord {
            get {
                return ResourceManager.GetString("EraseRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EReporter path.
        /// </summary>
        public static string EReporterPath {
            get {
                return ResourceManager.GetString("EReporterPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Err.
        /// </summary>
        public static string Err {
            get {
                return ResourceManager.GetString("Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error code.
        /// </summary>
        public static string ErrorCode {
            get {
                return ResourceManager.GetString("ErrorCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in SQL procedure!.
        /// </summary>
        public static string ErrorInSQLProcedure {
            get {
                return ResourceManager.GetString("ErrorInSQLProcedure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error limit.
        /// </summary>
        public static string ErrorLimit {
            get {
                return ResourceManager.GetString("ErrorLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error message history.
        /// </summary>
        public static string ErrorMessageHistory {
            get {
                return ResourceManager.GetString("ErrorMessageHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured during report creation! {0} {1}.
        /// </summary>
        public static string ErrorOccuredDuringReportCreation {
            get {
                return ResourceManager.GetString("ErrorOccuredDuringReportCreation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred in the AFR window!.
        /// </summary>
        public static string ErrorOccurredInTheAFRWindow {
            get {
                return ResourceManager.GetString("ErrorOccurredInTheAFRWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred when creating License request.
        /// </summary>
        public static string ErrorOccurredWhenCreatingLicenseRequest {
            get {
                return ResourceManager.GetString("ErrorOccurredWhenCreatingLicenseRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred when receiving settings from device!.
        /// </summary>
        public static string ErrorOccurredWhenReceivingSettings {
            get {
                return ResourceManager.GetString("ErrorOccurredWhenReceivingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error status.
        /// </summary>
        public static string ErrorStatus {
            get {
                return ResourceManager.GetString("ErrorStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while compressing! Try again?.
        /// </summary>
        public static string ErrorWhileCompressingTryAgain {
            get {
                return ResourceManager.GetString("ErrorWhileCompressingTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while initializing the {0} default session! Application will be closed.
        /// </summary>
        public static string ErrorWhileInitializingTheDefaultSessionApplicationWillBeClosed {
            get {
                return ResourceManager.GetString("ErrorWhileInitializingTheDefaultSessionApplicationWillBeClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error whie reading file details!.
        /// </summary>
        public static string ErrorWhileReadingFileDetails {
            get {
                return ResourceManager.GetString("ErrorWhileReadingFileDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting the device!.
        /// </summary>
        public static string ErrorWhileSettingTheDevice {
            get {
                return ResourceManager.GetString("ErrorWhileSettingTheDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with communication!.
        /// </summary>
        public static string ErrorWithCommunication {
            get {
                return ResourceManager.GetString("ErrorWithCommunication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with communication!Cancel will stop download archive, try again?.
        /// </summary>
        public static string ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain {
            get {
                return ResourceManager.GetString("ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with temporary folder {0} Path: {1} {0} Try again?.
        /// </summary>
        public static string ErrorWithTemporaryFolderTryAgain {
            get {
                return ResourceManager.GetString("ErrorWithTemporaryFolderTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checks ERx instruments in the network to be assigned to existing or new  stations.
        /// </summary>
        public static string erx_HELP {
            get {
                return ResourceManager.GetString("erx_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displays the whole device groups and their devices.
        /// </summary>
        public static string ESG_HELP {
            get {
                return ResourceManager.GetString("ESG_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated.
        /// </summary>
        public static string Estimated {
            get {
                return ResourceManager.GetString("Estimated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated demand.
        /// </summary>
        public static string EstimatedDemand {
            get {
                return ResourceManager.GetString("EstimatedDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated record time.
        /// </summary>
        public static string EstimatedRecordTime {
            get {
                return ResourceManager.GetString("EstimatedRecordTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated time.
        /// </summary>
        public static string EstimatedTime {
            get {
                return ResourceManager.GetString("EstimatedTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet.
        /// </summary>
        public static string Ethernet {
            get {
                return ResourceManager.GetString("Ethernet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet information.
        /// </summary>
        public static string EthernetInformation {
            get {
                return ResourceManager.GetString("EthernetInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet interface.
        /// </summary>
        public static string EthernetInterface {
            get {
                return ResourceManager.GetString("EthernetInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet to serial.
        /// </summary>
        public static string EthernetToSerial {
            get {
                return ResourceManager.GetString("EthernetToSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet to serial COM {0}.
        /// </summary>
        public static string ETHToSerialCOM0 {
            get {
                return ResourceManager.GetString("ETHToSerialCOM0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ETH to serial Locator.
        /// </summary>
        public static string ETHToSerialLocator {
            get {
                return ResourceManager.GetString("ETHToSerialLocator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluate.
        /// </summary>
        public static string Evaluate {
            get {
                return ResourceManager.GetString("Evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluate EN50160 compliance.
        /// </summary>
        public static string EvaluateEN50160Compliance {
            get {
                return ResourceManager.GetString("EvaluateEN50160Compliance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation.
        /// </summary>
        public static string Evaluation {
            get {
                return ResourceManager.GetString("Evaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation interval.
        /// </summary>
        public static string EvaluationInterval {
            get {
                return ResourceManager.GetString("EvaluationInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation legend.
        /// </summary>
        public static string EvaluationLegend {
            get {
                return ResourceManager.GetString("EvaluationLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation of PQ by week.
        /// </summary>
        public static string EvaluationOfPQByWeek {
            get {
                return ResourceManager.GetString("EvaluationOfPQByWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation of recorded voltage events.
        /// </summary>
        public static string EvaluationOfRecordedVoltageEvents {
            get {
                return ResourceManager.GetString("EvaluationOfRecordedVoltageEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation setting.
        /// </summary>
        public static string EvaluationSetting {
            get {
                return ResourceManager.GetString("EvaluationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Even.
        /// </summary>
        public static string Even {
            get {
                return ResourceManager.GetString("Even", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Even harmonics.
        /// </summary>
        public static string EvenHarmonics {
            get {
                return ResourceManager.GetString("EvenHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event log.
        /// </summary>
        public static string EventLog {
            get {
                return ResourceManager.GetString("EventLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event on.
        /// </summary>
        public static string EventOn {
            get {
                return ResourceManager.GetString("EventOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        public static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event types.
        /// </summary>
        public static string EventTypes {
            get {
                return ResourceManager.GetString("EventTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every.
        /// </summary>
        public static string Every {
            get {
                return ResourceManager.GetString("Every", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every day.
        /// </summary>
        public static string EveryDay {
            get {
                return ResourceManager.GetString("EveryDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every month.
        /// </summary>
        public static string EveryMonth {
            get {
                return ResourceManager.GetString("EveryMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Everyone.
        /// </summary>
        public static string Everyone {
            get {
                return ResourceManager.GetString("Everyone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every quarter.
        /// </summary>
        public static string EveryQuarter {
            get {
                return ResourceManager.GetString("EveryQuarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every time.
        /// </summary>
        public static string EveryTime {
            get {
                return ResourceManager.GetString("EveryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every week.
        /// </summary>
        public static string EveryWeek {
            get {
                return ResourceManager.GetString("EveryWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every year.
        /// </summary>
        public static string EveryYear {
            get {
                return ResourceManager.GetString("EveryYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Examples.
        /// </summary>
        public static string Examples {
            get {
                return ResourceManager.GetString("Examples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude.
        /// </summary>
        public static string Exclude {
            get {
                return ResourceManager.GetString("Exclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded.
        /// </summary>
        public static string Excluded {
            get {
                return ResourceManager.GetString("Excluded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded / Included in evaluation.
        /// </summary>
        public static string Excluded_IncludedInEvaluation {
            get {
                return ResourceManager.GetString("Excluded/IncludedInEvaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude flags.
        /// </summary>
        public static string ExcludeFlags {
            get {
                return ResourceManager.GetString("ExcludeFlags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executing &apos;{0}&apos; task!.
        /// </summary>
        public static string ExecutingTask {
            get {
                return ResourceManager.GetString("ExecutingTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand.
        /// </summary>
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand all.
        /// </summary>
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected number of values.
        /// </summary>
        public static string ExpectedNumberOfValues {
            get {
                return ResourceManager.GetString("ExpectedNumberOfValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expert mode.
        /// </summary>
        public static string ExpertMode {
            get {
                return ResourceManager.GetString("ExpertMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Explanatory notes.
        /// </summary>
        public static string ExplanatoryNotes {
            get {
                return ResourceManager.GetString("ExplanatoryNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Explanatory notes for graphs.
        /// </summary>
        public static string ExplanatoryNotesForGraphs {
            get {
                return ResourceManager.GetString("ExplanatoryNotesForGraphs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export {0} node?.
        /// </summary>
        public static string Export0Node {
            get {
                return ResourceManager.GetString("Export0Node", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export {0} selected quantities.
        /// </summary>
        public static string Export0SelectedQuantities {
            get {
                return ResourceManager.GetString("Export0SelectedQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export 10 minute data to file.
        /// </summary>
        public static string ExportActDataToFile {
            get {
                return ResourceManager.GetString("ExportActDataToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export all.
        /// </summary>
        public static string ExportAll {
            get {
                return ResourceManager.GetString("ExportAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export all PSK to file.
        /// </summary>
        public static string ExportAllPSKToFile {
            get {
                return ResourceManager.GetString("ExportAllPSKToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export config.
        /// </summary>
        public static string ExportConfig {
            get {
                return ResourceManager.GetString("ExportConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export contains too much data! The file may not be stored correctly. Continue anyway?.
        /// </summary>
        public static string ExportContainsTooMuchDataTheFileMayNotBeStoredCorrectlyContinueAnyway {
            get {
                return ResourceManager.GetString("ExportContainsTooMuchDataTheFileMayNotBeStoredCorrectlyContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export current table to file.
        /// </summary>
        public static string ExportCurrentTableToFile {
            get {
                return ResourceManager.GetString("ExportCurrentTableToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export data.
        /// </summary>
        public static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export/Import.
        /// </summary>
        public static string ExportImport {
            get {
                return ResourceManager.GetString("ExportImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting.
        /// </summary>
        public static string Exporting {
            get {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting of records into the corrupted record format failed!.
        /// </summary>
        public static string ExportingCorruptedRecordsFailed {
            get {
                return ResourceManager.GetString("ExportingCorruptedRecordsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export now.
        /// </summary>
        public static string ExportNow {
            get {
                return ResourceManager.GetString("ExportNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export of records into {0} is limited in this unregistered version of plugin! Please apply for license.
        /// </summary>
        public static string ExportOfRecordsInto0IsLimitedInThisUnregisteredVersionOfPluginPleaseAppl595C31BC {
            get {
                return ResourceManager.GetString("ExportOfRecordsInto0IsLimitedInThisUnregisteredVersionOfPluginPleaseAppl595C31BC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export online.
        /// </summary>
        public static string ExportOnline {
            get {
                return ResourceManager.GetString("ExportOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export online setting.
        /// </summary>
        public static string ExportOnlineSetting {
            get {
                return ResourceManager.GetString("ExportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export period.
        /// </summary>
        public static string ExportPeriod {
            get {
                return ResourceManager.GetString("ExportPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export selected.
        /// </summary>
        public static string ExportSelected {
            get {
                return ResourceManager.GetString("ExportSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export selected quantities.
        /// </summary>
        public static string ExportSelectedQuantities {
            get {
                return ResourceManager.GetString("ExportSelectedQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export setting.
        /// </summary>
        public static string ExportSetting {
            get {
                return ResourceManager.GetString("ExportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export statistics of records is limited in this unregistered version of station export plugin! Please apply for license.
        /// </summary>
        public static string ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPlea81B8DF84 {
            get {
                return ResourceManager.GetString("ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPlea81B8DF84", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to file.
        /// </summary>
        public static string ExportToFile {
            get {
                return ResourceManager.GetString("ExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export type.
        /// </summary>
        public static string ExportType {
            get {
                return ResourceManager.GetString("ExportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression.
        /// </summary>
        public static string Expression {
            get {
                return ResourceManager.GetString("Expression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression {0} contains no data.
        /// </summary>
        public static string Expression0ContainsNoData {
            get {
                return ResourceManager.GetString("Expression0ContainsNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External alarm.
        /// </summary>
        public static string ExternalAlarm {
            get {
                return ResourceManager.GetString("ExternalAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External input.
        /// </summary>
        public static string ExternalInput {
            get {
                return ResourceManager.GetString("ExternalInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extreme.
        /// </summary>
        public static string Extreme {
            get {
                return ResourceManager.GetString("Extreme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F0.
        /// </summary>
        public static string F0 {
            get {
                return ResourceManager.GetString("F0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory default firmware.
        /// </summary>
        public static string FactoryDefaultFirmware {
            get {
                return ResourceManager.GetString("FactoryDefaultFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory set.
        /// </summary>
        public static string FactorySet {
            get {
                return ResourceManager.GetString("FactorySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory settings.
        /// </summary>
        public static string FactorySettings {
            get {
                return ResourceManager.GetString("FactorySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fail.
        /// </summary>
        public static string Fail {
            get {
                return ResourceManager.GetString("Fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed columns.
        /// </summary>
        public static string FailedColumns {
            get {
                return ResourceManager.GetString("FailedColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to adjust time!.
        /// </summary>
        public static string FailedToAdjustTime {
            get {
                return ResourceManager.GetString("FailedToAdjustTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to backup database!.
        /// </summary>
        public static string FailedToBackupDatabase {
            get {
                return ResourceManager.GetString("FailedToBackupDatabase", resourceCulture);
            }
        }
    }
}
