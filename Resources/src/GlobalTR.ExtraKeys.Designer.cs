namespace Resources {
    
    
    // Keys the code uses that the other pieces lack; English made from the key name
    // (or from the same key in another Translation class).
    public partial class GlobalTR {
        
        /// <summary>
        ///   Looks up a localized string similar to ADC all.
        /// </summary>
        public static string ADCAll {
            get {
                return ResourceManager.GetString("ADCAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADC clipping.
        /// </summary>
        public static string ADCClipping {
            get {
                return ResourceManager.GetString("ADCClipping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADC sync error.
        /// </summary>
        public static string ADCSyncError {
            get {
                return ResourceManager.GetString("ADCSyncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADC zeroing.
        /// </summary>
        public static string ADCZeroing {
            get {
                return ResourceManager.GetString("ADCZeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AVG method.
        /// </summary>
        public static string AVGMethod {
            get {
                return ResourceManager.GetString("AVGMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abbreviation.
        /// </summary>
        public static string Abbreviation {
            get {
                return ResourceManager.GetString("Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abnormal situation.
        /// </summary>
        public static string AbnormalSituation {
            get {
                return ResourceManager.GetString("AbnormalSituation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About {0}.
        /// </summary>
        public static string About0 {
            get {
                return ResourceManager.GetString("About0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acquire data.
        /// </summary>
        public static string AcquireData {
            get {
                return ResourceManager.GetString("AcquireData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Act.
        /// </summary>
        public static string Act {
            get {
                return ResourceManager.GetString("Act", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Act data.
        /// </summary>
        public static string ActData {
            get {
                return ResourceManager.GetString("ActData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action.
        /// </summary>
        public static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation.
        /// </summary>
        public static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active.
        /// </summary>
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active directory login.
        /// </summary>
        public static string ActiveDirectoryLogin {
            get {
                return ResourceManager.GetString("ActiveDirectoryLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active download's on the background if you'll close the window now they will be terminated do.
        /// </summary>
        public static string ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535 {
            get {
                return ResourceManager.GetString("ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active energy.
        /// </summary>
        public static string ActiveEnergy {
            get {
                return ResourceManager.GetString("ActiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active energy export.
        /// </summary>
        public static string ActiveEnergyExport {
            get {
                return ResourceManager.GetString("ActiveEnergyExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active energy import.
        /// </summary>
        public static string ActiveEnergyImport {
            get {
                return ResourceManager.GetString("ActiveEnergyImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active power.
        /// </summary>
        public static string ActivePower {
            get {
                return ResourceManager.GetString("ActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active power exported in L1.
        /// </summary>
        public static string ActivePowerExportedInL1 {
            get {
                return ResourceManager.GetString("ActivePowerExportedInL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active power imported in L1.
        /// </summary>
        public static string ActivePowerImportedInL1 {
            get {
                return ResourceManager.GetString("ActivePowerImportedInL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active power in neutral fourth line.
        /// </summary>
        public static string ActivePowerInNeutralFourthLine {
            get {
                return ResourceManager.GetString("ActivePowerInNeutralFourthLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active power of the first harmonic.
        /// </summary>
        public static string ActivePowerOfTheFirstHarmonic {
            get {
                return ResourceManager.GetString("ActivePowerOfTheFirstHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active EL.
        /// </summary>
        public static string Active_EL {
            get {
                return ResourceManager.GetString("Active_EL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual.
        /// </summary>
        public static string Actual {
            get {
                return ResourceManager.GetString("Actual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual average demand.
        /// </summary>
        public static string ActualAverageDemand {
            get {
                return ResourceManager.GetString("ActualAverageDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual data.
        /// </summary>
        public static string ActualData {
            get {
                return ResourceManager.GetString("ActualData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual reading.
        /// </summary>
        public static string ActualReading {
            get {
                return ResourceManager.GetString("ActualReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual value.
        /// </summary>
        public static string ActualValue {
            get {
                return ResourceManager.GetString("ActualValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual values.
        /// </summary>
        public static string ActualValues {
            get {
                return ResourceManager.GetString("ActualValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual version.
        /// </summary>
        public static string ActualVersion {
            get {
                return ResourceManager.GetString("ActualVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual weather.
        /// </summary>
        public static string ActualWeather {
            get {
                return ResourceManager.GetString("ActualWeather", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add BOM bytes.
        /// </summary>
        public static string AddBOMBytes {
            get {
                return ResourceManager.GetString("AddBOMBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add chapter.
        /// </summary>
        public static string AddChapter {
            get {
                return ResourceManager.GetString("AddChapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add child folder.
        /// </summary>
        public static string AddChildFolder {
            get {
                return ResourceManager.GetString("AddChildFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add connection.
        /// </summary>
        public static string AddConnection {
            get {
                return ResourceManager.GetString("AddConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add empty columns.
        /// </summary>
        public static string AddEmptyColumns {
            get {
                return ResourceManager.GetString("AddEmptyColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add folder.
        /// </summary>
        public static string AddFolder {
            get {
                return ResourceManager.GetString("AddFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new GUID to list.
        /// </summary>
        public static string AddNewGUIDToList {
            get {
                return ResourceManager.GetString("AddNewGUIDToList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new ticket.
        /// </summary>
        public static string AddNewTicket {
            get {
                return ResourceManager.GetString("AddNewTicket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add object.
        /// </summary>
        public static string AddObject {
            get {
                return ResourceManager.GetString("AddObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add operation.
        /// </summary>
        public static string AddOperation {
            get {
                return ResourceManager.GetString("AddOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add plugin.
        /// </summary>
        public static string AddPlugin {
            get {
                return ResourceManager.GetString("AddPlugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add record name.
        /// </summary>
        public static string AddRecordName {
            get {
                return ResourceManager.GetString("AddRecordName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add register.
        /// </summary>
        public static string AddRegister {
            get {
                return ResourceManager.GetString("AddRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add two cursors to graph to show stats.
        /// </summary>
        public static string AddTwoCursorsToGraphToShowStats {
            get {
                return ResourceManager.GetString("AddTwoCursorsToGraphToShowStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add unassigned records.
        /// </summary>
        public static string AddUnassignedRecords {
            get {
                return ResourceManager.GetString("AddUnassignedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Added BOM bytes in the file helps some windows applications including office apps to choose.
        /// </summary>
        public static string AddedBOMBytesInTheFileHelpsSomeWindowsApplicationsIncludingOfficeAppsToChoose {
            get {
                return ResourceManager.GetString("AddedBOMBytesInTheFileHelpsSomeWindowsApplicationsIncludingOfficeAppsToChoose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional.
        /// </summary>
        public static string Additional {
            get {
                return ResourceManager.GetString("Additional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adds user folders and roles with customizable functions to SQL backed projects.
        /// </summary>
        public static string AddsUserFoldersAndRolesWithCustomizableFunctionsToSQLBackedProjects {
            get {
                return ResourceManager.GetString("AddsUserFoldersAndRolesWithCustomizableFunctionsToSQLBackedProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust time.
        /// </summary>
        public static string AdjustTime {
            get {
                return ResourceManager.GetString("AdjustTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust time condition.
        /// </summary>
        public static string AdjustTimeCondition {
            get {
                return ResourceManager.GetString("AdjustTimeCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust time started.
        /// </summary>
        public static string AdjustTimeStarted {
            get {
                return ResourceManager.GetString("AdjustTimeStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Admin password was not yet defined for configuration of users and permissions it is always require.
        /// </summary>
        public static string AdminPasswordWasNotYetDefinedForConfigurationOfUsersAndPermissionsItIsAlwaysRequire5C3DA63B {
            get {
                return ResourceManager.GetString("AdminPasswordWasNotYetDefinedForConfigurationOfUsersAndPermissionsItIsAlwaysRequire5C3DA63B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After compensation.
        /// </summary>
        public static string AfterCompensation {
            get {
                return ResourceManager.GetString("AfterCompensation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After programming.
        /// </summary>
        public static string AfterProgramming {
            get {
                return ResourceManager.GetString("AfterProgramming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Agg.
        /// </summary>
        public static string Agg {
            get {
                return ResourceManager.GetString("Agg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggregation.
        /// </summary>
        public static string Aggregation {
            get {
                return ResourceManager.GetString("Aggregation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggregation interval.
        /// </summary>
        public static string AggregationInterval {
            get {
                return ResourceManager.GetString("AggregationInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm signals.
        /// </summary>
        public static string AlarmSignals {
            get {
                return ResourceManager.GetString("AlarmSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarms.
        /// </summary>
        public static string Alarms {
            get {
                return ResourceManager.GetString("Alarms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarms configuration.
        /// </summary>
        public static string AlarmsConfiguration {
            get {
                return ResourceManager.GetString("AlarmsConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarms successfully set.
        /// </summary>
        public static string AlarmsSuccessfullySet {
            get {
                return ResourceManager.GetString("AlarmsSuccessfullySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alias.
        /// </summary>
        public static string Alias {
            get {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All archives.
        /// </summary>
        public static string AllArchives {
            get {
                return ResourceManager.GetString("AllArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All changes are performed by pressing the OK.
        /// </summary>
        public static string AllChangesArePerformedByPressingTheOK {
            get {
                return ResourceManager.GetString("AllChangesArePerformedByPressingTheOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All data.
        /// </summary>
        public static string AllData {
            get {
                return ResourceManager.GetString("AllData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All data and settings in the device will be lost.
        /// </summary>
        public static string AllDataAndSettingsInTheDeviceWillBeLost {
            get {
                return ResourceManager.GetString("AllDataAndSettingsInTheDeviceWillBeLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All files.
        /// </summary>
        public static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All instruments.
        /// </summary>
        public static string AllInstruments {
            get {
                return ResourceManager.GetString("AllInstruments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All instruments were filtered.
        /// </summary>
        public static string AllInstrumentsWereFiltered {
            get {
                return ResourceManager.GetString("AllInstrumentsWereFiltered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All records.
        /// </summary>
        public static string AllRecords {
            get {
                return ResourceManager.GetString("AllRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All selected items.
        /// </summary>
        public static string AllSelectedItems {
            get {
                return ResourceManager.GetString("AllSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All supported files.
        /// </summary>
        public static string AllSupportedFiles {
            get {
                return ResourceManager.GetString("AllSupportedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allows you to set various parameters of SQL server.
        /// </summary>
        public static string AllowsYouToSetVariousParametersOfSQLServer {
            get {
                return ResourceManager.GetString("AllowsYouToSetVariousParametersOfSQLServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Already at DB.
        /// </summary>
        public static string AlreadyAtDB {
            get {
                return ResourceManager.GetString("AlreadyAtDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Altitude.
        /// </summary>
        public static string Altitude {
            get {
                return ResourceManager.GetString("Altitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amplitude.
        /// </summary>
        public static string Amplitude {
            get {
                return ResourceManager.GetString("Amplitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred.
        /// </summary>
        public static string AnErrorOccurred {
            get {
                return ResourceManager.GetString("AnErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred during database checking continue anyway.
        /// </summary>
        public static string AnErrorOccurredDuringDatabaseCheckingContinueAnyway {
            get {
                return ResourceManager.GetString("AnErrorOccurredDuringDatabaseCheckingContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred during decompressing files.
        /// </summary>
        public static string AnErrorOccurredDuringDecompressingFiles {
            get {
                return ResourceManager.GetString("AnErrorOccurredDuringDecompressingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred during export.
        /// </summary>
        public static string AnErrorOccurredDuringExport {
            get {
                return ResourceManager.GetString("AnErrorOccurredDuringExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while adding the conversation.
        /// </summary>
        public static string AnErrorOccurredWhileAddingTheConversation {
            get {
                return ResourceManager.GetString("AnErrorOccurredWhileAddingTheConversation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while importing data file may be corrupted.
        /// </summary>
        public static string AnErrorOccurredWhileImportingDataFileMayBeCorrupted {
            get {
                return ResourceManager.GetString("AnErrorOccurredWhileImportingDataFileMayBeCorrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An SQL error occurred while importing data.
        /// </summary>
        public static string AnSQLErrorOccurredWhileImportingData {
            get {
                return ResourceManager.GetString("AnSQLErrorOccurredWhileImportingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unexpected error has occurred during the initialization of the file.
        /// </summary>
        public static string AnUnexpectedErrorHasOccurredDuringTheInitializationOfTheFile {
            get {
                return ResourceManager.GetString("AnUnexpectedErrorHasOccurredDuringTheInitializationOfTheFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred during exporting file.
        /// </summary>
        public static string AnUnexpectedErrorOccurredDuringExportingFile {
            get {
                return ResourceManager.GetString("AnUnexpectedErrorOccurredDuringExportingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog.
        /// </summary>
        public static string Analog {
            get {
                return ResourceManager.GetString("Analog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog inputs.
        /// </summary>
        public static string AnalogInputs {
            get {
                return ResourceManager.GetString("AnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog outputs.
        /// </summary>
        public static string AnalogOutputs {
            get {
                return ResourceManager.GetString("AnalogOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze autofill.
        /// </summary>
        public static string AnalyzeAutofill {
            get {
                return ResourceManager.GetString("AnalyzeAutofill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to And.
        /// </summary>
        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to And {0} more records.
        /// </summary>
        public static string And0MoreRecordsNum2 {
            get {
                return ResourceManager.GetString("And0MoreRecordsNum2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to And {0} more records.
        /// </summary>
        public static string And0MoreRecordsNum5 {
            get {
                return ResourceManager.GetString("And0MoreRecordsNum5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle.
        /// </summary>
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle of negative positive and zero current sequence component.
        /// </summary>
        public static string AngleOfNegativePositiveAndZeroCurrentSequenceComponent {
            get {
                return ResourceManager.GetString("AngleOfNegativePositiveAndZeroCurrentSequenceComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle of negative positive and zero voltage sequence component.
        /// </summary>
        public static string AngleOfNegativePositiveAndZeroVoltageSequenceComponent {
            get {
                return ResourceManager.GetString("AngleOfNegativePositiveAndZeroVoltageSequenceComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apparent.
        /// </summary>
        public static string Apparent {
            get {
                return ResourceManager.GetString("Apparent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apparent power.
        /// </summary>
        public static string ApparentPower {
            get {
                return ResourceManager.GetString("ApparentPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Appeal.
        /// </summary>
        public static string Appeal {
            get {
                return ResourceManager.GetString("Appeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application setting.
        /// </summary>
        public static string ApplicationSetting {
            get {
                return ResourceManager.GetString("ApplicationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application setup.
        /// </summary>
        public static string ApplicationSetup {
            get {
                return ResourceManager.GetString("ApplicationSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply filter.
        /// </summary>
        public static string ApplyFilter {
            get {
                return ResourceManager.GetString("ApplyFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive.
        /// </summary>
        public static string Archive {
            get {
                return ResourceManager.GetString("Archive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive {0} does not contain any supported plugin.
        /// </summary>
        public static string Archive0DoesNotContainAnySupportedPlugin {
            get {
                return ResourceManager.GetString("Archive0DoesNotContainAnySupportedPlugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive config changed.
        /// </summary>
        public static string ArchiveConfigChanged {
            get {
                return ResourceManager.GetString("ArchiveConfigChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive configuration disagree to hardware configuration.
        /// </summary>
        public static string ArchiveConfigurationDisagreeToHardwareConfiguration {
            get {
                return ResourceManager.GetString("ArchiveConfigurationDisagreeToHardwareConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive content.
        /// </summary>
        public static string ArchiveContent {
            get {
                return ResourceManager.GetString("ArchiveContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive download.
        /// </summary>
        public static string ArchiveDownload {
            get {
                return ResourceManager.GetString("ArchiveDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive downloader.
        /// </summary>
        public static string ArchiveDownloader {
            get {
                return ResourceManager.GetString("ArchiveDownloader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive error.
        /// </summary>
        public static string ArchiveError {
            get {
                return ResourceManager.GetString("ArchiveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive overview.
        /// </summary>
        public static string ArchiveOverview {
            get {
                return ResourceManager.GetString("ArchiveOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive patching.
        /// </summary>
        public static string ArchivePatching {
            get {
                return ResourceManager.GetString("ArchivePatching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive property.
        /// </summary>
        public static string ArchiveProperty {
            get {
                return ResourceManager.GetString("ArchiveProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive quantity.
        /// </summary>
        public static string ArchiveQuantity {
            get {
                return ResourceManager.GetString("ArchiveQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive type.
        /// </summary>
        public static string ArchiveType {
            get {
                return ResourceManager.GetString("ArchiveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive unavailable.
        /// </summary>
        public static string ArchiveUnavailable {
            get {
                return ResourceManager.GetString("ArchiveUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archives.
        /// </summary>
        public static string Archives {
            get {
                return ResourceManager.GetString("Archives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archives by intervals.
        /// </summary>
        public static string ArchivesByIntervals {
            get {
                return ResourceManager.GetString("ArchivesByIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archives contents.
        /// </summary>
        public static string ArchivesContents {
            get {
                return ResourceManager.GetString("ArchivesContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archives downloading.
        /// </summary>
        public static string ArchivesDownloading {
            get {
                return ResourceManager.GetString("ArchivesDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archives overview.
        /// </summary>
        public static string ArchivesOverview {
            get {
                return ResourceManager.GetString("ArchivesOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure.
        /// </summary>
        public static string AreYouSure {
            get {
                return ResourceManager.GetString("AreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to cancel installation uninstallation.
        /// </summary>
        public static string AreYouSureYouWantToCancelInstallationUninstallation {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCancelInstallationUninstallation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to clear selected directories.
        /// </summary>
        public static string AreYouSureYouWantToClearSelectedDirectories {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToClearSelectedDirectories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopy0SelectedItemsTo1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopy0SelectedItemsTo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopy0SelectedItemsTo1x5 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopy0SelectedItemsTo1x5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy {0} to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopy0To1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopy0To1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy link of {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy link of {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1x5 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1x5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy link of {0} to {1}.
        /// </summary>
        public static string AreYouSureYouWantToCopyLinkOf0To1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopyLinkOf0To1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to copy node.
        /// </summary>
        public static string AreYouSureYouWantToCopyNode {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCopyNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to create shortcut of {0} in {1}.
        /// </summary>
        public static string AreYouSureYouWantToCreateShortcutOf0In1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCreateShortcutOf0In1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to create shortcuts of {0} selected items in {1}.
        /// </summary>
        public static string AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to create shortcuts of {0} selected items in {1}.
        /// </summary>
        public static string AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1x5 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1x5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete {0}.
        /// </summary>
        public static string AreYouSureYouWantToDelete0 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDelete0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete all connection.
        /// </summary>
        public static string AreYouSureYouWantToDeleteAllConnection {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteAllConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete last chapter.
        /// </summary>
        public static string AreYouSureYouWantToDeleteLastChapter {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteLastChapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to install following plugins.
        /// </summary>
        public static string AreYouSureYouWantToInstallFollowingPlugins {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToInstallFollowingPlugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to move {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToMove0SelectedItemsTo1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToMove0SelectedItemsTo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to move {0} selected items to {1}.
        /// </summary>
        public static string AreYouSureYouWantToMove0SelectedItemsTo1x5 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToMove0SelectedItemsTo1x5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to move {0} to {1}.
        /// </summary>
        public static string AreYouSureYouWantToMove0To1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToMove0To1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to move node.
        /// </summary>
        public static string AreYouSureYouWantToMoveNode {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToMoveNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove {0}.
        /// </summary>
        public static string AreYouSureYouWantToRemove0 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToRemove0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove all nodes from {0}.
        /// </summary>
        public static string AreYouSureYouWantToRemoveAllNodesFrom0 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToRemoveAllNodesFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove all selected nodes.
        /// </summary>
        public static string AreYouSureYouWantToRemoveAllSelectedNodes {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToRemoveAllSelectedNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove all selected nodes from quantities sets.
        /// </summary>
        public static string AreYouSureYouWantToRemoveAllSelectedNodesFromQuantitiesSets {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToRemoveAllSelectedNodesFromQuantitiesSets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assign role.
        /// </summary>
        public static string AssignRole {
            get {
                return ResourceManager.GetString("AssignRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associate file.
        /// </summary>
        public static string AssociateFile {
            get {
                return ResourceManager.GetString("AssociateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At.
        /// </summary>
        public static string At {
            get {
                return ResourceManager.GetString("At", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least one of the actual data type have to be selected.
        /// </summary>
        public static string AtLeastOneOfTheActualDataTypeHaveToBeSelected {
            get {
                return ResourceManager.GetString("AtLeastOneOfTheActualDataTypeHaveToBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attempting to send email.
        /// </summary>
        public static string AttemptingToSendEmail {
            get {
                return ResourceManager.GetString("AttemptingToSendEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication.
        /// </summary>
        public static string Authentication {
            get {
                return ResourceManager.GetString("Authentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto config MM.
        /// </summary>
        public static string AutoConfigMM {
            get {
                return ResourceManager.GetString("AutoConfigMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto height.
        /// </summary>
        public static string AutoHeight {
            get {
                return ResourceManager.GetString("AutoHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto scale.
        /// </summary>
        public static string AutoScale {
            get {
                return ResourceManager.GetString("AutoScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto scale all.
        /// </summary>
        public static string AutoScaleAll {
            get {
                return ResourceManager.GetString("AutoScaleAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto scale displayed.
        /// </summary>
        public static string AutoScaleDisplayed {
            get {
                return ResourceManager.GetString("AutoScaleDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autodetect.
        /// </summary>
        public static string Autodetect {
            get {
                return ResourceManager.GetString("Autodetect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic archive download fail.
        /// </summary>
        public static string AutomaticArchiveDownloadFail {
            get {
                return ResourceManager.GetString("AutomaticArchiveDownloadFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic connection to.
        /// </summary>
        public static string AutomaticConnectionTo {
            get {
                return ResourceManager.GetString("AutomaticConnectionTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatization.
        /// </summary>
        public static string Automatization {
            get {
                return ResourceManager.GetString("Automatization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average.
        /// </summary>
        public static string Average {
            get {
                return ResourceManager.GetString("Average", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average demand.
        /// </summary>
        public static string AverageDemand {
            get {
                return ResourceManager.GetString("AverageDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average interval.
        /// </summary>
        public static string AverageInterval {
            get {
                return ResourceManager.GetString("AverageInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average type.
        /// </summary>
        public static string AverageType {
            get {
                return ResourceManager.GetString("AverageType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average values.
        /// </summary>
        public static string AverageValues {
            get {
                return ResourceManager.GetString("AverageValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Averaging method of PQS.
        /// </summary>
        public static string AveragingMethodOfPQS {
            get {
                return ResourceManager.GetString("AveragingMethodOfPQS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Averaging method of UIF.
        /// </summary>
        public static string AveragingMethodOfUIF {
            get {
                return ResourceManager.GetString("AveragingMethodOfUIF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Avg.
        /// </summary>
        public static string Avg {
            get {
                return ResourceManager.GetString("Avg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Avg period.
        /// </summary>
        public static string AvgPeriod {
            get {
                return ResourceManager.GetString("AvgPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis.
        /// </summary>
        public static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis records.
        /// </summary>
        public static string AxisRecords {
            get {
                return ResourceManager.GetString("AxisRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backing up.
        /// </summary>
        public static string BackingUp {
            get {
                return ResourceManager.GetString("BackingUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup database.
        /// </summary>
        public static string BackupDatabase {
            get {
                return ResourceManager.GetString("BackupDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup file.
        /// </summary>
        public static string BackupFile {
            get {
                return ResourceManager.GetString("BackupFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup file created successfully.
        /// </summary>
        public static string BackupFileCreatedSuccessfully {
            get {
                return ResourceManager.GetString("BackupFileCreatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup file is invalid.
        /// </summary>
        public static string BackupFileIsInvalid {
            get {
                return ResourceManager.GetString("BackupFileIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup restored successfully.
        /// </summary>
        public static string BackupRestoredSuccessfully {
            get {
                return ResourceManager.GetString("BackupRestoredSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup timeout.
        /// </summary>
        public static string BackupTimeout {
            get {
                return ResourceManager.GetString("BackupTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad file.
        /// </summary>
        public static string BadFile {
            get {
                return ResourceManager.GetString("BadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad records.
        /// </summary>
        public static string BadRecords {
            get {
                return ResourceManager.GetString("BadRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad user name or password.
        /// </summary>
        public static string BadUserNameOrPassword {
            get {
                return ResourceManager.GetString("BadUserNameOrPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic.
        /// </summary>
        public static string Basic {
            get {
                return ResourceManager.GetString("Basic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic operation.
        /// </summary>
        public static string BasicOperation {
            get {
                return ResourceManager.GetString("BasicOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic overview of the recorded data.
        /// </summary>
        public static string BasicOverviewOfTheRecordedData {
            get {
                return ResourceManager.GetString("BasicOverviewOfTheRecordedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery.
        /// </summary>
        public static string Battery {
            get {
                return ResourceManager.GetString("Battery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before compensation.
        /// </summary>
        public static string BeforeCompensation {
            get {
                return ResourceManager.GetString("BeforeCompensation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Best fit.
        /// </summary>
        public static string BestFit {
            get {
                return ResourceManager.GetString("BestFit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beta functions.
        /// </summary>
        public static string BetaFunctions {
            get {
                return ResourceManager.GetString("BetaFunctions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binary.
        /// </summary>
        public static string Binary {
            get {
                return ResourceManager.GetString("Binary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bookmarks.
        /// </summary>
        public static string Bookmarks {
            get {
                return ResourceManager.GetString("Bookmarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bootloader.
        /// </summary>
        public static string Bootloader {
            get {
                return ResourceManager.GetString("Bootloader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bootloader upgrade.
        /// </summary>
        public static string BootloaderUpgrade {
            get {
                return ResourceManager.GetString("BootloaderUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bootloader version.
        /// </summary>
        public static string BootloaderVersion {
            get {
                return ResourceManager.GetString("BootloaderVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Break inheritance.
        /// </summary>
        public static string BreakInheritance {
            get {
                return ResourceManager.GetString("BreakInheritance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brightness.
        /// </summary>
        public static string Brightness {
            get {
                return ResourceManager.GetString("Brightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Broker IP.
        /// </summary>
        public static string BrokerIP {
            get {
                return ResourceManager.GetString("BrokerIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Broker port.
        /// </summary>
        public static string BrokerPort {
            get {
                return ResourceManager.GetString("BrokerPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Busy.
        /// </summary>
        public static string Busy {
            get {
                return ResourceManager.GetString("Busy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBEMA set interval.
        /// </summary>
        public static string CBEMASetInterval {
            get {
                return ResourceManager.GetString("CBEMASetInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CEA manager.
        /// </summary>
        public static string CEAManager {
            get {
                return ResourceManager.GetString("CEAManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CHL over limit.
        /// </summary>
        public static string CHLOverLimit {
            get {
                return ResourceManager.GetString("CHLOverLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRC check failed.
        /// </summary>
        public static string CRCCheckFailed {
            get {
                return ResourceManager.GetString("CRCCheckFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRC in archive.
        /// </summary>
        public static string CRCInArchive {
            get {
                return ResourceManager.GetString("CRCInArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRCOK upgrading slaves wait 30 sec.
        /// </summary>
        public static string CRCOKUpgradingSlavesWait30sec {
            get {
                return ResourceManager.GetString("CRCOKUpgradingSlavesWait30sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV map.
        /// </summary>
        public static string CSVMap {
            get {
                return ResourceManager.GetString("CSVMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate.
        /// </summary>
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate energy.
        /// </summary>
        public static string CalculateEnergy {
            get {
                return ResourceManager.GetString("CalculateEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate from.
        /// </summary>
        public static string CalculateFrom {
            get {
                return ResourceManager.GetString("CalculateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated energy.
        /// </summary>
        public static string CalculatedEnergy {
            get {
                return ResourceManager.GetString("CalculatedEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration.
        /// </summary>
        public static string Calibration {
            get {
                return ResourceManager.GetString("Calibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration table CRC error.
        /// </summary>
        public static string CalibrationTableCRCError {
            get {
                return ResourceManager.GetString("CalibrationTableCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not add file {0} continue anyway.
        /// </summary>
        public static string CanNotAddFile0ContinueAnyway {
            get {
                return ResourceManager.GetString("CanNotAddFile0ContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not delete directory 0.
        /// </summary>
        public static string CanNotDeleteDirectory0 {
            get {
                return ResourceManager.GetString("CanNotDeleteDirectory0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not delete file {0}.
        /// </summary>
        public static string CanNotDeleteFile0 {
            get {
                return ResourceManager.GetString("CanNotDeleteFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't add.
        /// </summary>
        public static string CanTAdd {
            get {
                return ResourceManager.GetString("CanTAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't associate file.
        /// </summary>
        public static string CanTAssociateFile {
            get {
                return ResourceManager.GetString("CanTAssociateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't change password.
        /// </summary>
        public static string CanTChangePassword {
            get {
                return ResourceManager.GetString("CanTChangePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't change rules.
        /// </summary>
        public static string CanTChangeRules {
            get {
                return ResourceManager.GetString("CanTChangeRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't proceed.
        /// </summary>
        public static string CanTProceed {
            get {
                return ResourceManager.GetString("CanTProceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't read.
        /// </summary>
        public static string CanTRead {
            get {
                return ResourceManager.GetString("CanTRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't read all curves data.
        /// </summary>
        public static string CanTReadAllCurvesData {
            get {
                return ResourceManager.GetString("CanTReadAllCurvesData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't read notebook.
        /// </summary>
        public static string CanTReadNotebook {
            get {
                return ResourceManager.GetString("CanTReadNotebook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't remove.
        /// </summary>
        public static string CanTRemove {
            get {
                return ResourceManager.GetString("CanTRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't reset server.
        /// </summary>
        public static string CanTResetServer {
            get {
                return ResourceManager.GetString("CanTResetServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't set authentication mode.
        /// </summary>
        public static string CanTSetAuthenticationMode {
            get {
                return ResourceManager.GetString("CanTSetAuthenticationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can't set database properties.
        /// </summary>
        public static string CanTSetDatabaseProperties {
            get {
                return ResourceManager.GetString("CanTSetDatabaseProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling.
        /// </summary>
        public static string Cancelling {
            get {
                return ResourceManager.GetString("Cancelling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot access the file {0} because it is being used by another application.
        /// </summary>
        public static string CannotAccessTheFile0BecauseItIsBeingUsedByAnotherApplication {
            get {
                return ResourceManager.GetString("CannotAccessTheFile0BecauseItIsBeingUsedByAnotherApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot read universal configs.
        /// </summary>
        public static string CannotReadUniversalConfigs {
            get {
                return ResourceManager.GetString("CannotReadUniversalConfigs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capacitive.
        /// </summary>
        public static string Capacitive {
            get {
                return ResourceManager.GetString("Capacitive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capacitive e.
        /// </summary>
        public static string CapacitiveE {
            get {
                return ResourceManager.GetString("CapacitiveE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capacitive i.
        /// </summary>
        public static string CapacitiveI {
            get {
                return ResourceManager.GetString("CapacitiveI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificate error.
        /// </summary>
        public static string CertificateError {
            get {
                return ResourceManager.GetString("CertificateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cfg.
        /// </summary>
        public static string Cfg {
            get {
                return ResourceManager.GetString("Cfg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change authentication mode will not take effect until SQL server is restarted restart SQL server a.
        /// </summary>
        public static string ChangeAuthenticationModeWillNotTakeEffectUntilSQLServerIsRestartedRestartSQLServerA5A25A70E {
            get {
                return ResourceManager.GetString("ChangeAuthenticationModeWillNotTakeEffectUntilSQLServerIsRestartedRestartSQLServerA5A25A70E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change password.
        /// </summary>
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change path.
        /// </summary>
        public static string ChangePath {
            get {
                return ResourceManager.GetString("ChangePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changed.
        /// </summary>
        public static string Changed {
            get {
                return ResourceManager.GetString("Changed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changes will not affect existing data and will take effect only after saving the file.
        /// </summary>
        public static string ChangesWillNotAffectExistingDataAndWillTakeEffectOnlyAfterSavingTheFile {
            get {
                return ResourceManager.GetString("ChangesWillNotAffectExistingDataAndWillTakeEffectOnlyAfterSavingTheFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart.
        /// </summary>
        public static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart length.
        /// </summary>
        public static string ChartLength {
            get {
                return ResourceManager.GetString("ChartLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Charts per page.
        /// </summary>
        public static string ChartsPerPage {
            get {
                return ResourceManager.GetString("ChartsPerPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check all.
        /// </summary>
        public static string CheckAll {
            get {
                return ResourceManager.GetString("CheckAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check database.
        /// </summary>
        public static string CheckDatabase {
            get {
                return ResourceManager.GetString("CheckDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for updates.
        /// </summary>
        public static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check log file for additional info.
        /// </summary>
        public static string CheckLogFileForAdditionalInfo {
            get {
                return ResourceManager.GetString("CheckLogFileForAdditionalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check selected.
        /// </summary>
        public static string CheckSelected {
            get {
                return ResourceManager.GetString("CheckSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking DB.
        /// </summary>
        public static string CheckingDB {
            get {
                return ResourceManager.GetString("CheckingDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City town.
        /// </summary>
        public static string CityTown {
            get {
                return ResourceManager.GetString("CityTown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class {0}.
        /// </summary>
        public static string Class0 {
            get {
                return ResourceManager.GetString("Class0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear all.
        /// </summary>
        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear archives.
        /// </summary>
        public static string ClearArchives {
            get {
                return ResourceManager.GetString("ClearArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear ERR code.
        /// </summary>
        public static string ClearERRCode {
            get {
                return ResourceManager.GetString("ClearERRCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear electricity meter.
        /// </summary>
        public static string ClearElectricityMeter {
            get {
                return ResourceManager.GetString("ClearElectricityMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear general oscillograms archive.
        /// </summary>
        public static string ClearGeneralOscillogramsArchive {
            get {
                return ResourceManager.GetString("ClearGeneralOscillogramsArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear harmonic.
        /// </summary>
        public static string ClearHarmonic {
            get {
                return ResourceManager.GetString("ClearHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear jaltaro archive.
        /// </summary>
        public static string ClearJaltaroArchive {
            get {
                return ResourceManager.GetString("ClearJaltaroArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear log.
        /// </summary>
        public static string ClearLog {
            get {
                return ResourceManager.GetString("ClearLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear log archive.
        /// </summary>
        public static string ClearLogArchive {
            get {
                return ResourceManager.GetString("ClearLogArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear MODBUS master archive.
        /// </summary>
        public static string ClearMODBUSMasterArchive {
            get {
                return ResourceManager.GetString("ClearMODBUSMasterArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear m profile archive.
        /// </summary>
        public static string ClearMProfileArchive {
            get {
                return ResourceManager.GetString("ClearMProfileArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear main archive.
        /// </summary>
        public static string ClearMainArchive {
            get {
                return ResourceManager.GetString("ClearMainArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear min max.
        /// </summary>
        public static string ClearMinMax {
            get {
                return ResourceManager.GetString("ClearMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear old nodes.
        /// </summary>
        public static string ClearOldNodes {
            get {
                return ResourceManager.GetString("ClearOldNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear p max archive.
        /// </summary>
        public static string ClearPMaxArchive {
            get {
                return ResourceManager.GetString("ClearPMaxArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ event trend archive.
        /// </summary>
        public static string ClearPQEventTrendArchive {
            get {
                return ResourceManager.GetString("ClearPQEventTrendArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ main archive.
        /// </summary>
        public static string ClearPQMainArchive {
            get {
                return ResourceManager.GetString("ClearPQMainArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ oscillograms archive.
        /// </summary>
        public static string ClearPQOscillogramsArchive {
            get {
                return ResourceManager.GetString("ClearPQOscillogramsArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ table.
        /// </summary>
        public static string ClearPQTable {
            get {
                return ResourceManager.GetString("ClearPQTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ voltage events archive.
        /// </summary>
        public static string ClearPQVoltageEventsArchive {
            get {
                return ResourceManager.GetString("ClearPQVoltageEventsArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PQ week.
        /// </summary>
        public static string ClearPQWeek {
            get {
                return ResourceManager.GetString("ClearPQWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear RCS archive.
        /// </summary>
        public static string ClearRCSArchive {
            get {
                return ResourceManager.GetString("ClearRCSArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear registers.
        /// </summary>
        public static string ClearRegisters {
            get {
                return ResourceManager.GetString("ClearRegisters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear's profile archive.
        /// </summary>
        public static string ClearSProfileArchive {
            get {
                return ResourceManager.GetString("ClearSProfileArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear time.
        /// </summary>
        public static string ClearTime {
            get {
                return ResourceManager.GetString("ClearTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click item to show info.
        /// </summary>
        public static string ClickItemToShowInfo {
            get {
                return ResourceManager.GetString("ClickItemToShowInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click or add new curve to reload data.
        /// </summary>
        public static string ClickOrAddNewCurveToReloadData {
            get {
                return ResourceManager.GetString("ClickOrAddNewCurveToReloadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client ID.
        /// </summary>
        public static string ClientID {
            get {
                return ResourceManager.GetString("ClientID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client name.
        /// </summary>
        public static string ClientName {
            get {
                return ResourceManager.GetString("ClientName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client password.
        /// </summary>
        public static string ClientPassword {
            get {
                return ResourceManager.GetString("ClientPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close database.
        /// </summary>
        public static string CloseDatabase {
            get {
                return ResourceManager.GetString("CloseDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close file.
        /// </summary>
        public static string CloseFile {
            get {
                return ResourceManager.GetString("CloseFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closed.
        /// </summary>
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closed at {0}.
        /// </summary>
        public static string ClosedAt0 {
            get {
                return ResourceManager.GetString("ClosedAt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closing.
        /// </summary>
        public static string Closing {
            get {
                return ResourceManager.GetString("Closing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse all.
        /// </summary>
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color.
        /// </summary>
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Com address length.
        /// </summary>
        public static string ComAddressLength {
            get {
                return ResourceManager.GetString("ComAddressLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Com error.
        /// </summary>
        public static string ComError {
            get {
                return ResourceManager.GetString("ComError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combine.
        /// </summary>
        public static string Combine {
            get {
                return ResourceManager.GetString("Combine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combined.
        /// </summary>
        public static string Combined {
            get {
                return ResourceManager.GetString("Combined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comm master.
        /// </summary>
        public static string CommMaster {
            get {
                return ResourceManager.GetString("CommMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comma separated values.
        /// </summary>
        public static string CommaSeparatedValues {
            get {
                return ResourceManager.GetString("CommaSeparatedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment on location.
        /// </summary>
        public static string CommentOnLocation {
            get {
                return ResourceManager.GetString("CommentOnLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication.
        /// </summary>
        public static string Communication {
            get {
                return ResourceManager.GetString("Communication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication address ASDU.
        /// </summary>
        public static string CommunicationAddressASDU {
            get {
                return ResourceManager.GetString("CommunicationAddressASDU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication error.
        /// </summary>
        public static string CommunicationError {
            get {
                return ResourceManager.GetString("CommunicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication failed.
        /// </summary>
        public static string CommunicationFailed {
            get {
                return ResourceManager.GetString("CommunicationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compatibility levels for low frequency conducted disturbances in public low voltage power supply sys.
        /// </summary>
        public static string CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicLowVoltagePowerSupplySys4BEB3BA9 {
            get {
                return ResourceManager.GetString("CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicLowVoltagePowerSupplySys4BEB3BA9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compatibility levels for low frequency conducted disturbances in public medium voltage power supply.
        /// </summary>
        public static string CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicMediumVoltagePowerSupplyCD599670 {
            get {
                return ResourceManager.GetString("CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicMediumVoltagePowerSupplyCD599670", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compatibility levels in industrial plants for low frequency conducted disturbances.
        /// </summary>
        public static string CompatibilityLevelsInIndustrialPlantsForLowFrequencyConductedDisturbances {
            get {
                return ResourceManager.GetString("CompatibilityLevelsInIndustrialPlantsForLowFrequencyConductedDisturbances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation.
        /// </summary>
        public static string Compensation {
            get {
                return ResourceManager.GetString("Compensation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation error.
        /// </summary>
        public static string CompensationError {
            get {
                return ResourceManager.GetString("CompensationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensation setting.
        /// </summary>
        public static string CompensationSetting {
            get {
                return ResourceManager.GetString("CompensationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complete.
        /// </summary>
        public static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed successfully.
        /// </summary>
        public static string CompletedSuccessfully {
            get {
                return ResourceManager.GetString("CompletedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compliance rate.
        /// </summary>
        public static string ComplianceRate {
            get {
                return ResourceManager.GetString("ComplianceRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compliance report.
        /// </summary>
        public static string ComplianceReport {
            get {
                return ResourceManager.GetString("ComplianceReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compliant parameter.
        /// </summary>
        public static string CompliantParameter {
            get {
                return ResourceManager.GetString("CompliantParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complies.
        /// </summary>
        public static string Complies {
            get {
                return ResourceManager.GetString("Complies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compress.
        /// </summary>
        public static string Compress {
            get {
                return ResourceManager.GetString("Compress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressed CSV.
        /// </summary>
        public static string CompressedCSV {
            get {
                return ResourceManager.GetString("CompressedCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressed excel.
        /// </summary>
        public static string CompressedExcel {
            get {
                return ResourceManager.GetString("CompressedExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressed file.
        /// </summary>
        public static string CompressedFile {
            get {
                return ResourceManager.GetString("CompressedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressing.
        /// </summary>
        public static string Compressing {
            get {
                return ResourceManager.GetString("Compressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config.
        /// </summary>
        public static string Config {
            get {
                return ResourceManager.GetString("Config", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config change.
        /// </summary>
        public static string ConfigChange {
            get {
                return ResourceManager.GetString("ConfigChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config file.
        /// </summary>
        public static string ConfigFile {
            get {
                return ResourceManager.GetString("ConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config send error.
        /// </summary>
        public static string ConfigSendError {
            get {
                return ResourceManager.GetString("ConfigSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config send started.
        /// </summary>
        public static string ConfigSendStarted {
            get {
                return ResourceManager.GetString("ConfigSendStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configs.
        /// </summary>
        public static string Configs {
            get {
                return ResourceManager.GetString("Configs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration in this tab has been modified but not written to the instrument.
        /// </summary>
        public static string ConfigurationInThisTabHasBeenModifiedButNotWrittenToTheInstrument {
            get {
                return ResourceManager.GetString("ConfigurationInThisTabHasBeenModifiedButNotWrittenToTheInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration is done via WEB browser 1 connect to wifi SSID xbee xxxxxxxxxxx 2 in WEB brow.
        /// </summary>
        public static string ConfigurationIsDoneViaWEBBrowser1ConnectToWifiSSIDXbeeXxxxxxxxxxx2InWEBBrow4EE40081 {
            get {
                return ResourceManager.GetString("ConfigurationIsDoneViaWEBBrowser1ConnectToWifiSSIDXbeeXxxxxxxxxxx2InWEBBrow4EE40081", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration setting.
        /// </summary>
        public static string ConfigurationSetting {
            get {
                return ResourceManager.GetString("ConfigurationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration settings.
        /// </summary>
        public static string ConfigurationSettings {
            get {
                return ResourceManager.GetString("ConfigurationSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuring.
        /// </summary>
        public static string Configuring {
            get {
                return ResourceManager.GetString("Configuring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect database.
        /// </summary>
        public static string ConnectDatabase {
            get {
                return ResourceManager.GetString("ConnectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect device.
        /// </summary>
        public static string ConnectDevice {
            get {
                return ResourceManager.GetString("ConnectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected.
        /// </summary>
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected DB.
        /// </summary>
        public static string ConnectedDB {
            get {
                return ResourceManager.GetString("ConnectedDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected getting identification.
        /// </summary>
        public static string ConnectedGettingIdentification {
            get {
                return ResourceManager.GetString("ConnectedGettingIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting.
        /// </summary>
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting failed.
        /// </summary>
        public static string ConnectingFailed {
            get {
                return ResourceManager.GetString("ConnectingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection could not be established.
        /// </summary>
        public static string ConnectionCouldNotBeEstablished {
            get {
                return ResourceManager.GetString("ConnectionCouldNotBeEstablished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection failed.
        /// </summary>
        public static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection mode is note supported.
        /// </summary>
        public static string ConnectionModeIsNoteSupported {
            get {
                return ResourceManager.GetString("ConnectionModeIsNoteSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection not initialized.
        /// </summary>
        public static string ConnectionNotInitialized {
            get {
                return ResourceManager.GetString("ConnectionNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection problem channel is closed.
        /// </summary>
        public static string ConnectionProblemChannelIsClosed {
            get {
                return ResourceManager.GetString("ConnectionProblemChannelIsClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection setting.
        /// </summary>
        public static string ConnectionSetting {
            get {
                return ResourceManager.GetString("ConnectionSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to {0} failed.
        /// </summary>
        public static string ConnectionTo0Failed {
            get {
                return ResourceManager.GetString("ConnectionTo0Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to database.
        /// </summary>
        public static string ConnectionToDatabase {
            get {
                return ResourceManager.GetString("ConnectionToDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection type.
        /// </summary>
        public static string ConnectionType {
            get {
                return ResourceManager.GetString("ConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection was forcefuly closed too many connections to device.
        /// </summary>
        public static string ConnectionWasForcefulyClosedTooManyConnectionsToDevice {
            get {
                return ResourceManager.GetString("ConnectionWasForcefulyClosedTooManyConnectionsToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connnection time out.
        /// </summary>
        public static string ConnnectionTimeOut {
            get {
                return ResourceManager.GetString("ConnnectionTimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant.
        /// </summary>
        public static string Constant {
            get {
                return ResourceManager.GetString("Constant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant table changed.
        /// </summary>
        public static string ConstantTableChanged {
            get {
                return ResourceManager.GetString("ConstantTableChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consumptions.
        /// </summary>
        public static string Consumptions {
            get {
                return ResourceManager.GetString("Consumptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content.
        /// </summary>
        public static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue anyway.
        /// </summary>
        public static string ContinueAnyway {
            get {
                return ResourceManager.GetString("ContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue by selecting the record in a panel {0}.
        /// </summary>
        public static string ContinueBySelectingTheRecordInAPanel0 {
            get {
                return ResourceManager.GetString("ContinueBySelectingTheRecordInAPanel0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuous archive.
        /// </summary>
        public static string ContinuousArchive {
            get {
                return ResourceManager.GetString("ContinuousArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrast.
        /// </summary>
        public static string Contrast {
            get {
                return ResourceManager.GetString("Contrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control.
        /// </summary>
        public static string Control {
            get {
                return ResourceManager.GetString("Control", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion.
        /// </summary>
        public static string Conversion {
            get {
                return ResourceManager.GetString("Conversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion rate.
        /// </summary>
        public static string ConversionRate {
            get {
                return ResourceManager.GetString("ConversionRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinates.
        /// </summary>
        public static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy node.
        /// </summary>
        public static string CopyNode {
            get {
                return ResourceManager.GetString("CopyNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy plugins.
        /// </summary>
        public static string CopyPlugins {
            get {
                return ResourceManager.GetString("CopyPlugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy to.
        /// </summary>
        public static string CopyTo {
            get {
                return ResourceManager.GetString("CopyTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correction of archive data after a power failure failed.
        /// </summary>
        public static string CorrectionOfArchiveDataAfterAPowerFailureFailed {
            get {
                return ResourceManager.GetString("CorrectionOfArchiveDataAfterAPowerFailureFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correction of archive data after a power failure successful.
        /// </summary>
        public static string CorrectionOfArchiveDataAfterAPowerFailureSuccessful {
            get {
                return ResourceManager.GetString("CorrectionOfArchiveDataAfterAPowerFailureSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correction of temporary data after a power failure failed.
        /// </summary>
        public static string CorrectionOfTemporaryDataAfterAPowerFailureFailed {
            get {
                return ResourceManager.GetString("CorrectionOfTemporaryDataAfterAPowerFailureFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correction of temporary data after a power failure successful.
        /// </summary>
        public static string CorrectionOfTemporaryDataAfterAPowerFailureSuccessful {
            get {
                return ResourceManager.GetString("CorrectionOfTemporaryDataAfterAPowerFailureSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosine factor of active and reactive power of the first harmonic in L1.
        /// </summary>
        public static string CosineFactorOfActiveAndReactivePowerOfTheFirstHarmonicInL1 {
            get {
                return ResourceManager.GetString("CosineFactorOfActiveAndReactivePowerOfTheFirstHarmonicInL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosinus phi.
        /// </summary>
        public static string Cosinus_Phi {
            get {
                return ResourceManager.GetString("Cosinus_Phi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Costs.
        /// </summary>
        public static string Costs {
            get {
                return ResourceManager.GetString("Costs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not read file {0}.
        /// </summary>
        public static string CouldNotReadFile0 {
            get {
                return ResourceManager.GetString("CouldNotReadFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not save file {0}.
        /// </summary>
        public static string CouldNotSaveFile0 {
            get {
                return ResourceManager.GetString("CouldNotSaveFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counter.
        /// </summary>
        public static string Counter {
            get {
                return ResourceManager.GetString("Counter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counterclockwise.
        /// </summary>
        public static string Counterclockwise {
            get {
                return ResourceManager.GetString("Counterclockwise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counters.
        /// </summary>
        public static string Counters {
            get {
                return ResourceManager.GetString("Counters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create account.
        /// </summary>
        public static string CreateAccount {
            get {
                return ResourceManager.GetString("CreateAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create admin account.
        /// </summary>
        public static string CreateAdminAccount {
            get {
                return ResourceManager.GetString("CreateAdminAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create diagram.
        /// </summary>
        public static string CreateDiagram {
            get {
                return ResourceManager.GetString("CreateDiagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create empty files.
        /// </summary>
        public static string CreateEmptyFiles {
            get {
                return ResourceManager.GetString("CreateEmptyFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new.
        /// </summary>
        public static string CreateNew {
            get {
                return ResourceManager.GetString("CreateNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new admin user from current login.
        /// </summary>
        public static string CreateNewAdminUserFromCurrentLogin {
            get {
                return ResourceManager.GetString("CreateNewAdminUserFromCurrentLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new application setting.
        /// </summary>
        public static string CreateNewApplicationSetting {
            get {
                return ResourceManager.GetString("CreateNewApplicationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new connection setting.
        /// </summary>
        public static string CreateNewConnectionSetting {
            get {
                return ResourceManager.GetString("CreateNewConnectionSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new directory.
        /// </summary>
        public static string CreateNewDirectory {
            get {
                return ResourceManager.GetString("CreateNewDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new download setting.
        /// </summary>
        public static string CreateNewDownloadSetting {
            get {
                return ResourceManager.GetString("CreateNewDownloadSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new email group.
        /// </summary>
        public static string CreateNewEmailGroup {
            get {
                return ResourceManager.GetString("CreateNewEmailGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new export online setting.
        /// </summary>
        public static string CreateNewExportOnlineSetting {
            get {
                return ResourceManager.GetString("CreateNewExportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new export setting.
        /// </summary>
        public static string CreateNewExportSetting {
            get {
                return ResourceManager.GetString("CreateNewExportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new filter setting.
        /// </summary>
        public static string CreateNewFilterSetting {
            get {
                return ResourceManager.GetString("CreateNewFilterSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new node.
        /// </summary>
        public static string CreateNewNode {
            get {
                return ResourceManager.GetString("CreateNewNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new quantity set.
        /// </summary>
        public static string CreateNewQuantitySet {
            get {
                return ResourceManager.GetString("CreateNewQuantitySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new report setting.
        /// </summary>
        public static string CreateNewReportSetting {
            get {
                return ResourceManager.GetString("CreateNewReportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new report template.
        /// </summary>
        public static string CreateNewReportTemplate {
            get {
                return ResourceManager.GetString("CreateNewReportTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new SMTP setting.
        /// </summary>
        public static string CreateNewSMTPSetting {
            get {
                return ResourceManager.GetString("CreateNewSMTPSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create report.
        /// </summary>
        public static string CreateReport {
            get {
                return ResourceManager.GetString("CreateReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create user failed for user {0}.
        /// </summary>
        public static string CreateUserFailedForUser0 {
            get {
                return ResourceManager.GetString("CreateUserFailedForUser0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create virtual device.
        /// </summary>
        public static string CreateVirtualDevice {
            get {
                return ResourceManager.GetString("CreateVirtualDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating report.
        /// </summary>
        public static string CreatingReport {
            get {
                return ResourceManager.GetString("CreatingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creation time.
        /// </summary>
        public static string CreationTime {
            get {
                return ResourceManager.GetString("CreationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Critical.
        /// </summary>
        public static string Critical {
            get {
                return ResourceManager.GetString("Critical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl.
        /// </summary>
        public static string Ctrl {
            get {
                return ResourceManager.GetString("Ctrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cumulative.
        /// </summary>
        public static string Cumulative {
            get {
                return ResourceManager.GetString("Cumulative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cumulative frequency.
        /// </summary>
        public static string CumulativeFrequency {
            get {
                return ResourceManager.GetString("CumulativeFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cur {0}.
        /// </summary>
        public static string Cur0 {
            get {
                return ResourceManager.GetString("Cur0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency.
        /// </summary>
        public static string Currency {
            get {
                return ResourceManager.GetString("Currency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current month.
        /// </summary>
        public static string CurrentMonth {
            get {
                return ResourceManager.GetString("CurrentMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current quarter.
        /// </summary>
        public static string CurrentQuarter {
            get {
                return ResourceManager.GetString("CurrentQuarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current rec.
        /// </summary>
        public static string CurrentRec {
            get {
                return ResourceManager.GetString("CurrentRec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current run.
        /// </summary>
        public static string CurrentRun {
            get {
                return ResourceManager.GetString("CurrentRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current week.
        /// </summary>
        public static string CurrentWeek {
            get {
                return ResourceManager.GetString("CurrentWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current year.
        /// </summary>
        public static string CurrentYear {
            get {
                return ResourceManager.GetString("CurrentYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current EL.
        /// </summary>
        public static string Current_EL {
            get {
                return ResourceManager.GetString("Current_EL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cursor graphs.
        /// </summary>
        public static string CursorGraphs {
            get {
                return ResourceManager.GetString("CursorGraphs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cursor statistics.
        /// </summary>
        public static string CursorStatistics {
            get {
                return ResourceManager.GetString("CursorStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cursor values.
        /// </summary>
        public static string CursorValues {
            get {
                return ResourceManager.GetString("CursorValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom setting.
        /// </summary>
        public static string CustomSetting {
            get {
                return ResourceManager.GetString("CustomSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer structure.
        /// </summary>
        public static string CustomerStructure {
            get {
                return ResourceManager.GetString("CustomerStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycle recording.
        /// </summary>
        public static string CycleRecording {
            get {
                return ResourceManager.GetString("CycleRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAQ execution failed for {0} please setup correct path in the setup.
        /// </summary>
        public static string DAQExecutionFailedFor0PleaseSetupCorrectPathInTheSetup {
            get {
                return ResourceManager.GetString("DAQExecutionFailedFor0PleaseSetupCorrectPathInTheSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB disk is full.
        /// </summary>
        public static string DBDiskIsFull {
            get {
                return ResourceManager.GetString("DBDiskIsFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB doesnt exist.
        /// </summary>
        public static string DBDoesntExist {
            get {
                return ResourceManager.GetString("DBDoesntExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB is full.
        /// </summary>
        public static string DBIsFull {
            get {
                return ResourceManager.GetString("DBIsFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB is newer than software please update software.
        /// </summary>
        public static string DBIsNewerThanSoftwarePleaseUpdateSoftware {
            get {
                return ResourceManager.GetString("DBIsNewerThanSoftwarePleaseUpdateSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB is older then software please update database.
        /// </summary>
        public static string DBIsOlderThenSoftwarePleaseUpdateDatabase {
            get {
                return ResourceManager.GetString("DBIsOlderThenSoftwarePleaseUpdateDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB login failed.
        /// </summary>
        public static string DBLoginFailed {
            get {
                return ResourceManager.GetString("DBLoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB name.
        /// </summary>
        public static string DBName {
            get {
                return ResourceManager.GetString("DBName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB name is empty.
        /// </summary>
        public static string DBNameIsEmpty {
            get {
                return ResourceManager.GetString("DBNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC activation.
        /// </summary>
        public static string DCActivation {
            get {
                return ResourceManager.GetString("DCActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEA available.
        /// </summary>
        public static string DEAAvailable {
            get {
                return ResourceManager.GetString("DEAAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEFAULT profile can't be changed save to other profile.
        /// </summary>
        public static string DEFAULTProfileCanTBeChangedSaveToOtherProfile {
            get {
                return ResourceManager.GetString("DEFAULTProfileCanTBeChangedSaveToOtherProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEON status DI 1 DI 2.
        /// </summary>
        public static string DEONStatusDI1DI2 {
            get {
                return ResourceManager.GetString("DEONStatusDI1DI2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISDIP table.
        /// </summary>
        public static string DISDIPTable {
            get {
                return ResourceManager.GetString("DISDIPTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMA sync error.
        /// </summary>
        public static string DMASyncError {
            get {
                return ResourceManager.GetString("DMASyncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily.
        /// </summary>
        public static string Daily {
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dashboard.
        /// </summary>
        public static string Dashboard {
            get {
                return ResourceManager.GetString("Dashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dashboard started.
        /// </summary>
        public static string DashboardStarted {
            get {
                return ResourceManager.GetString("DashboardStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dashboard template.
        /// </summary>
        public static string DashboardTemplate {
            get {
                return ResourceManager.GetString("DashboardTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data bits.
        /// </summary>
        public static string DataBits {
            get {
                return ResourceManager.GetString("DataBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data export result.
        /// </summary>
        public static string DataExportResult {
            get {
                return ResourceManager.GetString("DataExportResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data from non standard schemas will not be accessible.
        /// </summary>
        public static string DataFromNonStandardSchemasWillNotBeAccessible {
            get {
                return ResourceManager.GetString("DataFromNonStandardSchemasWillNotBeAccessible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data grid.
        /// </summary>
        public static string DataGrid {
            get {
                return ResourceManager.GetString("DataGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data in the device will be lost.
        /// </summary>
        public static string DataInTheDeviceWillBeLost {
            get {
                return ResourceManager.GetString("DataInTheDeviceWillBeLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data management.
        /// </summary>
        public static string DataManagement {
            get {
                return ResourceManager.GetString("DataManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data navigator.
        /// </summary>
        public static string DataNavigator {
            get {
                return ResourceManager.GetString("DataNavigator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data source.
        /// </summary>
        public static string DataSource {
            get {
                return ResourceManager.GetString("DataSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data to download.
        /// </summary>
        public static string DataToDownload {
            get {
                return ResourceManager.GetString("DataToDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data to export.
        /// </summary>
        public static string DataToExport {
            get {
                return ResourceManager.GetString("DataToExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data type.
        /// </summary>
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} {1} does not contain FILESTREAM do you want to create new FILESTREAM folder for your.
        /// </summary>
        public static string Database01DoesNotContainFILESTREAMDoYouWantToCreateNewFILESTREAMFolderForYour333BA41D {
            get {
                return ResourceManager.GetString("Database01DoesNotContainFILESTREAMDoYouWantToCreateNewFILESTREAMFolderForYour333BA41D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} contains also data which seems not to be related to this software it might contain da.
        /// </summary>
        public static string Database0ContainsAlsoDataWhichSeemsNotToBeRelatedToThisSoftwareItMightContainDa82CD8F91 {
            get {
                return ResourceManager.GetString("Database0ContainsAlsoDataWhichSeemsNotToBeRelatedToThisSoftwareItMightContainDa82CD8F91", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} contains tables in multiple schemas.
        /// </summary>
        public static string Database0ContainsTablesInMultipleSchemas {
            get {
                return ResourceManager.GetString("Database0ContainsTablesInMultipleSchemas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} contains tables in non standard schema.
        /// </summary>
        public static string Database0ContainsTablesInNonStandardSchema {
            get {
                return ResourceManager.GetString("Database0ContainsTablesInNonStandardSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} does not contain any data related to this software and it contains data from other a.
        /// </summary>
        public static string Database0DoesNotContainAnyDataRelatedToThisSoftwareAndItContainsDataFromOtherAA3E47811 {
            get {
                return ResourceManager.GetString("Database0DoesNotContainAnyDataRelatedToThisSoftwareAndItContainsDataFromOtherAA3E47811", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database {0} is using the {1} beta feature.
        /// </summary>
        public static string Database0IsUsingThe1BetaFeature {
            get {
                return ResourceManager.GetString("Database0IsUsingThe1BetaFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database backup result.
        /// </summary>
        public static string DatabaseBackupResult {
            get {
                return ResourceManager.GetString("DatabaseBackupResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database check.
        /// </summary>
        public static string DatabaseCheck {
            get {
                return ResourceManager.GetString("DatabaseCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database content.
        /// </summary>
        public static string DatabaseContent {
            get {
                return ResourceManager.GetString("DatabaseContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database is not fully initialized.
        /// </summary>
        public static string DatabaseIsNotFullyInitialized {
            get {
                return ResourceManager.GetString("DatabaseIsNotFullyInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database is OK.
        /// </summary>
        public static string DatabaseIsOK {
            get {
                return ResourceManager.GetString("DatabaseIsOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database is older than used software but you don't have required permissions to update it.
        /// </summary>
        public static string DatabaseIsOlderThanUsedSoftwareButYouDonTHaveRequiredPermissionsToUpdateIt {
            get {
                return ResourceManager.GetString("DatabaseIsOlderThanUsedSoftwareButYouDonTHaveRequiredPermissionsToUpdateIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database is older then used software.
        /// </summary>
        public static string DatabaseIsOlderThenUsedSoftware {
            get {
                return ResourceManager.GetString("DatabaseIsOlderThenUsedSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database name.
        /// </summary>
        public static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database's password.
        /// </summary>
        public static string DatabaseSPassword {
            get {
                return ResourceManager.GetString("DatabaseSPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database's username.
        /// </summary>
        public static string DatabaseSUsername {
            get {
                return ResourceManager.GetString("DatabaseSUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database wasn't backed up for {0} days backup database.
        /// </summary>
        public static string DatabaseWasnTBackedUpFor0DaysBackupDatabase {
            get {
                return ResourceManager.GetString("DatabaseWasnTBackedUpFor0DaysBackupDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database wasn't backed up yet backup database.
        /// </summary>
        public static string DatabaseWasnTBackedUpYetBackupDatabase {
            get {
                return ResourceManager.GetString("DatabaseWasnTBackedUpYetBackupDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daylight saving.
        /// </summary>
        public static string DaylightSaving {
            get {
                return ResourceManager.GetString("DaylightSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Days.
        /// </summary>
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Debug.
        /// </summary>
        public static string Debug {
            get {
                return ResourceManager.GetString("Debug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decimal separator.
        /// </summary>
        public static string DecimalSeparator {
            get {
                return ResourceManager.GetString("DecimalSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default archive.
        /// </summary>
        public static string DefaultArchive {
            get {
                return ResourceManager.GetString("DefaultArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default gateway.
        /// </summary>
        public static string DefaultGateway {
            get {
                return ResourceManager.GetString("DefaultGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default map.
        /// </summary>
        public static string DefaultMap {
            get {
                return ResourceManager.GetString("DefaultMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default values.
        /// </summary>
        public static string DefaultValues {
            get {
                return ResourceManager.GetString("DefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all.
        /// </summary>
        public static string DeleteAll {
            get {
                return ResourceManager.GetString("DeleteAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all connection.
        /// </summary>
        public static string DeleteAllConnection {
            get {
                return ResourceManager.GetString("DeleteAllConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete by time.
        /// </summary>
        public static string DeleteByTime {
            get {
                return ResourceManager.GetString("DeleteByTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete checked nodes.
        /// </summary>
        public static string DeleteCheckedNodes {
            get {
                return ResourceManager.GetString("DeleteCheckedNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete DB.
        /// </summary>
        public static string DeleteDB {
            get {
                return ResourceManager.GetString("DeleteDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete data.
        /// </summary>
        public static string DeleteData {
            get {
                return ResourceManager.GetString("DeleteData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete node.
        /// </summary>
        public static string DeleteNode {
            get {
                return ResourceManager.GetString("DeleteNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected items.
        /// </summary>
        public static string DeleteSelectedItems {
            get {
                return ResourceManager.GetString("DeleteSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted all from {0}.
        /// </summary>
        public static string DeletedAllFrom0 {
            get {
                return ResourceManager.GetString("DeletedAllFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted by time from {0}.
        /// </summary>
        public static string DeletedByTimeFrom0 {
            get {
                return ResourceManager.GetString("DeletedByTimeFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting all from {0}.
        /// </summary>
        public static string DeletingAllFrom0 {
            get {
                return ResourceManager.GetString("DeletingAllFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting by time from {0}.
        /// </summary>
        public static string DeletingByTimeFrom0 {
            get {
                return ResourceManager.GetString("DeletingByTimeFrom0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demand.
        /// </summary>
        public static string Demand {
            get {
                return ResourceManager.GetString("Demand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo files.
        /// </summary>
        public static string DemoFiles {
            get {
                return ResourceManager.GetString("DemoFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description of used abbreviations.
        /// </summary>
        public static string DescriptionOfUsedAbbreviations {
            get {
                return ResourceManager.GetString("DescriptionOfUsedAbbreviations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description tables.
        /// </summary>
        public static string DescriptionTables {
            get {
                return ResourceManager.GetString("DescriptionTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description values.
        /// </summary>
        public static string DescriptionValues {
            get {
                return ResourceManager.GetString("DescriptionValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination.
        /// </summary>
        public static string Destination {
            get {
                return ResourceManager.GetString("Destination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detailed electricity meter readings.
        /// </summary>
        public static string DetailedElectricityMeterReadings {
            get {
                return ResourceManager.GetString("DetailedElectricityMeterReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detailed summary.
        /// </summary>
        public static string DetailedSummary {
            get {
                return ResourceManager.GetString("DetailedSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dev address.
        /// </summary>
        public static string DevAddress {
            get {
                return ResourceManager.GetString("DevAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dev location.
        /// </summary>
        public static string DevLocation {
            get {
                return ResourceManager.GetString("DevLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dev no.
        /// </summary>
        public static string DevNo {
            get {
                return ResourceManager.GetString("DevNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dev type.
        /// </summary>
        public static string DevType {
            get {
                return ResourceManager.GetString("DevType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deviation.
        /// </summary>
        public static string Deviation {
            get {
                return ResourceManager.GetString("Deviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device address.
        /// </summary>
        public static string DeviceAddress {
            get {
                return ResourceManager.GetString("DeviceAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device backup loaded.
        /// </summary>
        public static string DeviceBackupLoaded {
            get {
                return ResourceManager.GetString("DeviceBackupLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device edit failed.
        /// </summary>
        public static string DeviceEditFailed {
            get {
                return ResourceManager.GetString("DeviceEditFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device edited successfully.
        /// </summary>
        public static string DeviceEditedSuccessfully {
            get {
                return ResourceManager.GetString("DeviceEditedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device FW.
        /// </summary>
        public static string DeviceFW {
            get {
                return ResourceManager.GetString("DeviceFW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device HW version.
        /// </summary>
        public static string DeviceHWVersion {
            get {
                return ResourceManager.GetString("DeviceHWVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device has newer FW upgrade aborted.
        /// </summary>
        public static string DeviceHasNewerFWUpgradeAborted {
            get {
                return ResourceManager.GetString("DeviceHasNewerFWUpgradeAborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device has newer FW upgrade was forced.
        /// </summary>
        public static string DeviceHasNewerFWUpgradeWasForced {
            get {
                return ResourceManager.GetString("DeviceHasNewerFWUpgradeWasForced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device identified.
        /// </summary>
        public static string DeviceIdentified {
            get {
                return ResourceManager.GetString("DeviceIdentified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device information.
        /// </summary>
        public static string DeviceInformation {
            get {
                return ResourceManager.GetString("DeviceInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device installation.
        /// </summary>
        public static string DeviceInstallation {
            get {
                return ResourceManager.GetString("DeviceInstallation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is already in list.
        /// </summary>
        public static string DeviceIsAlreadyInList {
            get {
                return ResourceManager.GetString("DeviceIsAlreadyInList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device location.
        /// </summary>
        public static string DeviceLocation {
            get {
                return ResourceManager.GetString("DeviceLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device log.
        /// </summary>
        public static string DeviceLog {
            get {
                return ResourceManager.GetString("DeviceLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device management.
        /// </summary>
        public static string DeviceManagement {
            get {
                return ResourceManager.GetString("DeviceManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device name type of the instrument.
        /// </summary>
        public static string DeviceNameTypeOfTheInstrument {
            get {
                return ResourceManager.GetString("DeviceNameTypeOfTheInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device not found.
        /// </summary>
        public static string DeviceNotFound {
            get {
                return ResourceManager.GetString("DeviceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device not identified.
        /// </summary>
        public static string DeviceNotIdentified {
            get {
                return ResourceManager.GetString("DeviceNotIdentified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device not selected.
        /// </summary>
        public static string DeviceNotSelected {
            get {
                return ResourceManager.GetString("DeviceNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device number.
        /// </summary>
        public static string DeviceNumber {
            get {
                return ResourceManager.GetString("DeviceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device reset.
        /// </summary>
        public static string DeviceReset {
            get {
                return ResourceManager.GetString("DeviceReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device time.
        /// </summary>
        public static string DeviceTime {
            get {
                return ResourceManager.GetString("DeviceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device type.
        /// </summary>
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device will send test email make sure you have send config to device.
        /// </summary>
        public static string DeviceWillSendTestEmailMakeSureYouHaveSendConfigToDevice {
            get {
                return ResourceManager.GetString("DeviceWillSendTestEmailMakeSureYouHaveSendConfigToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Devices.
        /// </summary>
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnose DB.
        /// </summary>
        public static string DiagnoseDB {
            get {
                return ResourceManager.GetString("DiagnoseDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram.
        /// </summary>
        public static string Diagram {
            get {
                return ResourceManager.GetString("Diagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference.
        /// </summary>
        public static string Difference {
            get {
                return ResourceManager.GetString("Difference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital input.
        /// </summary>
        public static string DigitalInput {
            get {
                return ResourceManager.GetString("DigitalInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital inputs.
        /// </summary>
        public static string DigitalInputs {
            get {
                return ResourceManager.GetString("DigitalInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital outputs.
        /// </summary>
        public static string DigitalOutputs {
            get {
                return ResourceManager.GetString("DigitalOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dip.
        /// </summary>
        public static string Dip {
            get {
                return ResourceManager.GetString("Dip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dip sag threshold.
        /// </summary>
        public static string DipSagThreshold {
            get {
                return ResourceManager.GetString("DipSagThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct.
        /// </summary>
        public static string Direct {
            get {
                return ResourceManager.GetString("Direct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory.
        /// </summary>
        public static string Directory {
            get {
                return ResourceManager.GetString("Directory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory {0} already exists.
        /// </summary>
        public static string Directory0AlreadyExists {
            get {
                return ResourceManager.GetString("Directory0AlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory {0} does not contain any driver files inf.
        /// </summary>
        public static string Directory0DoesNotContainAnyDriverFilesInf {
            get {
                return ResourceManager.GetString("Directory0DoesNotContainAnyDriverFilesInf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable.
        /// </summary>
        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discard.
        /// </summary>
        public static string Discard {
            get {
                return ResourceManager.GetString("Discard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnect.
        /// </summary>
        public static string Disconnect {
            get {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnected.
        /// </summary>
        public static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnecting.
        /// </summary>
        public static string Disconnecting {
            get {
                return ResourceManager.GetString("Disconnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discontinuous archive.
        /// </summary>
        public static string DiscontinuousArchive {
            get {
                return ResourceManager.GetString("DiscontinuousArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display.
        /// </summary>
        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display config changed.
        /// </summary>
        public static string DisplayConfigChanged {
            get {
                return ResourceManager.GetString("DisplayConfigChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display electricity meter values.
        /// </summary>
        public static string DisplayElectricityMeterValues {
            get {
                return ResourceManager.GetString("DisplayElectricityMeterValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display window with the currently measured data.
        /// </summary>
        public static string DisplayWindowWithTheCurrentlyMeasuredData {
            get {
                return ResourceManager.GetString("DisplayWindowWithTheCurrentlyMeasuredData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distortion power.
        /// </summary>
        public static string DistortionPower {
            get {
                return ResourceManager.GetString("DistortionPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do the selected action for all other files.
        /// </summary>
        public static string DoTheSelectedActionForAllOtherFiles {
            get {
                return ResourceManager.GetString("DoTheSelectedActionForAllOtherFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you also want to update it.
        /// </summary>
        public static string DoYouAlsoWantToUpdateIt {
            get {
                return ResourceManager.GetString("DoYouAlsoWantToUpdateIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to clear {0} LOG.
        /// </summary>
        public static string DoYouReallyWantToClear0LOG {
            get {
                return ResourceManager.GetString("DoYouReallyWantToClear0LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to clear LOG file {0}.
        /// </summary>
        public static string DoYouReallyWantToClearLOGFile0 {
            get {
                return ResourceManager.GetString("DoYouReallyWantToClearLOGFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to add them.
        /// </summary>
        public static string DoYouWantToAddThem {
            get {
                return ResourceManager.GetString("DoYouWantToAddThem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documentation.
        /// </summary>
        public static string Documentation {
            get {
                return ResourceManager.GetString("Documentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dont forget to add parity bit to {0} field.
        /// </summary>
        public static string DontForgetToAddParityBitTo0Field {
            get {
                return ResourceManager.GetString("DontForgetToAddParityBitTo0Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double click.
        /// </summary>
        public static string DoubleClick {
            get {
                return ResourceManager.GetString("DoubleClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download.
        /// </summary>
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download actual data.
        /// </summary>
        public static string DownloadActualData {
            get {
                return ResourceManager.GetString("DownloadActualData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download all.
        /// </summary>
        public static string DownloadAll {
            get {
                return ResourceManager.GetString("DownloadAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download archive.
        /// </summary>
        public static string DownloadArchive {
            get {
                return ResourceManager.GetString("DownloadArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download data.
        /// </summary>
        public static string DownloadData {
            get {
                return ResourceManager.GetString("DownloadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download errors.
        /// </summary>
        public static string DownloadErrors {
            get {
                return ResourceManager.GetString("DownloadErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download failed.
        /// </summary>
        public static string DownloadFailed {
            get {
                return ResourceManager.GetString("DownloadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download finished.
        /// </summary>
        public static string DownloadFinished {
            get {
                return ResourceManager.GetString("DownloadFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download method.
        /// </summary>
        public static string DownloadMethod {
            get {
                return ResourceManager.GetString("DownloadMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download properties.
        /// </summary>
        public static string DownloadProperties {
            get {
                return ResourceManager.GetString("DownloadProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download selected.
        /// </summary>
        public static string DownloadSelected {
            get {
                return ResourceManager.GetString("DownloadSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download setting.
        /// </summary>
        public static string DownloadSetting {
            get {
                return ResourceManager.GetString("DownloadSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download size.
        /// </summary>
        public static string DownloadSize {
            get {
                return ResourceManager.GetString("DownloadSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download started.
        /// </summary>
        public static string DownloadStarted {
            get {
                return ResourceManager.GetString("DownloadStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download success rate.
        /// </summary>
        public static string DownloadSuccessRate {
            get {
                return ResourceManager.GetString("DownloadSuccessRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloaded.
        /// </summary>
        public static string Downloaded {
            get {
                return ResourceManager.GetString("Downloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloader is not initialized.
        /// </summary>
        public static string DownloaderIsNotInitialized {
            get {
                return ResourceManager.GetString("DownloaderIsNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading.
        /// </summary>
        public static string Downloading {
            get {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envis license number.
        /// </summary>
        public static string EnvisLicenseNumber {
            get {
                return ResourceManager.GetString("EnvisLicenseNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interruption of supply voltage.
        /// </summary>
        public static string InterruptionOfSupplyVoltage {
            get {
                return ResourceManager.GetString("InterruptionOfSupplyVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language pack.
        /// </summary>
        public static string LanguagePack {
            get {
                return ResourceManager.GetString("LanguagePack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last {0} rows.
        /// </summary>
        public static string Last0Rows {
            get {
                return ResourceManager.GetString("Last0Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last average demand.
        /// </summary>
        public static string LastAverageDemand {
            get {
                return ResourceManager.GetString("LastAverageDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last change.
        /// </summary>
        public static string LastChange {
            get {
                return ResourceManager.GetString("LastChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last events.
        /// </summary>
        public static string LastEvents {
            get {
                return ResourceManager.GetString("LastEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last month.
        /// </summary>
        public static string LastMonth {
            get {
                return ResourceManager.GetString("LastMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last quarter.
        /// </summary>
        public static string LastQuarter {
            get {
                return ResourceManager.GetString("LastQuarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last rec time.
        /// </summary>
        public static string LastRecTime {
            get {
                return ResourceManager.GetString("LastRecTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last report.
        /// </summary>
        public static string LastReport {
            get {
                return ResourceManager.GetString("LastReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last result.
        /// </summary>
        public static string LastResult {
            get {
                return ResourceManager.GetString("LastResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last time.
        /// </summary>
        public static string LastTime {
            get {
                return ResourceManager.GetString("LastTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last week.
        /// </summary>
        public static string LastWeek {
            get {
                return ResourceManager.GetString("LastWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last year.
        /// </summary>
        public static string LastYear {
            get {
                return ResourceManager.GetString("LastYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Latency.
        /// </summary>
        public static string Latency {
            get {
                return ResourceManager.GetString("Latency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legend.
        /// </summary>
        public static string Legend {
            get {
                return ResourceManager.GetString("Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of information object address.
        /// </summary>
        public static string LengthOfInformationObjectAddress {
            get {
                return ResourceManager.GetString("LengthOfInformationObjectAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level.
        /// </summary>
        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License plugin request.
        /// </summary>
        public static string LicensePluginRequest {
            get {
                return ResourceManager.GetString("LicensePluginRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit.
        /// </summary>
        public static string Limit {
            get {
                return ResourceManager.GetString("Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit time.
        /// </summary>
        public static string LimitTime {
            get {
                return ResourceManager.GetString("LimitTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit value.
        /// </summary>
        public static string LimitValue {
            get {
                return ResourceManager.GetString("LimitValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limits.
        /// </summary>
        public static string Limits {
            get {
                return ResourceManager.GetString("Limits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line 1 current.
        /// </summary>
        public static string Line1Current {
            get {
                return ResourceManager.GetString("Line1Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line to line voltage L1 L2.
        /// </summary>
        public static string LineToLineVoltageL1L2 {
            get {
                return ResourceManager.GetString("LineToLineVoltageL1L2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line to neutral voltage L1.
        /// </summary>
        public static string LineToNeutralVoltageL1 {
            get {
                return ResourceManager.GetString("LineToNeutralVoltageL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line utilization.
        /// </summary>
        public static string LineUtilization {
            get {
                return ResourceManager.GetString("LineUtilization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link from.
        /// </summary>
        public static string LinkFrom {
            get {
                return ResourceManager.GetString("LinkFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load from file.
        /// </summary>
        public static string LoadFromFile {
            get {
                return ResourceManager.GetString("LoadFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load map.
        /// </summary>
        public static string LoadMap {
            get {
                return ResourceManager.GetString("LoadMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load map from file.
        /// </summary>
        public static string LoadMapFromFile {
            get {
                return ResourceManager.GetString("LoadMapFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load saved tab position at start.
        /// </summary>
        public static string LoadSavedTabPositionAtStart {
            get {
                return ResourceManager.GetString("LoadSavedTabPositionAtStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load set from file.
        /// </summary>
        public static string LoadSetFromFile {
            get {
                return ResourceManager.GetString("LoadSetFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load unbalance.
        /// </summary>
        public static string LoadUnbalance {
            get {
                return ResourceManager.GetString("LoadUnbalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local bus.
        /// </summary>
        public static string LocalBus {
            get {
                return ResourceManager.GetString("LocalBus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local time.
        /// </summary>
        public static string LocalTime {
            get {
                return ResourceManager.GetString("LocalTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locate database directories.
        /// </summary>
        public static string LocateDatabaseDirectories {
            get {
                return ResourceManager.GetString("LocateDatabaseDirectories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locate database files.
        /// </summary>
        public static string LocateDatabaseFiles {
            get {
                return ResourceManager.GetString("LocateDatabaseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locator.
        /// </summary>
        public static string Locator {
            get {
                return ResourceManager.GetString("Locator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locator completed.
        /// </summary>
        public static string LocatorCompleted {
            get {
                return ResourceManager.GetString("LocatorCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locator error.
        /// </summary>
        public static string LocatorError {
            get {
                return ResourceManager.GetString("LocatorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locator started.
        /// </summary>
        public static string LocatorStarted {
            get {
                return ResourceManager.GetString("LocatorStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock change.
        /// </summary>
        public static string LockChange {
            get {
                return ResourceManager.GetString("LockChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locked.
        /// </summary>
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log.
        /// </summary>
        public static string Log {
            get {
                return ResourceManager.GetString("Log", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log all sent emails.
        /// </summary>
        public static string LogAllSentEmails {
            get {
                return ResourceManager.GetString("LogAllSentEmails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log archive read error.
        /// </summary>
        public static string LogArchiveReadError {
            get {
                return ResourceManager.GetString("LogArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log can't be cleared because some unhandled exception.
        /// </summary>
        public static string LogCanTBeClearedBecauseSomeUnhandledException {
            get {
                return ResourceManager.GetString("LogCanTBeClearedBecauseSomeUnhandledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log console.
        /// </summary>
        public static string LogConsole {
            get {
                return ResourceManager.GetString("LogConsole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log reader.
        /// </summary>
        public static string LogReader {
            get {
                return ResourceManager.GetString("LogReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login failed for user {0}.
        /// </summary>
        public static string LoginFailedForUser0 {
            get {
                return ResourceManager.GetString("LoginFailedForUser0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low disk space application may not run correctly free some disk space.
        /// </summary>
        public static string LowDiskSpaceApplicationMayNotRunCorrectlyFreeSomeDiskSpace {
            get {
                return ResourceManager.GetString("LowDiskSpaceApplicationMayNotRunCorrectlyFreeSomeDiskSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low limit.
        /// </summary>
        public static string LowLimit {
            get {
                return ResourceManager.GetString("LowLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low system voltage.
        /// </summary>
        public static string LowSystemVoltage {
            get {
                return ResourceManager.GetString("LowSystemVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magnitude TRMS of current harmonics.
        /// </summary>
        public static string MagnitudeTRMSOfCurrentHarmonics {
            get {
                return ResourceManager.GetString("MagnitudeTRMSOfCurrentHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magnitude TRMS of the 5th voltage harmonic for U1.
        /// </summary>
        public static string MagnitudeTRMSOfThe5thVoltageHarmonicForU1 {
            get {
                return ResourceManager.GetString("MagnitudeTRMSOfThe5thVoltageHarmonicForU1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magnitude TRMS of the 7th current harmonic for I1.
        /// </summary>
        public static string MagnitudeTRMSOfThe7thCurrentHarmonicForI1 {
            get {
                return ResourceManager.GetString("MagnitudeTRMSOfThe7thCurrentHarmonicForI1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magnitude TRMS of voltage harmonics.
        /// </summary>
        public static string MagnitudeTRMSOfVoltageHarmonics {
            get {
                return ResourceManager.GetString("MagnitudeTRMSOfVoltageHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail report sent.
        /// </summary>
        public static string MailReportSent {
            get {
                return ResourceManager.GetString("MailReportSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail report sent failed.
        /// </summary>
        public static string MailReportSentFailed {
            get {
                return ResourceManager.GetString("MailReportSentFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mailing is not configured properly check your setting.
        /// </summary>
        public static string MailingIsNotConfiguredProperlyCheckYourSetting {
            get {
                return ResourceManager.GetString("MailingIsNotConfiguredProperlyCheckYourSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main.
        /// </summary>
        public static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main archive.
        /// </summary>
        public static string MainArchive {
            get {
                return ResourceManager.GetString("MainArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main archive read error.
        /// </summary>
        public static string MainArchiveReadError {
            get {
                return ResourceManager.GetString("MainArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main data.
        /// </summary>
        public static string MainData {
            get {
                return ResourceManager.GetString("MainData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main menu.
        /// </summary>
        public static string MainMenu {
            get {
                return ResourceManager.GetString("MainMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Management.
        /// </summary>
        public static string Management {
            get {
                return ResourceManager.GetString("Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mask.
        /// </summary>
        public static string Mask {
            get {
                return ResourceManager.GetString("Mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master.
        /// </summary>
        public static string Master {
            get {
                return ResourceManager.GetString("Master", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max active power.
        /// </summary>
        public static string MaxActivePower {
            get {
                return ResourceManager.GetString("MaxActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max after event.
        /// </summary>
        public static string MaxAfterEvent {
            get {
                return ResourceManager.GetString("MaxAfterEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max apparent power.
        /// </summary>
        public static string MaxApparentPower {
            get {
                return ResourceManager.GetString("MaxApparentPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max before event.
        /// </summary>
        public static string MaxBeforeEvent {
            get {
                return ResourceManager.GetString("MaxBeforeEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max current.
        /// </summary>
        public static string MaxCurrent {
            get {
                return ResourceManager.GetString("MaxCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max rec.
        /// </summary>
        public static string MaxRec {
            get {
                return ResourceManager.GetString("MaxRec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max time.
        /// </summary>
        public static string MaxTime {
            get {
                return ResourceManager.GetString("MaxTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max voltage LL.
        /// </summary>
        public static string MaxVoltageLL {
            get {
                return ResourceManager.GetString("MaxVoltageLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum.
        /// </summary>
        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum demand.
        /// </summary>
        public static string MaximumDemand {
            get {
                return ResourceManager.GetString("MaximumDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum interval.
        /// </summary>
        public static string MaximumInterval {
            get {
                return ResourceManager.GetString("MaximumInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of {0} is {1}.
        /// </summary>
        public static string MaximumNumberOf0Is1 {
            get {
                return ResourceManager.GetString("MaximumNumberOf0Is1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of conditions reached.
        /// </summary>
        public static string MaximumNumberOfConditionsReached {
            get {
                return ResourceManager.GetString("MaximumNumberOfConditionsReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of curves reached.
        /// </summary>
        public static string MaximumNumberOfCurvesReached {
            get {
                return ResourceManager.GetString("MaximumNumberOfCurvesReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum XLS rows.
        /// </summary>
        public static string MaximumXLSRows {
            get {
                return ResourceManager.GetString("MaximumXLSRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure duration.
        /// </summary>
        public static string MeasureDuration {
            get {
                return ResourceManager.GetString("MeasureDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure name.
        /// </summary>
        public static string MeasureName {
            get {
                return ResourceManager.GetString("MeasureName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured samples.
        /// </summary>
        public static string MeasuredSamples {
            get {
                return ResourceManager.GetString("MeasuredSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement.
        /// </summary>
        public static string Measurement {
            get {
                return ResourceManager.GetString("Measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement evaluation report.
        /// </summary>
        public static string MeasurementEvaluationReport {
            get {
                return ResourceManager.GetString("MeasurementEvaluationReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement location.
        /// </summary>
        public static string MeasurementLocation {
            get {
                return ResourceManager.GetString("MeasurementLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement region.
        /// </summary>
        public static string MeasurementRegion {
            get {
                return ResourceManager.GetString("MeasurementRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median.
        /// </summary>
        public static string Median {
            get {
                return ResourceManager.GetString("Median", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory.
        /// </summary>
        public static string Memory {
            get {
                return ResourceManager.GetString("Memory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory card status.
        /// </summary>
        public static string MemoryCardStatus {
            get {
                return ResourceManager.GetString("MemoryCardStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter.
        /// </summary>
        public static string Meter {
            get {
                return ResourceManager.GetString("Meter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter reading.
        /// </summary>
        public static string MeterReading {
            get {
                return ResourceManager.GetString("MeterReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Method of maximum demand.
        /// </summary>
        public static string MethodOfMaximumDemand {
            get {
                return ResourceManager.GetString("MethodOfMaximumDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microcontroller start.
        /// </summary>
        public static string MicrocontrollerStart {
            get {
                return ResourceManager.GetString("MicrocontrollerStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft excel file.
        /// </summary>
        public static string MicrosoftExcelFile {
            get {
                return ResourceManager.GetString("MicrosoftExcelFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NTP on ETH.
        /// </summary>
        public static string NTPOnETH {
            get {
                return ResourceManager.GetString("NTPOnETH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No tasks.
        /// </summary>
        public static string NoTasks {
            get {
                return ResourceManager.GetString("NoTasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No time period is set.
        /// </summary>
        public static string NoTimePeriodIsSet {
            get {
                return ResourceManager.GetString("NoTimePeriodIsSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No unassigned record was found.
        /// </summary>
        public static string NoUnassignedRecordWasFound {
            get {
                return ResourceManager.GetString("NoUnassignedRecordWasFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not all data are filled.
        /// </summary>
        public static string NotAllDataAreFilled {
            get {
                return ResourceManager.GetString("NotAllDataAreFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not complies.
        /// </summary>
        public static string NotComplies {
            get {
                return ResourceManager.GetString("NotComplies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not configured.
        /// </summary>
        public static string NotConfigured {
            get {
                return ResourceManager.GetString("NotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not connected.
        /// </summary>
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not connected to device.
        /// </summary>
        public static string NotConnectedToDevice {
            get {
                return ResourceManager.GetString("NotConnectedToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not identified.
        /// </summary>
        public static string NotIdentified {
            get {
                return ResourceManager.GetString("NotIdentified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not multiples of 3.
        /// </summary>
        public static string NotMultiplesOf3 {
            get {
                return ResourceManager.GetString("NotMultiplesOf3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not needed.
        /// </summary>
        public static string NotNeeded {
            get {
                return ResourceManager.GetString("NotNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not set.
        /// </summary>
        public static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported.
        /// </summary>
        public static string NotSupported {
            get {
                return ResourceManager.GetString("NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not used.
        /// </summary>
        public static string NotUsed {
            get {
                return ResourceManager.GetString("NotUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notebook.
        /// </summary>
        public static string Notebook {
            get {
                return ResourceManager.GetString("Notebook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notebook changed.
        /// </summary>
        public static string NotebookChanged {
            get {
                return ResourceManager.GetString("NotebookChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Now.
        /// </summary>
        public static string Now {
            get {
                return ResourceManager.GetString("Now", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nr.
        /// </summary>
        public static string Nr {
            get {
                return ResourceManager.GetString("Nr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 001 of data will be moved to a filestream that may take a while.
        /// </summary>
        public static string Num001OfDataWillBeMovedToAFilestreamThatMayTakeAWhile {
            get {
                return ResourceManager.GetString("Num001OfDataWillBeMovedToAFilestreamThatMayTakeAWhile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} axis.
        /// </summary>
        public static string Num0Axis {
            get {
                return ResourceManager.GetString("Num0Axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} chart per page.
        /// </summary>
        public static string Num0ChartPerPage_1 {
            get {
                return ResourceManager.GetString("Num0ChartPerPage_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} chart per page.
        /// </summary>
        public static string Num0ChartPerPage_2 {
            get {
                return ResourceManager.GetString("Num0ChartPerPage_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} compliance condition.
        /// </summary>
        public static string Num0ComplianceCondition {
            get {
                return ResourceManager.GetString("Num0ComplianceCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} day.
        /// </summary>
        public static string Num0Day_1 {
            get {
                return ResourceManager.GetString("Num0Day_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} execution failed for {1}.
        /// </summary>
        public static string Num0ExecutionFailedFor1 {
            get {
                return ResourceManager.GetString("Num0ExecutionFailedFor1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} harm.
        /// </summary>
        public static string Num0Harm {
            get {
                return ResourceManager.GetString("Num0Harm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} highlighted records.
        /// </summary>
        public static string Num0HighlightedRecords_2 {
            get {
                return ResourceManager.GetString("Num0HighlightedRecords_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} highlighted records.
        /// </summary>
        public static string Num0HighlightedRecords_5 {
            get {
                return ResourceManager.GetString("Num0HighlightedRecords_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} hour.
        /// </summary>
        public static string Num0Hour_1 {
            get {
                return ResourceManager.GetString("Num0Hour_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} hours.
        /// </summary>
        public static string Num0Hour_2 {
            get {
                return ResourceManager.GetString("Num0Hour_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} hours.
        /// </summary>
        public static string Num0Hour_5 {
            get {
                return ResourceManager.GetString("Num0Hour_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} intervals comply to the requirements and were hiden.
        /// </summary>
        public static string Num0IntervalsComplyToTheRequirementsAndWereHiden {
            get {
                return ResourceManager.GetString("Num0IntervalsComplyToTheRequirementsAndWereHiden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} largests.
        /// </summary>
        public static string Num0Largest_5 {
            get {
                return ResourceManager.GetString("Num0Largest_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} minutes.
        /// </summary>
        public static string Num0Minute_5 {
            get {
                return ResourceManager.GetString("Num0Minute_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} months.
        /// </summary>
        public static string Num0Month_2 {
            get {
                return ResourceManager.GetString("Num0Month_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} months.
        /// </summary>
        public static string Num0Month_5 {
            get {
                return ResourceManager.GetString("Num0Month_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0 most severe out of 1.
        /// </summary>
        public static string Num0MostSevereOutOf1 {
            get {
                return ResourceManager.GetString("Num0MostSevereOutOf1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0 newest out of 1.
        /// </summary>
        public static string Num0NewestOutOf1 {
            get {
                return ResourceManager.GetString("Num0NewestOutOf1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of samples in one {1}.
        /// </summary>
        public static string Num0OfSamplesInOne1 {
            get {
                return ResourceManager.GetString("Num0OfSamplesInOne1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} operation {1} {2} transfer {3} kb's.
        /// </summary>
        public static string Num0Operation12Transfer3KbS {
            get {
                return ResourceManager.GetString("Num0Operation12Transfer3KbS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} or compatible.
        /// </summary>
        public static string Num0OrCompatible {
            get {
                return ResourceManager.GetString("Num0OrCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} quantites are not available in the selected records.
        /// </summary>
        public static string Num0QuantitesAreNotAvailableInTheSelectedRecords {
            get {
                return ResourceManager.GetString("Num0QuantitesAreNotAvailableInTheSelectedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} quantites aren't available in the selected records.
        /// </summary>
        public static string Num0QuantitesArenTAvailableInTheSelectedRecords {
            get {
                return ResourceManager.GetString("Num0QuantitesArenTAvailableInTheSelectedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} quantity is not available in the selected records.
        /// </summary>
        public static string Num0QuantityIsNotAvailableInTheSelectedRecords {
            get {
                return ResourceManager.GetString("Num0QuantityIsNotAvailableInTheSelectedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} record {1} {2} bad records {3} {4} transfer {5} KBS.
        /// </summary>
        public static string Num0Record12BadRecords34Transfer5KBS {
            get {
                return ResourceManager.GetString("Num0Record12BadRecords34Transfer5KBS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} records.
        /// </summary>
        public static string Num0Record_5 {
            get {
                return ResourceManager.GetString("Num0Record_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} seconds.
        /// </summary>
        public static string Num0Second_5 {
            get {
                return ResourceManager.GetString("Num0Second_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} th percentile.
        /// </summary>
        public static string Num0ThPercentile {
            get {
                return ResourceManager.GetString("Num0ThPercentile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} to {1} {2} {3}.
        /// </summary>
        public static string Num0To123 {
            get {
                return ResourceManager.GetString("Num0To123", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} unassigned records were found and added.
        /// </summary>
        public static string Num0UnassignedRecordsWereFoundAndAdded {
            get {
                return ResourceManager.GetString("Num0UnassignedRecordsWereFoundAndAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} years.
        /// </summary>
        public static string Num0Year_2 {
            get {
                return ResourceManager.GetString("Num0Year_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} years.
        /// </summary>
        public static string Num0Year_5 {
            get {
                return ResourceManager.GetString("Num0Year_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 100 values.
        /// </summary>
        public static string Num100Values {
            get {
                return ResourceManager.GetString("Num100Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2 column layout.
        /// </summary>
        public static string Num2ColumnLayout {
            get {
                return ResourceManager.GetString("Num2ColumnLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3 column layout.
        /// </summary>
        public static string Num3ColumnLayout {
            get {
                return ResourceManager.GetString("Num3ColumnLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3 phase.
        /// </summary>
        public static string Num3Phase {
            get {
                return ResourceManager.GetString("Num3Phase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {5} unassigned records were found and added.
        /// </summary>
        public static string Num5UnassignedRecordsWereFoundAndAdded {
            get {
                return ResourceManager.GetString("Num5UnassignedRecordsWereFoundAndAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 95 values.
        /// </summary>
        public static string Num95Values {
            get {
                return ResourceManager.GetString("Num95Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 995 values.
        /// </summary>
        public static string Num995Values {
            get {
                return ResourceManager.GetString("Num995Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number format.
        /// </summary>
        public static string NumberFormat {
            get {
                return ResourceManager.GetString("NumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of attempts.
        /// </summary>
        public static string NumberOfAttempts {
            get {
                return ResourceManager.GetString("NumberOfAttempts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of points.
        /// </summary>
        public static string NumberOfPoints {
            get {
                return ResourceManager.GetString("NumberOfPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of tasks.
        /// </summary>
        public static string NumberOfTasks {
            get {
                return ResourceManager.GetString("NumberOfTasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object.
        /// </summary>
        public static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object {0} already exists.
        /// </summary>
        public static string Object0AlreadyExists {
            get {
                return ResourceManager.GetString("Object0AlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object list.
        /// </summary>
        public static string ObjectList {
            get {
                return ResourceManager.GetString("ObjectList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object name.
        /// </summary>
        public static string ObjectName {
            get {
                return ResourceManager.GetString("ObjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects.
        /// </summary>
        public static string Objects {
            get {
                return ResourceManager.GetString("Objects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Octet.
        /// </summary>
        public static string Octet {
            get {
                return ResourceManager.GetString("Octet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odd.
        /// </summary>
        public static string Odd {
            get {
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odd harmonics.
        /// </summary>
        public static string OddHarmonics {
            get {
                return ResourceManager.GetString("OddHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Of time for compliance for single parameters.
        /// </summary>
        public static string OfTimeForComplianceForSingleParameters {
            get {
                return ResourceManager.GetString("OfTimeForComplianceForSingleParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off low mikrocontroler supply voltage.
        /// </summary>
        public static string OffLowMikrocontrolerSupplyVoltage {
            get {
                return ResourceManager.GetString("OffLowMikrocontrolerSupplyVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline.
        /// </summary>
        public static string Offline {
            get {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok i understand.
        /// </summary>
        public static string OkIUnderstand {
            get {
                return ResourceManager.GetString("OkIUnderstand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old version reinstall the plugin with new supported revision.
        /// </summary>
        public static string OldVersionReinstallThePluginWithNewSupportedRevision {
            get {
                return ResourceManager.GetString("OldVersionReinstallThePluginWithNewSupportedRevision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once.
        /// </summary>
        public static string Once {
            get {
                return ResourceManager.GetString("Once", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One.
        /// </summary>
        public static string One {
            get {
                return ResourceManager.GetString("One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One record.
        /// </summary>
        public static string OneRecord {
            get {
                return ResourceManager.GetString("OneRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One unassigned record was found and added.
        /// </summary>
        public static string OneUnassignedRecordWasFoundAndAdded {
            get {
                return ResourceManager.GetString("OneUnassignedRecordWasFoundAndAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        public static string Online {
            get {
                return ResourceManager.GetString("Online", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online documents.
        /// </summary>
        public static string OnlineDocuments {
            get {
                return ResourceManager.GetString("OnlineDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0} of {1}.
        /// </summary>
        public static string Only0Of1 {
            get {
                return ResourceManager.GetString("Only0Of1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open {0} in actual window.
        /// </summary>
        public static string Open0InActualWindow {
            get {
                return ResourceManager.GetString("Open0InActualWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open {0} in new window.
        /// </summary>
        public static string Open0InNewWindow {
            get {
                return ResourceManager.GetString("Open0InNewWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open {0} in new windows.
        /// </summary>
        public static string Open0InNewWindows {
            get {
                return ResourceManager.GetString("Open0InNewWindows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open application setting.
        /// </summary>
        public static string OpenApplicationSetting {
            get {
                return ResourceManager.GetString("OpenApplicationSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open connection setting.
        /// </summary>
        public static string OpenConnectionSetting {
            get {
                return ResourceManager.GetString("OpenConnectionSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open conversation.
        /// </summary>
        public static string OpenConversation {
            get {
                return ResourceManager.GetString("OpenConversation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open device.
        /// </summary>
        public static string OpenDevice {
            get {
                return ResourceManager.GetString("OpenDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open download setting.
        /// </summary>
        public static string OpenDownloadSetting {
            get {
                return ResourceManager.GetString("OpenDownloadSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open email group.
        /// </summary>
        public static string OpenEmailGroup {
            get {
                return ResourceManager.GetString("OpenEmailGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open export online setting.
        /// </summary>
        public static string OpenExportOnlineSetting {
            get {
                return ResourceManager.GetString("OpenExportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open export setting.
        /// </summary>
        public static string OpenExportSetting {
            get {
                return ResourceManager.GetString("OpenExportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open file.
        /// </summary>
        public static string OpenFile {
            get {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open filter setting.
        /// </summary>
        public static string OpenFilterSetting {
            get {
                return ResourceManager.GetString("OpenFilterSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open folder.
        /// </summary>
        public static string OpenFolder {
            get {
                return ResourceManager.GetString("OpenFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open in editor.
        /// </summary>
        public static string OpenInEditor {
            get {
                return ResourceManager.GetString("OpenInEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open in new window.
        /// </summary>
        public static string OpenInNewWindow {
            get {
                return ResourceManager.GetString("OpenInNewWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open latest log.
        /// </summary>
        public static string OpenLatestLog {
            get {
                return ResourceManager.GetString("OpenLatestLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open new connection.
        /// </summary>
        public static string OpenNewConnection {
            get {
                return ResourceManager.GetString("OpenNewConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open quantity set.
        /// </summary>
        public static string OpenQuantitySet {
            get {
                return ResourceManager.GetString("OpenQuantitySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open record.
        /// </summary>
        public static string OpenRecord {
            get {
                return ResourceManager.GetString("OpenRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open report setting.
        /// </summary>
        public static string OpenReportSetting {
            get {
                return ResourceManager.GetString("OpenReportSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open report template.
        /// </summary>
        public static string OpenReportTemplate {
            get {
                return ResourceManager.GetString("OpenReportTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open report wizard.
        /// </summary>
        public static string OpenReportWizard {
            get {
                return ResourceManager.GetString("OpenReportWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open SMTP setting.
        /// </summary>
        public static string OpenSMTPSetting {
            get {
                return ResourceManager.GetString("OpenSMTPSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open soft link.
        /// </summary>
        public static string OpenSoftLink {
            get {
                return ResourceManager.GetString("OpenSoftLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oper status.
        /// </summary>
        public static string OperStatus {
            get {
                return ResourceManager.GetString("OperStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation already exists.
        /// </summary>
        public static string OperationAlreadyExists {
            get {
                return ResourceManager.GetString("OperationAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation cancelled by user.
        /// </summary>
        public static string OperationCancelledByUser {
            get {
                return ResourceManager.GetString("OperationCancelledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation editing failed.
        /// </summary>
        public static string OperationEditingFailed {
            get {
                return ResourceManager.GetString("OperationEditingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation ended suddenly.
        /// </summary>
        public static string OperationEndedSuddenly {
            get {
                return ResourceManager.GetString("OperationEndedSuddenly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation fail.
        /// </summary>
        public static string OperationFail {
            get {
                return ResourceManager.GetString("OperationFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation none.
        /// </summary>
        public static string OperationNone {
            get {
                return ResourceManager.GetString("OperationNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation not found.
        /// </summary>
        public static string OperationNotFound {
            get {
                return ResourceManager.GetString("OperationNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation setting is wrong.
        /// </summary>
        public static string OperationSettingIsWrong {
            get {
                return ResourceManager.GetString("OperationSettingIsWrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation stopped by user.
        /// </summary>
        public static string OperationStoppedByUser {
            get {
                return ResourceManager.GetString("OperationStoppedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation successful.
        /// </summary>
        public static string OperationSuccessful {
            get {
                return ResourceManager.GetString("OperationSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation successfully added to list.
        /// </summary>
        public static string OperationSuccessfullyAddedToList {
            get {
                return ResourceManager.GetString("OperationSuccessfullyAddedToList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation successfully edited.
        /// </summary>
        public static string OperationSuccessfullyEdited {
            get {
                return ResourceManager.GetString("OperationSuccessfullyEdited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation type.
        /// </summary>
        public static string OperationType {
            get {
                return ResourceManager.GetString("OperationType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator.
        /// </summary>
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional userdefined identification 04294967295.
        /// </summary>
        public static string OptionalUserdefinedIdentification04294967295 {
            get {
                return ResourceManager.GetString("OptionalUserdefinedIdentification04294967295", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oscillogram.
        /// </summary>
        public static string Oscillogram {
            get {
                return ResourceManager.GetString("Oscillogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oscillogram if no trend.
        /// </summary>
        public static string OscillogramIfNoTrend {
            get {
                return ResourceManager.GetString("OscillogramIfNoTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oscillograms.
        /// </summary>
        public static string Oscillograms {
            get {
                return ResourceManager.GetString("Oscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other operations.
        /// </summary>
        public static string OtherOperations {
            get {
                return ResourceManager.GetString("OtherOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of limits.
        /// </summary>
        public static string OutOfLimits {
            get {
                return ResourceManager.GetString("OutOfLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of memory.
        /// </summary>
        public static string OutOfMemory {
            get {
                return ResourceManager.GetString("OutOfMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output state.
        /// </summary>
        public static string OutputState {
            get {
                return ResourceManager.GetString("OutputState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outputs.
        /// </summary>
        public static string Outputs {
            get {
                return ResourceManager.GetString("Outputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Over.
        /// </summary>
        public static string Over {
            get {
                return ResourceManager.GetString("Over", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overcurrent.
        /// </summary>
        public static string Overcurrent {
            get {
                return ResourceManager.GetString("Overcurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overflow.
        /// </summary>
        public static string Overflow {
            get {
                return ResourceManager.GetString("Overflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overheated.
        /// </summary>
        public static string Overheated {
            get {
                return ResourceManager.GetString("Overheated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overlap.
        /// </summary>
        public static string Overlap {
            get {
                return ResourceManager.GetString("Overlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overtemperature.
        /// </summary>
        public static string Overtemperature {
            get {
                return ResourceManager.GetString("Overtemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overvoltage.
        /// </summary>
        public static string Overvoltage {
            get {
                return ResourceManager.GetString("Overvoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overvoltage count.
        /// </summary>
        public static string OvervoltageCount {
            get {
                return ResourceManager.GetString("OvervoltageCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overvoltage SHORT.
        /// </summary>
        public static string Overvoltage_SHORT {
            get {
                return ResourceManager.GetString("Overvoltage_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string Overwrite {
            get {
                return ResourceManager.GetString("Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite all.
        /// </summary>
        public static string OverwriteAll {
            get {
                return ResourceManager.GetString("OverwriteAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PFC.
        /// </summary>
        public static string PFC {
            get {
                return ResourceManager.GetString("PFC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P max archive read error.
        /// </summary>
        public static string PMaxArchiveReadError {
            get {
                return ResourceManager.GetString("PMaxArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PPM on DI.
        /// </summary>
        public static string PPMOnDI {
            get {
                return ResourceManager.GetString("PPMOnDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PPS on DI.
        /// </summary>
        public static string PPSOnDI {
            get {
                return ResourceManager.GetString("PPSOnDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ archive.
        /// </summary>
        public static string PQArchive {
            get {
                return ResourceManager.GetString("PQArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ event trend.
        /// </summary>
        public static string PQEventTrend {
            get {
                return ResourceManager.GetString("PQEventTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ event trend archive read error.
        /// </summary>
        public static string PQEventTrendArchiveReadError {
            get {
                return ResourceManager.GetString("PQEventTrendArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ event trends oscillograms.
        /// </summary>
        public static string PQEventTrendsOscillograms {
            get {
                return ResourceManager.GetString("PQEventTrendsOscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ events.
        /// </summary>
        public static string PQEvents {
            get {
                return ResourceManager.GetString("PQEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ main.
        /// </summary>
        public static string PQMain {
            get {
                return ResourceManager.GetString("PQMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ main archive read error.
        /// </summary>
        public static string PQMainArchiveReadError {
            get {
                return ResourceManager.GetString("PQMainArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ measurement.
        /// </summary>
        public static string PQMeasurement {
            get {
                return ResourceManager.GetString("PQMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ oscillogram.
        /// </summary>
        public static string PQOscillogram {
            get {
                return ResourceManager.GetString("PQOscillogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ oscillogram archive read error.
        /// </summary>
        public static string PQOscillogramArchiveReadError {
            get {
                return ResourceManager.GetString("PQOscillogramArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ settings.
        /// </summary>
        public static string PQSettings {
            get {
                return ResourceManager.GetString("PQSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ statistics.
        /// </summary>
        public static string PQStatistics {
            get {
                return ResourceManager.GetString("PQStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ trend.
        /// </summary>
        public static string PQTrend {
            get {
                return ResourceManager.GetString("PQTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ trends oscillograms.
        /// </summary>
        public static string PQTrendsOscillograms {
            get {
                return ResourceManager.GetString("PQTrendsOscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ voltage events.
        /// </summary>
        public static string PQVoltageEvents {
            get {
                return ResourceManager.GetString("PQVoltageEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ voltage events archive read error.
        /// </summary>
        public static string PQVoltageEventsArchiveReadError {
            get {
                return ResourceManager.GetString("PQVoltageEventsArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQ week.
        /// </summary>
        public static string PQWeek {
            get {
                return ResourceManager.GetString("PQWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PSK for UID {0} was not found in selected file.
        /// </summary>
        public static string PSKForUID0WasNotFoundInSelectedFile {
            get {
                return ResourceManager.GetString("PSKForUID0WasNotFoundInSelectedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PSK was not found or is invalid enter the password select the file with valid key or enter the PSK.
        /// </summary>
        public static string PSKWasNotFoundOrIsInvalidEnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKF85F4F0 {
            get {
                return ResourceManager.GetString("PSKWasNotFoundOrIsInvalidEnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKF85F4F0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Packet size.
        /// </summary>
        public static string PacketSize {
            get {
                return ResourceManager.GetString("PacketSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page setup.
        /// </summary>
        public static string PageSetup {
            get {
                return ResourceManager.GetString("PageSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel layout.
        /// </summary>
        public static string PanelLayout {
            get {
                return ResourceManager.GetString("PanelLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter missing.
        /// </summary>
        public static string ParameterMissing {
            get {
                return ResourceManager.GetString("ParameterMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter names separated by commas.
        /// </summary>
        public static string ParameterNamesSeparatedByCommas {
            get {
                return ResourceManager.GetString("ParameterNamesSeparatedByCommas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parity.
        /// </summary>
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Part of the data does not contain RVC records.
        /// </summary>
        public static string PartOfTheDataDoesNotContainRVCRecords {
            get {
                return ResourceManager.GetString("PartOfTheDataDoesNotContainRVCRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partial.
        /// </summary>
        public static string Partial {
            get {
                return ResourceManager.GetString("Partial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pass.
        /// </summary>
        public static string Pass {
            get {
                return ResourceManager.GetString("Pass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password again.
        /// </summary>
        public static string PasswordAgain {
            get {
                return ResourceManager.GetString("PasswordAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste image or text from clipboard.
        /// </summary>
        public static string PasteImageOrTextFromClipboard {
            get {
                return ResourceManager.GetString("PasteImageOrTextFromClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patches missing parts of selected archives in selected database in one task.
        /// </summary>
        public static string PatchesMissingPartsOfSelectedArchivesInSelectedDatabaseInOneTask {
            get {
                return ResourceManager.GetString("PatchesMissingPartsOfSelectedArchivesInSelectedDatabaseInOneTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path {0} doesn't exist.
        /// </summary>
        public static string Path0DoesnTExist {
            get {
                return ResourceManager.GetString("Path0DoesnTExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path {0} not exists or is not accessible.
        /// </summary>
        public static string Path0NotExistsOrIsNotAccessible {
            get {
                return ResourceManager.GetString("Path0NotExistsOrIsNotAccessible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        public static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pausing.
        /// </summary>
        public static string Pausing {
            get {
                return ResourceManager.GetString("Pausing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Per phase.
        /// </summary>
        public static string PerPhase {
            get {
                return ResourceManager.GetString("PerPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Per tariff 3 phase.
        /// </summary>
        public static string PerTariff3Phase {
            get {
                return ResourceManager.GetString("PerTariff3Phase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percent.
        /// </summary>
        public static string Percent {
            get {
                return ResourceManager.GetString("Percent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percent of nominal voltage.
        /// </summary>
        public static string PercentOfNominalVoltage {
            get {
                return ResourceManager.GetString("PercentOfNominalVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform at.
        /// </summary>
        public static string PerformAt {
            get {
                return ResourceManager.GetString("PerformAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period.
        /// </summary>
        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Periodic transmission of data.
        /// </summary>
        public static string PeriodicTransmissionOfData {
            get {
                return ResourceManager.GetString("PeriodicTransmissionOfData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Periods.
        /// </summary>
        public static string Periods {
            get {
                return ResourceManager.GetString("Periods", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pg.
        /// </summary>
        public static string Pg {
            get {
                return ResourceManager.GetString("Pg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase.
        /// </summary>
        public static string Phase {
            get {
                return ResourceManager.GetString("Phase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase {0}.
        /// </summary>
        public static string Phase0 {
            get {
                return ResourceManager.GetString("Phase0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase order.
        /// </summary>
        public static string PhaseOrder {
            get {
                return ResourceManager.GetString("PhaseOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase shift between each current and voltage component.
        /// </summary>
        public static string PhaseShiftBetweenEachCurrentAndVoltageComponent {
            get {
                return ResourceManager.GetString("PhaseShiftBetweenEachCurrentAndVoltageComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase shift between the corresponding voltage and current harmonic phasors.
        /// </summary>
        public static string PhaseShiftBetweenTheCorrespondingVoltageAndCurrentHarmonicPhasors {
            get {
                return ResourceManager.GetString("PhaseShiftBetweenTheCorrespondingVoltageAndCurrentHarmonicPhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phases.
        /// </summary>
        public static string Phases {
            get {
                return ResourceManager.GetString("Phases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phases records.
        /// </summary>
        public static string PhasesRecords {
            get {
                return ResourceManager.GetString("PhasesRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phases SUM.
        /// </summary>
        public static string Phases_SUM {
            get {
                return ResourceManager.GetString("Phases_SUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phasor diagram.
        /// </summary>
        public static string PhasorDiagram {
            get {
                return ResourceManager.GetString("PhasorDiagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pin.
        /// </summary>
        public static string Pin {
            get {
                return ResourceManager.GetString("Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pin protected.
        /// </summary>
        public static string PinProtected {
            get {
                return ResourceManager.GetString("PinProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place.
        /// </summary>
        public static string Place {
            get {
                return ResourceManager.GetString("Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plain password.
        /// </summary>
        public static string PlainPassword {
            get {
                return ResourceManager.GetString("PlainPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant approval.
        /// </summary>
        public static string PlantApproval {
            get {
                return ResourceManager.GetString("PlantApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant identifier.
        /// </summary>
        public static string PlantIdentifier {
            get {
                return ResourceManager.GetString("PlantIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant measurement.
        /// </summary>
        public static string PlantMeasurement {
            get {
                return ResourceManager.GetString("PlantMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant name.
        /// </summary>
        public static string PlantName {
            get {
                return ResourceManager.GetString("PlantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please create a backup before continuing.
        /// </summary>
        public static string PleaseCreateABackupBeforeContinuing {
            get {
                return ResourceManager.GetString("PleaseCreateABackupBeforeContinuing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please login as a user or click cancel or press escape to continue as a current user.
        /// </summary>
        public static string PleaseLoginAsAUserOrClickCancelOrPressEscapeToContinueAsACurrentUser {
            get {
                return ResourceManager.GetString("PleaseLoginAsAUserOrClickCancelOrPressEscapeToContinueAsACurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait.
        /// </summary>
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin.
        /// </summary>
        public static string Plugin {
            get {
                return ResourceManager.GetString("Plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin {0} does not support selected archives.
        /// </summary>
        public static string Plugin0DoesNotSupportSelectedArchives {
            get {
                return ResourceManager.GetString("Plugin0DoesNotSupportSelectedArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin {0} failed.
        /// </summary>
        public static string Plugin0Failed {
            get {
                return ResourceManager.GetString("Plugin0Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin {0} was not found.
        /// </summary>
        public static string Plugin0WasNotFound {
            get {
                return ResourceManager.GetString("Plugin0WasNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin installer.
        /// </summary>
        public static string PluginInstaller {
            get {
                return ResourceManager.GetString("PluginInstaller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugins.
        /// </summary>
        public static string Plugins {
            get {
                return ResourceManager.GetString("Plugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugins in this archive are already installed.
        /// </summary>
        public static string PluginsInThisArchiveAreAlreadyInstalled {
            get {
                return ResourceManager.GetString("PluginsInThisArchiveAreAlreadyInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pmax.
        /// </summary>
        public static string Pmax {
            get {
                return ResourceManager.GetString("Pmax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pmax month.
        /// </summary>
        public static string PmaxMonth {
            get {
                return ResourceManager.GetString("PmaxMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pointer.
        /// </summary>
        public static string Pointer {
            get {
                return ResourceManager.GetString("Pointer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port modbus.
        /// </summary>
        public static string PortModbus {
            get {
                return ResourceManager.GetString("PortModbus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port QUADETOR.
        /// </summary>
        public static string PortQUADETOR {
            get {
                return ResourceManager.GetString("PortQUADETOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port speed.
        /// </summary>
        public static string PortSpeed {
            get {
                return ResourceManager.GetString("PortSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port web.
        /// </summary>
        public static string PortWeb {
            get {
                return ResourceManager.GetString("PortWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portable document format.
        /// </summary>
        public static string PortableDocumentFormat {
            get {
                return ResourceManager.GetString("PortableDocumentFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positive.
        /// </summary>
        public static string Positive {
            get {
                return ResourceManager.GetString("Positive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post trigger.
        /// </summary>
        public static string PostTrigger {
            get {
                return ResourceManager.GetString("PostTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post upgrade check failed.
        /// </summary>
        public static string PostUpgradeCheckFailed {
            get {
                return ResourceManager.GetString("PostUpgradeCheckFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Postal code.
        /// </summary>
        public static string PostalCode {
            get {
                return ResourceManager.GetString("PostalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power.
        /// </summary>
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power analysis.
        /// </summary>
        public static string PowerAnalysis {
            get {
                return ResourceManager.GetString("PowerAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power factor.
        /// </summary>
        public static string PowerFactor {
            get {
                return ResourceManager.GetString("PowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power factor the ratio of the real power flowing to the load apparent power in the circuit.
        /// </summary>
        public static string PowerFactorTheRatioOfTheRealPowerFlowingToTheLoadApparentPowerInTheCircuit {
            get {
                return ResourceManager.GetString("PowerFactorTheRatioOfTheRealPowerFlowingToTheLoadApparentPowerInTheCircuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power failure.
        /// </summary>
        public static string PowerFailure {
            get {
                return ResourceManager.GetString("PowerFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power failure information lost.
        /// </summary>
        public static string PowerFailureInformationLost {
            get {
                return ResourceManager.GetString("PowerFailureInformationLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power offset setup.
        /// </summary>
        public static string PowerOffsetSetup {
            get {
                return ResourceManager.GetString("PowerOffsetSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power quality.
        /// </summary>
        public static string PowerQuality {
            get {
                return ResourceManager.GetString("PowerQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power quality evaluation according to {0}.
        /// </summary>
        public static string PowerQualityEvaluationAccordingTo0 {
            get {
                return ResourceManager.GetString("PowerQualityEvaluationAccordingTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre trigger.
        /// </summary>
        public static string PreTrigger {
            get {
                return ResourceManager.GetString("PreTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precipitation.
        /// </summary>
        public static string Precipitation {
            get {
                return ResourceManager.GetString("Precipitation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix.
        /// </summary>
        public static string Prefix {
            get {
                return ResourceManager.GetString("Prefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prepare.
        /// </summary>
        public static string Prepare {
            get {
                return ResourceManager.GetString("Prepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press {0} to temporarily enable it for the current connection in the {1} application.
        /// </summary>
        public static string Press0ToTemporarilyEnableItForTheCurrentConnectionInThe1Application {
            get {
                return ResourceManager.GetString("Press0ToTemporarilyEnableItForTheCurrentConnectionInThe1Application", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure.
        /// </summary>
        public static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous curve.
        /// </summary>
        public static string PreviousCurve {
            get {
                return ResourceManager.GetString("PreviousCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous higher.
        /// </summary>
        public static string PreviousHigher {
            get {
                return ResourceManager.GetString("PreviousHigher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous lower.
        /// </summary>
        public static string PreviousLower {
            get {
                return ResourceManager.GetString("PreviousLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary CT.
        /// </summary>
        public static string PrimaryCT {
            get {
                return ResourceManager.GetString("PrimaryCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary CTN.
        /// </summary>
        public static string PrimaryCTN {
            get {
                return ResourceManager.GetString("PrimaryCTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary RCT.
        /// </summary>
        public static string PrimaryRCT {
            get {
                return ResourceManager.GetString("PrimaryRCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary VT.
        /// </summary>
        public static string PrimaryVT {
            get {
                return ResourceManager.GetString("PrimaryVT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary VTN.
        /// </summary>
        public static string PrimaryVTN {
            get {
                return ResourceManager.GetString("PrimaryVTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problem with file occurred.
        /// </summary>
        public static string ProblemWithFileOccurred {
            get {
                return ResourceManager.GetString("ProblemWithFileOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problematic file.
        /// </summary>
        public static string ProblematicFile {
            get {
                return ResourceManager.GetString("ProblematicFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure.
        /// </summary>
        public static string Procedure {
            get {
                return ResourceManager.GetString("Procedure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process.
        /// </summary>
        public static string Process {
            get {
                return ResourceManager.GetString("Process", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process selected files.
        /// </summary>
        public static string ProcessSelectedFiles {
            get {
                return ResourceManager.GetString("ProcessSelectedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile {0} already exists are you sure you want to change it.
        /// </summary>
        public static string Profile0AlreadyExistsAreYouSureYouWantToChangeIt {
            get {
                return ResourceManager.GetString("Profile0AlreadyExistsAreYouSureYouWantToChangeIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prohibited region.
        /// </summary>
        public static string ProhibitedRegion {
            get {
                return ResourceManager.GetString("ProhibitedRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property.
        /// </summary>
        public static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse code.
        /// </summary>
        public static string PulseCode {
            get {
                return ResourceManager.GetString("PulseCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse counters.
        /// </summary>
        public static string PulseCounters {
            get {
                return ResourceManager.GetString("PulseCounters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse outputs.
        /// </summary>
        public static string PulseOutputs {
            get {
                return ResourceManager.GetString("PulseOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantities.
        /// </summary>
        public static string Quantities {
            get {
                return ResourceManager.GetString("Quantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantities sets.
        /// </summary>
        public static string QuantitiesSets {
            get {
                return ResourceManager.GetString("QuantitiesSets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantities x and y must be different.
        /// </summary>
        public static string QuantitiesXAndYMustBeDifferent {
            get {
                return ResourceManager.GetString("QuantitiesXAndYMustBeDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity selection.
        /// </summary>
        public static string QuantitySelection {
            get {
                return ResourceManager.GetString("QuantitySelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity set.
        /// </summary>
        public static string QuantitySet {
            get {
                return ResourceManager.GetString("QuantitySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity tree.
        /// </summary>
        public static string QuantityTree {
            get {
                return ResourceManager.GetString("QuantityTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarter.
        /// </summary>
        public static string Quarter {
            get {
                return ResourceManager.GetString("Quarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quartile {0}.
        /// </summary>
        public static string Quartile0 {
            get {
                return ResourceManager.GetString("Quartile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Question.
        /// </summary>
        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued.
        /// </summary>
        public static string Queued {
            get {
                return ResourceManager.GetString("Queued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RAM overflow.
        /// </summary>
        public static string RAMOverflow {
            get {
                return ResourceManager.GetString("RAMOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RCM.
        /// </summary>
        public static string RCM {
            get {
                return ResourceManager.GetString("RCM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RCS.
        /// </summary>
        public static string RCS {
            get {
                return ResourceManager.GetString("RCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RCT current.
        /// </summary>
        public static string RCTCurrent {
            get {
                return ResourceManager.GetString("RCTCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RCT ratio.
        /// </summary>
        public static string RCTRatio {
            get {
                return ResourceManager.GetString("RCTRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RCT type.
        /// </summary>
        public static string RCTType {
            get {
                return ResourceManager.GetString("RCTType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTC error.
        /// </summary>
        public static string RTCError {
            get {
                return ResourceManager.GetString("RTCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RVC.
        /// </summary>
        public static string RVC {
            get {
                return ResourceManager.GetString("RVC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RW timeout.
        /// </summary>
        public static string RWTimeout {
            get {
                return ResourceManager.GetString("RWTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rapid voltage changes.
        /// </summary>
        public static string RapidVoltageChanges {
            get {
                return ResourceManager.GetString("RapidVoltageChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive.
        /// </summary>
        public static string Reactive {
            get {
                return ResourceManager.GetString("Reactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive energy.
        /// </summary>
        public static string ReactiveEnergy {
            get {
                return ResourceManager.GetString("ReactiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive energy capacitive.
        /// </summary>
        public static string ReactiveEnergyCapacitive {
            get {
                return ResourceManager.GetString("ReactiveEnergyCapacitive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive energy inductive.
        /// </summary>
        public static string ReactiveEnergyInductive {
            get {
                return ResourceManager.GetString("ReactiveEnergyInductive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive power.
        /// </summary>
        public static string ReactivePower {
            get {
                return ResourceManager.GetString("ReactivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reactive power of the first harmonic.
        /// </summary>
        public static string ReactivePowerOfTheFirstHarmonic {
            get {
                return ResourceManager.GetString("ReactivePowerOfTheFirstHarmonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read.
        /// </summary>
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read error.
        /// </summary>
        public static string ReadError {
            get {
                return ResourceManager.GetString("ReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read from device object and record name.
        /// </summary>
        public static string ReadFromDeviceObjectAndRecordName {
            get {
                return ResourceManager.GetString("ReadFromDeviceObjectAndRecordName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready.
        /// </summary>
        public static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reason.
        /// </summary>
        public static string Reason {
            get {
                return ResourceManager.GetString("Reason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receive.
        /// </summary>
        public static string Receive {
            get {
                return ResourceManager.GetString("Receive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent import export.
        /// </summary>
        public static string RecentImportExport {
            get {
                return ResourceManager.GetString("RecentImportExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently downloaded.
        /// </summary>
        public static string RecentlyDownloaded {
            get {
                return ResourceManager.GetString("RecentlyDownloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently opened.
        /// </summary>
        public static string RecentlyOpened {
            get {
                return ResourceManager.GetString("RecentlyOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnect DB.
        /// </summary>
        public static string ReconnectDB {
            get {
                return ResourceManager.GetString("ReconnectDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record.
        /// </summary>
        public static string Record {
            get {
                return ResourceManager.GetString("Record", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record {0} {1} {2} remain {3}.
        /// </summary>
        public static string Record012Remain3 {
            get {
                return ResourceManager.GetString("Record012Remain3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record interval.
        /// </summary>
        public static string RecordInterval {
            get {
                return ResourceManager.GetString("RecordInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record name.
        /// </summary>
        public static string RecordName {
            get {
                return ResourceManager.GetString("RecordName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record table.
        /// </summary>
        public static string RecordTable {
            get {
                return ResourceManager.GetString("RecordTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record time.
        /// </summary>
        public static string RecordTime {
            get {
                return ResourceManager.GetString("RecordTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record with power failure flag.
        /// </summary>
        public static string RecordWithPowerFailureFlag {
            get {
                return ResourceManager.GetString("RecordWithPowerFailureFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record SAVE.
        /// </summary>
        public static string Record_SAVE {
            get {
                return ResourceManager.GetString("Record_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Records.
        /// </summary>
        public static string Records {
            get {
                return ResourceManager.GetString("Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference.
        /// </summary>
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh database.
        /// </summary>
        public static string RefreshDatabase {
            get {
                return ResourceManager.GetString("RefreshDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh list.
        /// </summary>
        public static string RefreshList {
            get {
                return ResourceManager.GetString("RefreshList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh rate.
        /// </summary>
        public static string RefreshRate {
            get {
                return ResourceManager.GetString("RefreshRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register.
        /// </summary>
        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative quantities.
        /// </summary>
        public static string RelativeQuantities {
            get {
                return ResourceManager.GetString("RelativeQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relay.
        /// </summary>
        public static string Relay {
            get {
                return ResourceManager.GetString("Relay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relay outputs.
        /// </summary>
        public static string RelayOutputs {
            get {
                return ResourceManager.GetString("RelayOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relay state.
        /// </summary>
        public static string RelayState {
            get {
                return ResourceManager.GetString("RelayState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relays.
        /// </summary>
        public static string Relays {
            get {
                return ResourceManager.GetString("Relays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload.
        /// </summary>
        public static string Reload {
            get {
                return ResourceManager.GetString("Reload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload data and refresh graph.
        /// </summary>
        public static string ReloadDataAndRefreshGraph {
            get {
                return ResourceManager.GetString("ReloadDataAndRefreshGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove axis.
        /// </summary>
        public static string RemoveAxis {
            get {
                return ResourceManager.GetString("RemoveAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove by name.
        /// </summary>
        public static string RemoveByName {
            get {
                return ResourceManager.GetString("RemoveByName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove by phase.
        /// </summary>
        public static string RemoveByPhase {
            get {
                return ResourceManager.GetString("RemoveByPhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove last chapter.
        /// </summary>
        public static string RemoveLastChapter {
            get {
                return ResourceManager.GetString("RemoveLastChapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove operation.
        /// </summary>
        public static string RemoveOperation {
            get {
                return ResourceManager.GetString("RemoveOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove selected.
        /// </summary>
        public static string RemoveSelected {
            get {
                return ResourceManager.GetString("RemoveSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat.
        /// </summary>
        public static string Repeat {
            get {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat time.
        /// </summary>
        public static string RepeatTime {
            get {
                return ResourceManager.GetString("RepeatTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report configuration.
        /// </summary>
        public static string ReportConfiguration {
            get {
                return ResourceManager.GetString("ReportConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report configurations tree.
        /// </summary>
        public static string ReportConfigurationsTree {
            get {
                return ResourceManager.GetString("ReportConfigurationsTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report design.
        /// </summary>
        public static string ReportDesign {
            get {
                return ResourceManager.GetString("ReportDesign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report every occurence.
        /// </summary>
        public static string ReportEveryOccurence {
            get {
                return ResourceManager.GetString("ReportEveryOccurence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report first occurence.
        /// </summary>
        public static string ReportFirstOccurence {
            get {
                return ResourceManager.GetString("ReportFirstOccurence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report mode.
        /// </summary>
        public static string ReportMode {
            get {
                return ResourceManager.GetString("ReportMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of the highest mean values.
        /// </summary>
        public static string ReportOfTheHighestMeanValues {
            get {
                return ResourceManager.GetString("ReportOfTheHighestMeanValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report online setting.
        /// </summary>
        public static string ReportOnlineSetting {
            get {
                return ResourceManager.GetString("ReportOnlineSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report template.
        /// </summary>
        public static string ReportTemplate {
            get {
                return ResourceManager.GetString("ReportTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reported on.
        /// </summary>
        public static string ReportedOn {
            get {
                return ResourceManager.GetString("ReportedOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string Reports {
            get {
                return ResourceManager.GetString("Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request licence.
        /// </summary>
        public static string RequestLicence {
            get {
                return ResourceManager.GetString("RequestLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required cos fi.
        /// </summary>
        public static string RequiredCosFi {
            get {
                return ResourceManager.GetString("RequiredCosFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required permissions can't be set.
        /// </summary>
        public static string RequiredPermissionsCanTBeSet {
            get {
                return ResourceManager.GetString("RequiredPermissionsCanTBeSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset all configs to default values this operation will erase all data.
        /// </summary>
        public static string ResetAllConfigsToDefaultValuesThisOperationWillEraseAllData {
            get {
                return ResourceManager.GetString("ResetAllConfigsToDefaultValuesThisOperationWillEraseAllData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset panels.
        /// </summary>
        public static string ResetPanels {
            get {
                return ResourceManager.GetString("ResetPanels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset pmax data.
        /// </summary>
        public static string ResetPmaxData {
            get {
                return ResourceManager.GetString("ResetPmaxData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset times.
        /// </summary>
        public static string ResetTimes {
            get {
                return ResourceManager.GetString("ResetTimes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to default.
        /// </summary>
        public static string ResetToDefault {
            get {
                return ResourceManager.GetString("ResetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to default port.
        /// </summary>
        public static string ResetToDefaultPort {
            get {
                return ResourceManager.GetString("ResetToDefaultPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residential.
        /// </summary>
        public static string Residential {
            get {
                return ResourceManager.GetString("Residential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residual current monitor.
        /// </summary>
        public static string ResidualCurrentMonitor {
            get {
                return ResourceManager.GetString("ResidualCurrentMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residual voltage.
        /// </summary>
        public static string ResidualVoltage {
            get {
                return ResourceManager.GetString("ResidualVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        public static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restarting device.
        /// </summary>
        public static string RestartingDevice {
            get {
                return ResourceManager.GetString("RestartingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore database.
        /// </summary>
        public static string RestoreDatabase {
            get {
                return ResourceManager.GetString("RestoreDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore database {0} finished connect.
        /// </summary>
        public static string RestoreDatabase0FinishedConnect {
            get {
                return ResourceManager.GetString("RestoreDatabase0FinishedConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore saved charts.
        /// </summary>
        public static string RestoreSavedCharts {
            get {
                return ResourceManager.GetString("RestoreSavedCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result of backup of database.
        /// </summary>
        public static string ResultOfBackupOfDatabase {
            get {
                return ResourceManager.GetString("ResultOfBackupOfDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry.
        /// </summary>
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Root.
        /// </summary>
        public static string Root {
            get {
                return ResourceManager.GetString("Root", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Routine standart.
        /// </summary>
        public static string RoutineStandart {
            get {
                return ResourceManager.GetString("RoutineStandart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rows.
        /// </summary>
        public static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SG statictical graph short.
        /// </summary>
        public static string SG_StaticticalGraphShort {
            get {
                return ResourceManager.GetString("SG_StaticticalGraphShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SM profile.
        /// </summary>
        public static string SMProfile {
            get {
                return ResourceManager.GetString("SMProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP configuration.
        /// </summary>
        public static string SMTPConfiguration {
            get {
                return ResourceManager.GetString("SMTPConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTPERRCLOSED possible reasons bad server address bad port tips check SMTP server addre.
        /// </summary>
        public static string SMTPERRCLOSEDPossibleReasonsBadServerAddressBadPortTipsCheckSMTPServerAddre7955A3AC {
            get {
                return ResourceManager.GetString("SMTPERRCLOSEDPossibleReasonsBadServerAddressBadPortTipsCheckSMTPServerAddre7955A3AC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTPERRSVRRESP possible reason bad username bad password bad from email tips check yo.
        /// </summary>
        public static string SMTPERRSVRRESPPossibleReasonBadUsernameBadPasswordBadFromEmailTipsCheckYo62CDDB8C {
            get {
                return ResourceManager.GetString("SMTPERRSVRRESPPossibleReasonBadUsernameBadPasswordBadFromEmailTipsCheckYo62CDDB8C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP setting.
        /// </summary>
        public static string SMTPSetting {
            get {
                return ResourceManager.GetString("SMTPSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP unreachable click.
        /// </summary>
        public static string SMTPUnreachableClick {
            get {
                return ResourceManager.GetString("SMTPUnreachableClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP unreachable possible reasons internet connection bad gateway b.
        /// </summary>
        public static string SMTPUnreachablePossibleReasonsInternetConnectionBadGatewayBEDD97326 {
            get {
                return ResourceManager.GetString("SMTPUnreachablePossibleReasonsInternetConnectionBadGatewayBEDD97326", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SNMP host address trap.
        /// </summary>
        public static string SNMPHostAddressTrap {
            get {
                return ResourceManager.GetString("SNMPHostAddressTrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SNM ptrap.
        /// </summary>
        public static string SNMPtrap {
            get {
                return ResourceManager.GetString("SNMPtrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S profile.
        /// </summary>
        public static string SProfile {
            get {
                return ResourceManager.GetString("SProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S profile archive read error.
        /// </summary>
        public static string SProfileArchiveReadError {
            get {
                return ResourceManager.GetString("SProfileArchiveReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL server: {0} {1}, user name: {2}, database: {3}, free space: {4} MB, created: {5}, last backup: {6}.
        /// </summary>
        public static string SQLServer01UserName2Database3FreeSpace4MbCreated47C3F343 {
            get {
                return ResourceManager.GetString("SQLServer01UserName2Database3FreeSpace4MbCreated47C3F343", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salt.
        /// </summary>
        public static string Salt {
            get {
                return ResourceManager.GetString("Salt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same identify in this branch already exists.
        /// </summary>
        public static string SameIdentifyInThisBranchAlreadyExists {
            get {
                return ResourceManager.GetString("SameIdentifyInThisBranchAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same scatter plot already exists.
        /// </summary>
        public static string SameScatterPlotAlreadyExists {
            get {
                return ResourceManager.GetString("SameScatterPlotAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample rate.
        /// </summary>
        public static string SampleRate {
            get {
                return ResourceManager.GetString("SampleRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sampler.
        /// </summary>
        public static string Sampler {
            get {
                return ResourceManager.GetString("Sampler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samples {0} minimum {1} average {2} maximum {3}.
        /// </summary>
        public static string Samples0Minimum1Average2Maximum3 {
            get {
                return ResourceManager.GetString("Samples0Minimum1Average2Maximum3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samples per period.
        /// </summary>
        public static string SamplesPerPeriod {
            get {
                return ResourceManager.GetString("SamplesPerPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as new.
        /// </summary>
        public static string SaveAsNew {
            get {
                return ResourceManager.GetString("SaveAsNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save changes.
        /// </summary>
        public static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save def map.
        /// </summary>
        public static string SaveDefMap {
            get {
                return ResourceManager.GetString("SaveDefMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save image as.
        /// </summary>
        public static string SaveImageAs {
            get {
                return ResourceManager.GetString("SaveImageAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save map.
        /// </summary>
        public static string SaveMap {
            get {
                return ResourceManager.GetString("SaveMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save map to file.
        /// </summary>
        public static string SaveMapToFile {
            get {
                return ResourceManager.GetString("SaveMapToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save PSK to windows credentials for automatic future connections.
        /// </summary>
        public static string SavePSKToWindowsCredentialsForAutomaticFutureConnections {
            get {
                return ResourceManager.GetString("SavePSKToWindowsCredentialsForAutomaticFutureConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save set to file.
        /// </summary>
        public static string SaveSetToFile {
            get {
                return ResourceManager.GetString("SaveSetToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save setting to {0}.
        /// </summary>
        public static string SaveSettingTo0 {
            get {
                return ResourceManager.GetString("SaveSettingTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save tab position.
        /// </summary>
        public static string SaveTabPosition {
            get {
                return ResourceManager.GetString("SaveTabPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to file.
        /// </summary>
        public static string SaveToFile {
            get {
                return ResourceManager.GetString("SaveToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saves as new setting.
        /// </summary>
        public static string SavesAsNewSetting {
            get {
                return ResourceManager.GetString("SavesAsNewSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saves changes to selected setting.
        /// </summary>
        public static string SavesChangesToSelectedSetting {
            get {
                return ResourceManager.GetString("SavesChangesToSelectedSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving.
        /// </summary>
        public static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale by higher harmonics.
        /// </summary>
        public static string ScaleByHigherHarmonics {
            get {
                return ResourceManager.GetString("ScaleByHigherHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale to default.
        /// </summary>
        public static string ScaleToDefault {
            get {
                return ResourceManager.GetString("ScaleToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scatter plot setting.
        /// </summary>
        public static string ScatterPlotSetting {
            get {
                return ResourceManager.GetString("ScatterPlotSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scatter plots.
        /// </summary>
        public static string ScatterPlots {
            get {
                return ResourceManager.GetString("ScatterPlots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching for duplicate archive descriptions.
        /// </summary>
        public static string SearchingForDuplicateArchiveDescriptions {
            get {
                return ResourceManager.GetString("SearchingForDuplicateArchiveDescriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching for fragmented data.
        /// </summary>
        public static string SearchingForFragmentedData {
            get {
                return ResourceManager.GetString("SearchingForFragmentedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching for inconsistent data.
        /// </summary>
        public static string SearchingForInconsistentData {
            get {
                return ResourceManager.GetString("SearchingForInconsistentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary CT.
        /// </summary>
        public static string SecondaryCT {
            get {
                return ResourceManager.GetString("SecondaryCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary CTN.
        /// </summary>
        public static string SecondaryCTN {
            get {
                return ResourceManager.GetString("SecondaryCTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary RCT.
        /// </summary>
        public static string SecondaryRCT {
            get {
                return ResourceManager.GetString("SecondaryRCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary VT.
        /// </summary>
        public static string SecondaryVT {
            get {
                return ResourceManager.GetString("SecondaryVT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary VTN.
        /// </summary>
        public static string SecondaryVTN {
            get {
                return ResourceManager.GetString("SecondaryVTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section error.
        /// </summary>
        public static string SectionError {
            get {
                return ResourceManager.GetString("SectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sections stats.
        /// </summary>
        public static string SectionsStats {
            get {
                return ResourceManager.GetString("SectionsStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See tables {0}.
        /// </summary>
        public static string SeeTables0 {
            get {
                return ResourceManager.GetString("SeeTables0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select archive type.
        /// </summary>
        public static string SelectArchiveType {
            get {
                return ResourceManager.GetString("SelectArchiveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select DB.
        /// </summary>
        public static string SelectDB {
            get {
                return ResourceManager.GetString("SelectDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select DB and SQL.
        /// </summary>
        public static string SelectDBAndSQL {
            get {
                return ResourceManager.GetString("SelectDBAndSQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select database.
        /// </summary>
        public static string SelectDatabase {
            get {
                return ResourceManager.GetString("SelectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select directory.
        /// </summary>
        public static string SelectDirectory {
            get {
                return ResourceManager.GetString("SelectDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select feeder.
        /// </summary>
        public static string SelectFeeder {
            get {
                return ResourceManager.GetString("SelectFeeder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select file.
        /// </summary>
        public static string SelectFile {
            get {
                return ResourceManager.GetString("SelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select files.
        /// </summary>
        public static string SelectFiles {
            get {
                return ResourceManager.GetString("SelectFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select files and destination file.
        /// </summary>
        public static string SelectFilesAndDestinationFile {
            get {
                return ResourceManager.GetString("SelectFilesAndDestinationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select firmware.
        /// </summary>
        public static string SelectFirmware {
            get {
                return ResourceManager.GetString("SelectFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select folder.
        /// </summary>
        public static string SelectFolder {
            get {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select main archive quantities.
        /// </summary>
        public static string SelectMainArchiveQuantities {
            get {
                return ResourceManager.GetString("SelectMainArchiveQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select none.
        /// </summary>
        public static string SelectNone {
            get {
                return ResourceManager.GetString("SelectNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select quantities.
        /// </summary>
        public static string SelectQuantities {
            get {
                return ResourceManager.GetString("SelectQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select records.
        /// </summary>
        public static string SelectRecords {
            get {
                return ResourceManager.GetString("SelectRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected data were exported successfully to file.
        /// </summary>
        public static string SelectedDataWereExportedSuccessfullyToFile {
            get {
                return ResourceManager.GetString("SelectedDataWereExportedSuccessfullyToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected measurement.
        /// </summary>
        public static string SelectedMeasurement {
            get {
                return ResourceManager.GetString("SelectedMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected nodes.
        /// </summary>
        public static string SelectedNodes {
            get {
                return ResourceManager.GetString("SelectedNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected path.
        /// </summary>
        public static string SelectedPath {
            get {
                return ResourceManager.GetString("SelectedPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected quantities.
        /// </summary>
        public static string SelectedQuantities {
            get {
                return ResourceManager.GetString("SelectedQuantities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected quantity.
        /// </summary>
        public static string SelectedQuantity {
            get {
                return ResourceManager.GetString("SelectedQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected record.
        /// </summary>
        public static string SelectedRecord {
            get {
                return ResourceManager.GetString("SelectedRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected records.
        /// </summary>
        public static string SelectedRecords {
            get {
                return ResourceManager.GetString("SelectedRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection.
        /// </summary>
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send header.
        /// </summary>
        public static string SendHeader {
            get {
                return ResourceManager.GetString("SendHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending firmware.
        /// </summary>
        public static string SendingFirmware {
            get {
                return ResourceManager.GetString("SendingFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending mail report.
        /// </summary>
        public static string SendingMailReport {
            get {
                return ResourceManager.GetString("SendingMailReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separate all axis.
        /// </summary>
        public static string SeparateAllAxis {
            get {
                return ResourceManager.GetString("SeparateAllAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separate axis.
        /// </summary>
        public static string SeparateAxis {
            get {
                return ResourceManager.GetString("SeparateAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separator.
        /// </summary>
        public static string Separator {
            get {
                return ResourceManager.GetString("Separator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number.
        /// </summary>
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number of the instrument.
        /// </summary>
        public static string SerialNumberOfTheInstrument {
            get {
                return ResourceManager.GetString("SerialNumberOfTheInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server {0} does not support FILESTREAM feature {1} will use basic database model for this server.
        /// </summary>
        public static string Server0DoesNotSupportFILESTREAMFeature1WillUseBasicDatabaseModelForThisServerCF3684D8 {
            get {
                return ResourceManager.GetString("Server0DoesNotSupportFILESTREAMFeature1WillUseBasicDatabaseModelForThisServerCF3684D8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server address.
        /// </summary>
        public static string ServerAddress {
            get {
                return ResourceManager.GetString("ServerAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server name.
        /// </summary>
        public static string ServerName {
            get {
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server name is empty.
        /// </summary>
        public static string ServerNameIsEmpty {
            get {
                return ResourceManager.GetString("ServerNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service {0} is not running start it.
        /// </summary>
        public static string Service0IsNotRunningStartIt {
            get {
                return ResourceManager.GetString("Service0IsNotRunningStartIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service doesn't have required permissions for selected database do you want to set this permission.
        /// </summary>
        public static string ServiceDoesnTHaveRequiredPermissionsForSelectedDatabaseDoYouWantToSetThisPermissionC4FA3716 {
            get {
                return ResourceManager.GetString("ServiceDoesnTHaveRequiredPermissionsForSelectedDatabaseDoYouWantToSetThisPermissionC4FA3716", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set.
        /// </summary>
        public static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set {0}.
        /// </summary>
        public static string Set0 {
            get {
                return ResourceManager.GetString("Set0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set DB to online.
        /// </summary>
        public static string SetDBToOnline {
            get {
                return ResourceManager.GetString("SetDBToOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set decimal separator in exported filexlscsv.
        /// </summary>
        public static string SetDecimalSeparatorInExportedFilexlscsv {
            get {
                return ResourceManager.GetString("SetDecimalSeparatorInExportedFilexlscsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set graph scale to default values.
        /// </summary>
        public static string SetGraphScaleToDefaultValues {
            get {
                return ResourceManager.GetString("SetGraphScaleToDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set IP completed.
        /// </summary>
        public static string SetIPCompleted {
            get {
                return ResourceManager.GetString("SetIPCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set IP error.
        /// </summary>
        public static string SetIPError {
            get {
                return ResourceManager.GetString("SetIPError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set IP started.
        /// </summary>
        public static string SetIPStarted {
            get {
                return ResourceManager.GetString("SetIPStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set interval.
        /// </summary>
        public static string SetInterval {
            get {
                return ResourceManager.GetString("SetInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set maximal number of points saved in memory and displayed.
        /// </summary>
        public static string SetMaximalNumberOfPointsSavedInMemoryAndDisplayed {
            get {
                return ResourceManager.GetString("SetMaximalNumberOfPointsSavedInMemoryAndDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set new password.
        /// </summary>
        public static string SetNewPassword {
            get {
                return ResourceManager.GetString("SetNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set number format in exported filexlscsv.
        /// </summary>
        public static string SetNumberFormatInExportedFilexlscsv {
            get {
                return ResourceManager.GetString("SetNumberFormatInExportedFilexlscsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set path.
        /// </summary>
        public static string SetPath {
            get {
                return ResourceManager.GetString("SetPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set time.
        /// </summary>
        public static string SetTime {
            get {
                return ResourceManager.GetString("SetTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set time format in exported filexlscsv.
        /// </summary>
        public static string SetTimeFormatInExportedFilexlscsv {
            get {
                return ResourceManager.GetString("SetTimeFormatInExportedFilexlscsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set time format in tables.
        /// </summary>
        public static string SetTimeFormatInTables {
            get {
                return ResourceManager.GetString("SetTimeFormatInTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set time interval.
        /// </summary>
        public static string SetTimeInterval {
            get {
                return ResourceManager.GetString("SetTimeInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets.
        /// </summary>
        public static string Sets {
            get {
                return ResourceManager.GetString("Sets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting.
        /// </summary>
        public static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting name.
        /// </summary>
        public static string SettingName {
            get {
                return ResourceManager.GetString("SettingName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings was successfully written to the device.
        /// </summary>
        public static string SettingsWasSuccessfullyWrittenToTheDevice {
            get {
                return ResourceManager.GetString("SettingsWasSuccessfullyWrittenToTheDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup.
        /// </summary>
        public static string Setup {
            get {
                return ResourceManager.GetString("Setup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severity.
        /// </summary>
        public static string Severity {
            get {
                return ResourceManager.GetString("Severity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short circuit power.
        /// </summary>
        public static string ShortCircuitPower {
            get {
                return ResourceManager.GetString("ShortCircuitPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short record period.
        /// </summary>
        public static string ShortRecordPeriod {
            get {
                return ResourceManager.GetString("ShortRecordPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortcut.
        /// </summary>
        public static string Shortcut {
            get {
                return ResourceManager.GetString("Shortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show actual time in selected format.
        /// </summary>
        public static string ShowActualTimeInSelectedFormat {
            get {
                return ResourceManager.GetString("ShowActualTimeInSelectedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show alias column.
        /// </summary>
        public static string ShowAliasColumn {
            get {
                return ResourceManager.GetString("ShowAliasColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show all.
        /// </summary>
        public static string ShowAll {
            get {
                return ResourceManager.GetString("ShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show archived event log data.
        /// </summary>
        public static string ShowArchivedEventLogData {
            get {
                return ResourceManager.GetString("ShowArchivedEventLogData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show archived histogram data.
        /// </summary>
        public static string ShowArchivedHistogramData {
            get {
                return ResourceManager.GetString("ShowArchivedHistogramData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show archived min max data.
        /// </summary>
        public static string ShowArchivedMinMaxData {
            get {
                return ResourceManager.GetString("ShowArchivedMinMaxData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show archived vdip data.
        /// </summary>
        public static string ShowArchivedVdipData {
            get {
                return ResourceManager.GetString("ShowArchivedVdipData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show by device type.
        /// </summary>
        public static string ShowByDeviceType {
            get {
                return ResourceManager.GetString("ShowByDeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show by location.
        /// </summary>
        public static string ShowByLocation {
            get {
                return ResourceManager.GetString("ShowByLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show by measure name.
        /// </summary>
        public static string ShowByMeasureName {
            get {
                return ResourceManager.GetString("ShowByMeasureName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show by object.
        /// </summary>
        public static string ShowByObject {
            get {
                return ResourceManager.GetString("ShowByObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show config for instrument time.
        /// </summary>
        public static string ShowConfigForInstrumentTime {
            get {
                return ResourceManager.GetString("ShowConfigForInstrumentTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show configs.
        /// </summary>
        public static string ShowConfigs {
            get {
                return ResourceManager.GetString("ShowConfigs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show conversations filtered by selected filters.
        /// </summary>
        public static string ShowConversationsFilteredBySelectedFilters {
            get {
                return ResourceManager.GetString("ShowConversationsFilteredBySelectedFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show el meter config.
        /// </summary>
        public static string ShowElMeterConfig {
            get {
                return ResourceManager.GetString("ShowElMeterConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show folders.
        /// </summary>
        public static string ShowFolders {
            get {
                return ResourceManager.GetString("ShowFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show general config.
        /// </summary>
        public static string ShowGeneralConfig {
            get {
                return ResourceManager.GetString("ShowGeneralConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show general oscillograms.
        /// </summary>
        public static string ShowGeneralOscillograms {
            get {
                return ResourceManager.GetString("ShowGeneralOscillograms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show graph with PQ trend by PQ event.
        /// </summary>
        public static string ShowGraphWithPQTrendByPQEvent {
            get {
                return ResourceManager.GetString("ShowGraphWithPQTrendByPQEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show i.
        /// </summary>
        public static string ShowI {
            get {
                return ResourceManager.GetString("ShowI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show identification panel.
        /// </summary>
        public static string ShowIdentificationPanel {
            get {
                return ResourceManager.GetString("ShowIdentificationPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show in folder.
        /// </summary>
        public static string ShowInFolder {
            get {
                return ResourceManager.GetString("ShowInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show installation config.
        /// </summary>
        public static string ShowInstallationConfig {
            get {
                return ResourceManager.GetString("ShowInstallationConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show LO gs.
        /// </summary>
        public static string ShowLOGs {
            get {
                return ResourceManager.GetString("ShowLOGs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show last config.
        /// </summary>
        public static string ShowLastConfig {
            get {
                return ResourceManager.GetString("ShowLastConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show logs for current application run with errors warnings.
        /// </summary>
        public static string ShowLogsForCurrentApplicationRunWithErrorsWarnings {
            get {
                return ResourceManager.GetString("ShowLogsForCurrentApplicationRunWithErrorsWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show m profile records.
        /// </summary>
        public static string ShowMProfileRecords {
            get {
                return ResourceManager.GetString("ShowMProfileRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show m profile's profile records.
        /// </summary>
        public static string ShowMProfileSProfileRecords {
            get {
                return ResourceManager.GetString("ShowMProfileSProfileRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show MS profile config.
        /// </summary>
        public static string ShowMSProfileConfig {
            get {
                return ResourceManager.GetString("ShowMSProfileConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show main archive config.
        /// </summary>
        public static string ShowMainArchiveConfig {
            get {
                return ResourceManager.GetString("ShowMainArchiveConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show maximal power for month.
        /// </summary>
        public static string ShowMaximalPowerForMonth {
            get {
                return ResourceManager.GetString("ShowMaximalPowerForMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show number {0} in selected format.
        /// </summary>
        public static string ShowNumber0InSelectedFormat {
            get {
                return ResourceManager.GetString("ShowNumber0InSelectedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show output config.
        /// </summary>
        public static string ShowOutputConfig {
            get {
                return ResourceManager.GetString("ShowOutputConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show PQ main records.
        /// </summary>
        public static string ShowPQMainRecords {
            get {
                return ResourceManager.GetString("ShowPQMainRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show PQ oscillogram by PQ event.
        /// </summary>
        public static string ShowPQOscillogramByPQEvent {
            get {
                return ResourceManager.GetString("ShowPQOscillogramByPQEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show PQ settings config.
        /// </summary>
        public static string ShowPQSettingsConfig {
            get {
                return ResourceManager.GetString("ShowPQSettingsConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show panel with trend.
        /// </summary>
        public static string ShowPanelWithTrend {
            get {
                return ResourceManager.GetString("ShowPanelWithTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show point values.
        /// </summary>
        public static string ShowPointValues {
            get {
                return ResourceManager.GetString("ShowPointValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show's profile records.
        /// </summary>
        public static string ShowSProfileRecords {
            get {
                return ResourceManager.GetString("ShowSProfileRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show statistics for data selected by graph cursors as boxplots.
        /// </summary>
        public static string ShowStatisticsForDataSelectedByGraphCursorsAsBoxplots {
            get {
                return ResourceManager.GetString("ShowStatisticsForDataSelectedByGraphCursorsAsBoxplots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show status.
        /// </summary>
        public static string ShowStatus {
            get {
                return ResourceManager.GetString("ShowStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show status of all archives.
        /// </summary>
        public static string ShowStatusOfAllArchives {
            get {
                return ResourceManager.GetString("ShowStatusOfAllArchives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show table of operations.
        /// </summary>
        public static string ShowTableOfOperations {
            get {
                return ResourceManager.GetString("ShowTableOfOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show table with electricity meter records.
        /// </summary>
        public static string ShowTableWithElectricityMeterRecords {
            get {
                return ResourceManager.GetString("ShowTableWithElectricityMeterRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show table with main archive records voltagecurrentpowers.
        /// </summary>
        public static string ShowTableWithMainArchiveRecordsVoltagecurrentpowers {
            get {
                return ResourceManager.GetString("ShowTableWithMainArchiveRecordsVoltagecurrentpowers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show table with RCS records.
        /// </summary>
        public static string ShowTableWithRCSRecords {
            get {
                return ResourceManager.GetString("ShowTableWithRCSRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show this message again.
        /// </summary>
        public static string ShowThisMessageAgain {
            get {
                return ResourceManager.GetString("ShowThisMessageAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show tree of devices constructed from object device type measure name.
        /// </summary>
        public static string ShowTreeOfDevicesConstructedFromObjectDeviceTypeMeasureName {
            get {
                return ResourceManager.GetString("ShowTreeOfDevicesConstructedFromObjectDeviceTypeMeasureName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show u.
        /// </summary>
        public static string ShowU {
            get {
                return ResourceManager.GetString("ShowU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show values of selected main archive in graphs.
        /// </summary>
        public static string ShowValuesOfSelectedMainArchiveInGraphs {
            get {
                return ResourceManager.GetString("ShowValuesOfSelectedMainArchiveInGraphs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show values of selected main archive in tables.
        /// </summary>
        public static string ShowValuesOfSelectedMainArchiveInTables {
            get {
                return ResourceManager.GetString("ShowValuesOfSelectedMainArchiveInTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show voltage events.
        /// </summary>
        public static string ShowVoltageEvents {
            get {
                return ResourceManager.GetString("ShowVoltageEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show web.
        /// </summary>
        public static string ShowWeb {
            get {
                return ResourceManager.GetString("ShowWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shrink database.
        /// </summary>
        public static string ShrinkDatabase {
            get {
                return ResourceManager.GetString("ShrinkDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shrink files.
        /// </summary>
        public static string ShrinkFiles {
            get {
                return ResourceManager.GetString("ShrinkFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Since last report.
        /// </summary>
        public static string SinceLastReport {
            get {
                return ResourceManager.GetString("SinceLastReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single phase.
        /// </summary>
        public static string SinglePhase {
            get {
                return ResourceManager.GetString("SinglePhase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single phase and three phase values do not correspond part of the data is measured with delta wiri.
        /// </summary>
        public static string SinglePhaseAndThreePhaseValuesDoNotCorrespondPartOfTheDataIsMeasuredWithDeltaWiriE20B781A {
            get {
                return ResourceManager.GetString("SinglePhaseAndThreePhaseValuesDoNotCorrespondPartOfTheDataIsMeasuredWithDeltaWiriE20B781A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip.
        /// </summary>
        public static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip archive.
        /// </summary>
        public static string SkipArchive {
            get {
                return ResourceManager.GetString("SkipArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skiped by download size.
        /// </summary>
        public static string SkipedByDownloadSize {
            get {
                return ResourceManager.GetString("SkipedByDownloadSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skiped by time.
        /// </summary>
        public static string SkipedByTime {
            get {
                return ResourceManager.GetString("SkipedByTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skiped by user.
        /// </summary>
        public static string SkipedByUser {
            get {
                return ResourceManager.GetString("SkipedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slaves.
        /// </summary>
        public static string Slaves {
            get {
                return ResourceManager.GetString("Slaves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sliding voltage.
        /// </summary>
        public static string SlidingVoltage {
            get {
                return ResourceManager.GetString("SlidingVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slow transients.
        /// </summary>
        public static string SlowTransients {
            get {
                return ResourceManager.GetString("SlowTransients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software is older than database.
        /// </summary>
        public static string SoftwareIsOlderThanDatabase {
            get {
                return ResourceManager.GetString("SoftwareIsOlderThanDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software is older than database install new software {0} or newer.
        /// </summary>
        public static string SoftwareIsOlderThanDatabaseInstallNewSoftware0OrNewer {
            get {
                return ResourceManager.GetString("SoftwareIsOlderThanDatabaseInstallNewSoftware0OrNewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version.
        /// </summary>
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some archives are stored in an unsupported format.
        /// </summary>
        public static string SomeArchivesAreStoredInAnUnsupportedFormat {
            get {
                return ResourceManager.GetString("SomeArchivesAreStoredInAnUnsupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some error occured while installing plugin {0}.
        /// </summary>
        public static string SomeErrorOccuredWhileInstallingPlugin0 {
            get {
                return ResourceManager.GetString("SomeErrorOccuredWhileInstallingPlugin0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some error occurred during FILESTREAM state detection continue anyway.
        /// </summary>
        public static string SomeErrorOccurredDuringFILESTREAMStateDetectionContinueAnyway {
            get {
                return ResourceManager.GetString("SomeErrorOccurredDuringFILESTREAMStateDetectionContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some error occurred during preparation support for FILESTREAM continue anyway.
        /// </summary>
        public static string SomeErrorOccurredDuringPreparationSupportForFILESTREAMContinueAnyway {
            get {
                return ResourceManager.GetString("SomeErrorOccurredDuringPreparationSupportForFILESTREAMContinueAnyway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some operations need administrator rules restart application as administrator.
        /// </summary>
        public static string SomeOperationsNeedAdministratorRulesRestartApplicationAsAdministrator {
            get {
                return ResourceManager.GetString("SomeOperationsNeedAdministratorRulesRestartApplicationAsAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some unexpected error occurred during file stream enable.
        /// </summary>
        public static string SomeUnexpectedErrorOccurredDuringFileStreamEnable {
            get {
                return ResourceManager.GetString("SomeUnexpectedErrorOccurredDuringFileStreamEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by.
        /// </summary>
        public static string SortBy {
            get {
                return ResourceManager.GetString("SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Special graphical user interface extensions skins.
        /// </summary>
        public static string SpecialGraphicalUserInterfaceExtensionsSkins {
            get {
                return ResourceManager.GetString("SpecialGraphicalUserInterfaceExtensionsSkins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split by.
        /// </summary>
        public static string SplitBy {
            get {
                return ResourceManager.GetString("SplitBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Splitted tabbed layout.
        /// </summary>
        public static string SplittedTabbedLayout {
            get {
                return ResourceManager.GetString("SplittedTabbedLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sql operation has finished.
        /// </summary>
        public static string SqlOperationHasFinished {
            get {
                return ResourceManager.GetString("SqlOperationHasFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standart.
        /// </summary>
        public static string Standart {
            get {
                return ResourceManager.GetString("Standart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start at.
        /// </summary>
        public static string StartAt {
            get {
                return ResourceManager.GetString("StartAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start measurement.
        /// </summary>
        public static string StartMeasurement {
            get {
                return ResourceManager.GetString("StartMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start of event.
        /// </summary>
        public static string StartOfEvent {
            get {
                return ResourceManager.GetString("StartOfEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start rec time.
        /// </summary>
        public static string StartRecTime {
            get {
                return ResourceManager.GetString("StartRecTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start time.
        /// </summary>
        public static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start time of the download archive.
        /// </summary>
        public static string StartTimeOfTheDownloadArchive {
            get {
                return ResourceManager.GetString("StartTimeOfTheDownloadArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting.
        /// </summary>
        public static string Starting {
            get {
                return ResourceManager.GetString("Starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temporary voltage swell.
        /// </summary>
        public static string TemporaryVoltageSwell {
            get {
                return ResourceManager.GetString("TemporaryVoltageSwell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database will be switched to single use mode we recommend closing all ATD.
        /// </summary>
        public static string TheDatabaseWillBeSwitchedToSingleUseModeWeRecommendClosingAllATD {
            get {
                return ResourceManager.GetString("TheDatabaseWillBeSwitchedToSingleUseModeWeRecommendClosingAllATD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three phases.
        /// </summary>
        public static string ThreePhases {
            get {
                return ResourceManager.GetString("ThreePhases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Universal phase.
        /// </summary>
        public static string UniversalPhase {
            get {
                return ResourceManager.GetString("UniversalPhase", resourceCulture);
            }
        }
        
    }
}
