#pragma warning disable 1591

namespace Resources {
    public partial class GlobalTR {
        
        /// <summary>
        ///  Gets a localized string similar to Three-phase power factor calculated from 3P and 3Q.
        /// </summary>
        public static string ThreePhasePowerFactorCalculatedFrom3PAnd3Q {
            get {
                return ResourceManager.GetString("ThreePhasePowerFactorCalculatedFrom3PAnd3Q", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Three-phase voltage events.
        /// </summary>
        public static string ThreePhaseVoltageEvents {
            get {
                return ResourceManager.GetString("ThreePhaseVoltageEvents", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Threshold.
        /// </summary>
        public static string Threshold {
            get {
                return ResourceManager.GetString("Threshold", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Threshold settings.
        /// </summary>
        public static string ThresholdSettings {
            get {
                return ResourceManager.GetString("ThresholdSettings", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Ticket.
        /// </summary>
        public static string Ticket {
            get {
                return ResourceManager.GetString("Ticket", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Tile panels.
        /// </summary>
        public static string TilePanels {
            get {
                return ResourceManager.GetString("TilePanels", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time adjusted.
        /// </summary>
        public static string TimeAdjusted {
            get {
                return ResourceManager.GetString("TimeAdjusted", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time adjustment.
        /// </summary>
        public static string TimeAdjustment {
            get {
                return ResourceManager.GetString("TimeAdjustment", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time of day.
        /// </summary>
        public static string TimeAndDate {
            get {
                return ResourceManager.GetString("TimeAndDate", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time bars.
        /// </summary>
        public static string TimeBars {
            get {
                return ResourceManager.GetString("TimeBars", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Device time has been set successfully. New device time is: 0
        /// </summary>
        public static string TimeChanged {
            get {
                return ResourceManager.GetString("TimeChanged", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time interval column is not set correctly..
        /// </summary>
        public static string TimeColumnIsNotSetCorrectly {
            get {
                return ResourceManager.GetString("TimeColumnIsNotSetCorrectly", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Delay.
        /// </summary>
        public static string TimeDelay {
            get {
                return ResourceManager.GetString("TimeDelay", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time difference.
        /// </summary>
        public static string TimeDifference {
            get {
                return ResourceManager.GetString("TimeDifference", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time filter is not found.
        /// </summary>
        public static string TimeFilterNotFound {
            get {
                return ResourceManager.GetString("TimeFilterNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time format.
        /// </summary>
        public static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time frame for other archives.
        /// </summary>
        public static string TimeFrameForOtherArchives {
            get {
                return ResourceManager.GetString("TimeFrameForOtherArchives", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time interval.
        /// </summary>
        public static string TimeInterval {
            get {
                return ResourceManager.GetString("TimeInterval", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time in your device does not correspond time on your PC. Do you want to set the time?.
        /// </summary>
        public static string TimeInYourDeviceDoesNotCorrespondTimeOnYourPCDoYouWantToSetTheTime {
            get {
                return ResourceManager.GetString("TimeInYourDeviceDoesNotCorrespondTimeOnYourPCDoYouWantToSetTheTime", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Event time is not set properly.
        /// </summary>
        public static string TimeIsNotSetProperly {
            get {
                return ResourceManager.GetString("TimeIsNotSetProperly", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of creation.
        /// </summary>
        public static string TimeOfCreation {
            get {
                return ResourceManager.GetString("TimeOfCreation", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of day.
        /// </summary>
        public static string TimeOfDay {
            get {
                return ResourceManager.GetString("TimeOfDay", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of event.
        /// </summary>
        public static string TimeOfEvent {
            get {
                return ResourceManager.GetString("TimeOfEvent", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of update.
        /// </summary>
        public static string TimeOfUpdate {
            get {
                return ResourceManager.GetString("TimeOfUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of use schedule table.
        /// </summary>
        public static string TimeOfUseScheduleTable {
            get {
                return ResourceManager.GetString("TimeOfUseScheduleTable", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time of week.
        /// </summary>
        public static string TimeOfWeek {
            get {
                return ResourceManager.GetString("TimeOfWeek", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Timeout.
        /// </summary>
        public static string Timeout {
            get {
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time range.
        /// </summary>
        public static string TimeRange {
            get {
                return ResourceManager.GetString("TimeRange", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time set ..
        /// </summary>
        public static string TimeSet {
            get {
                return ResourceManager.GetString("TimeSet", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time set successfully.
        /// </summary>
        public static string TimeSetSuccessfully {
            get {
                return ResourceManager.GetString("TimeSetSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time settings.
        /// </summary>
        public static string TimeSettings {
            get {
                return ResourceManager.GetString("TimeSettings", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time slide.
        /// </summary>
        public static string TimeSlide {
            get {
                return ResourceManager.GetString("TimeSlide", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time synchronization.
        /// </summary>
        public static string TimeSynchronization {
            get {
                return ResourceManager.GetString("TimeSynchronization", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time synchronization pulse.
        /// </summary>
        public static string TimeSynchronizationPulse {
            get {
                return ResourceManager.GetString("TimeSynchronizationPulse", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time synchronization task.
        /// </summary>
        public static string TimeSynchronizationTask {
            get {
                return ResourceManager.GetString("TimeSynchronizationTask", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time sync output PPM/PPS.
        /// </summary>
        public static string TimeSyncOutputPPMPPS {
            get {
                return ResourceManager.GetString("TimeSyncOutputPPMPPS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time sync PPM/PPS.
        /// </summary>
        public static string TimeSyncPPMPPS {
            get {
                return ResourceManager.GetString("TimeSyncPPMPPS", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Time thresholds.
        /// </summary>
        public static string TimeThresholds {
            get {
                return ResourceManager.GetString("TimeThresholds", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Time zone.
        /// </summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Gets a localized string similar to Time zone difference.
        /// </summary>
        public static string TimeZoneDifference {
            get {
                return ResourceManager.GetString("TimeZoneDifference", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Title.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to An error occurred with secure connection protocols (error code: 0).. Please, try to choose older TLS version in the Settings.
        /// </summary>
        public static string TlsError {
            get {
                return ResourceManager.GetString("TlsError", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Tmax.
        /// </summary>
        public static string Tmax {
            get {
                return ResourceManager.GetString("Tmax", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Tmin.
        /// </summary>
        public static string Tmin {
            get {
                return ResourceManager.GetString("Tmin", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to To.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to To complete this wizard and create report click finish..
        /// </summary>
        public static string ToCompleteThisWizardAndCreateReportClickFinish {
            get {
                return ResourceManager.GetString("ToCompleteThisWizardAndCreateReportClickFinish", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Today.
        /// </summary>
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to To email.
        /// </summary>
        public static string ToEmail {
            get {
                return ResourceManager.GetString("ToEmail", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Toggle all.
        /// </summary>
        public static string ToggleAll {
            get {
                return ResourceManager.GetString("ToggleAll", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Toggle LED.
        /// </summary>
        public static string ToggleLED {
            get {
                return ResourceManager.GetString("ToggleLED", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Toggle output.
        /// </summary>
        public static string ToggleOutput {
            get {
                return ResourceManager.GetString("ToggleOutput", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Token has already been used.
        /// </summary>
        public static string TokenHasAlreadyBeenUsed {
            get {
                return ResourceManager.GetString("TokenHasAlreadyBeenUsed", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Token has expired!.
        /// </summary>
        public static string TokenHasExpired {
            get {
                return ResourceManager.GetString("TokenHasExpired", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Toolbar.
        /// </summary>
        public static string Toolbar {
            get {
                return ResourceManager.GetString("Toolbar", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Tools.
        /// </summary>
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to MQTT topic.
        /// </summary>
        public static string Topic {
            get {
                return ResourceManager.GetString("Topic", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Top of the record.
        /// </summary>
        public static string TopOfRecord {
            get {
                return ResourceManager.GetString("TopOfRecord", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Topology.
        /// </summary>
        public static string Topology {
            get {
                return ResourceManager.GetString("Topology", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to To proceed it must be enabled in 0-1/2 tab in 3 application..
        /// </summary>
        public static string ToProceedItMustBeEnabledIn012TabIn3Application {
            get {
                return ResourceManager.GetString("ToProceedItMustBeEnabledIn012TabIn3Application", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total columns.
        /// </summary>
        public static string TotalColumns {
            get {
                return ResourceManager.GetString("TotalColumns", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total downloads.
        /// </summary>
        public static string TotalDownloads {
            get {
                return ResourceManager.GetString("TotalDownloads", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total energy usage per record.
        /// </summary>
        public static string TotalEnergyUsagePerRecord {
            get {
                return ResourceManager.GetString("TotalEnergyUsagePerRecord", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total harmonic distortion of voltage/current L1.
        /// </summary>
        public static string TotalHarmonicDistortionOfVoltageCurrentL1 {
            get {
                return ResourceManager.GetString("TotalHarmonicDistortionOfVoltageCurrentL1", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total interharmonics distortion of voltage/current L1 is calculated from interharmonics saved in 0-57E76262 structure..
        /// </summary>
        public static string TotalInterharmonicsDistortionOfVoltageCurrentL1IsCalculatedFromInterharmonicsSavedIn57E76262 {
            get {
                return ResourceManager.GetString("TotalInterharmonicsDistortionOfVoltageCurrentL1IsCalculatedFromInterharmonicsSavedIn57E76262", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Total number of attempts .
        /// </summary>
        public static string TotalNumberOfAttempts {
            get {
                return ResourceManager.GetString("TotalNumberOfAttempts", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Total number of rows.
        /// </summary>
        public static string TotalNumberOfRows {
            get {
                return ResourceManager.GetString("TotalNumberOfRows", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total removed devices.
        /// </summary>
        public static string TotalOfRemovedDevices {
            get {
                return ResourceManager.GetString("TotalOfRemovedDevices", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total OSC archive capacity.
        /// </summary>
        public static string TotalOscArchiveCapacity {
            get {
                return ResourceManager.GetString("TotalOscArchiveCapacity", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total successful downloads.
        /// </summary>
        public static string TotalSuccessfulDownloads {
            get {
                return ResourceManager.GetString("TotalSuccessfulDownloads", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Total/downloads.
        /// </summary>
        public static string TotDown_TotalDownloads {
            get {
                return ResourceManager.GetString("TotDown_TotalDownloads", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to To (time).
        /// </summary>
        public static string ToTime {
            get {
                return ResourceManager.GetString("ToTime", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to (Tourism ski area hotel industry).
        /// </summary>
        public static string TourismSkiAreaHotelIndustry {
            get {
                return ResourceManager.GetString("TourismSkiAreaHotelIndustry", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to (Trade industry).
        /// </summary>
        public static string TradeIndustry {
            get {
                return ResourceManager.GetString("TradeIndustry", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Transfer speed.
        /// </summary>
        public static string TransferSpeed {
            get {
                return ResourceManager.GetString("TransferSpeed", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Transformer name.
        /// </summary>
        public static string TransformerName {
            get {
                return ResourceManager.GetString("TransformerName", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Transformer station name.
        /// </summary>
        public static string TransformerStationName {
            get {
                return ResourceManager.GetString("TransformerStationName", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Transformer station number.
        /// </summary>
        public static string TransformerStationNumber {
            get {
                return ResourceManager.GetString("TransformerStationNumber", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Transformer taps.
        /// </summary>
        public static string TransformerTaps {
            get {
                return ResourceManager.GetString("TransformerTaps", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Transformer UVN.
        /// </summary>
        public static string TransformerUVN {
            get {
                return ResourceManager.GetString("TransformerUVN", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Transmission cause length.
        /// </summary>
        public static string TransmissionCauseLengthCOT {
            get {
                return ResourceManager.GetString("TransmissionCauseLengthCOT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Trap specific number.
        /// </summary>
        public static string TrapSpecificNumber {
            get {
                return ResourceManager.GetString("TrapSpecificNumber", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trend.
        /// </summary>
        public static string Trend {
            get {
                return ResourceManager.GetString("Trend", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trend from OSC.
        /// </summary>
        public static string TrendFromOsc {
            get {
                return ResourceManager.GetString("TrendFromOsc", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trend recording.
        /// </summary>
        public static string TrendRecording {
            get {
                return ResourceManager.GetString("TrendRecording", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trends.
        /// </summary>
        public static string Trends {
            get {
                return ResourceManager.GetString("Trends", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Online trend source.
        /// </summary>
        public static string TrendSource {
            get {
                return ResourceManager.GetString("TrendSource", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trial.
        /// </summary>
        public static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trigger.
        /// </summary>
        public static string Trigger {
            get {
                return ResourceManager.GetString("Trigger", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trig value.
        /// </summary>
        public static string TrigValue {
            get {
                return ResourceManager.GetString("TrigValue", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Trig value/threshold.
        /// </summary>
        public static string TrigValueThreshold {
            get {
                return ResourceManager.GetString("TrigValueThreshold", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to TRMS floating.
        /// </summary>
        public static string TRMSFloating {
            get {
                return ResourceManager.GetString("TRMSFloating", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to TRMS floating trigger analysis.
        /// </summary>
        public static string TRMSFloatingTrigger {
            get {
                return ResourceManager.GetString("TRMSFloatingTrigger", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Try again.
        /// </summary>
        public static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Try again?.
        /// </summary>
        public static string TryAgain_QUESTION {
            get {
                return ResourceManager.GetString("TryAgain_QUESTION", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Try help.
        /// </summary>
        public static string TryHelp {
            get {
                return ResourceManager.GetString("TryHelp", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Try to unplug and plug again the USB cable to your PC, than check the assigned port name and try the whole upgrade process again. If the problem persist, please try to reinstall the 0 to 3.0.0.6.00 version or contact our technical support..
        /// </summary>
        public static string TryToUnplugAndPlugAgainTheUSBCableToYourPCThanCheckTheAssignedPortNameAndTryThe6503587D {
            get {
                return ResourceManager.GetString("TryToUnplugAndPlugAgainTheUSBCableToYourPCThanCheckTheAssignedPortNameAndTryThe6503587D", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Try to use wildcards like “/” and “*” when specifying object and measure name.
        /// </summary>
        public static string TryToUseWildcardsLikeAndWhenSpecifyingObjectAndMeasureName {
            get {
                return ResourceManager.GetString("TryToUseWildcardsLikeAndWhenSpecifyingObjectAndMeasureName", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Try whole upgrade process again..
        /// </summary>
        public static string TryWholeUpgradeProcessAgain {
            get {
                return ResourceManager.GetString("TryWholeUpgradeProcessAgain", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Turn on Search.
        /// </summary>
        public static string TurnOnSearch {
            get {
                return ResourceManager.GetString("TurnOnSearch", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Two.
        /// </summary>
        public static string Two {
            get {
                return ResourceManager.GetString("Two", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Two digit year of export.
        /// </summary>
        public static string TwoDigitYearOfExport {
            get {
                return ResourceManager.GetString("TwoDigitYearOfExport", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to (Two)quadrant metering.
        /// </summary>
        public static string TwoquadrantMetering {
            get {
                return ResourceManager.GetString("TwoquadrantMetering", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type of device.
        /// </summary>
        public static string TypeOfDevice {
            get {
                return ResourceManager.GetString("TypeOfDevice", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type of event.
        /// </summary>
        public static string TypeOfEvent {
            get {
                return ResourceManager.GetString("TypeOfEvent", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type of limits for downloading.
        /// </summary>
        public static string TypeOfLimitsForDownloading {
            get {
                return ResourceManager.GetString("TypeOfLimitsForDownloading", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type of operation.
        /// </summary>
        public static string TypeOfOperation {
            get {
                return ResourceManager.GetString("TypeOfOperation", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Type of test message.
        /// </summary>
        public static string TypeOfTestMessage {
            get {
                return ResourceManager.GetString("TypeOfTestMessage", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to U0 angle.
        /// </summary>
        public static string U0Angle {
            get {
                return ResourceManager.GetString("U0Angle", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to U cross line.
        /// </summary>
        public static string UCrossLine {
            get {
                return ResourceManager.GetString("UCrossLine", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to UDP port 0 is not available..
        /// </summary>
        public static string UDPPort0IsNotAvailable {
            get {
                return ResourceManager.GetString("UDPPort0IsNotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to UDP push.
        /// </summary>
        public static string UDPPush {
            get {
                return ResourceManager.GetString("UDPPush", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to U maximum.
        /// </summary>
        public static string UMaximum {
            get {
                return ResourceManager.GetString("UMaximum", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unable to create license request.
        /// </summary>
        public static string UnableToCreateLicenseRequest {
            get {
                return ResourceManager.GetString("UnableToCreateLicenseRequest", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unable to delete directory.
        /// </summary>
        public static string UnableToDeleteDirectory {
            get {
                return ResourceManager.GetString("UnableToDeleteDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unable to download directory.
        /// </summary>
        public static string UnableToDownloadDirectory {
            get {
                return ResourceManager.GetString("UnableToDownloadDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unassigned.
        /// </summary>
        public static string Unassigned {
            get {
                return ResourceManager.GetString("Unassigned", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unauthorized access. Verify your user name or password in the Find and Add Devices tab..
        /// </summary>
        public static string UnauthorizedAccess {
            get {
                return ResourceManager.GetString("UnauthorizedAccess", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unbalance.
        /// </summary>
        public static string Unbalance {
            get {
                return ResourceManager.GetString("Unbalance", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unbalance (0 seq.).
        /// </summary>
        public static string Unbalance0 {
            get {
                return ResourceManager.GetString("Unbalance0", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unbalance voltage.
        /// </summary>
        public static string UnbalanceVoltage {
            get {
                return ResourceManager.GetString("UnbalanceVoltage", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Uncheck all.
        /// </summary>
        public static string UncheckAll {
            get {
                return ResourceManager.GetString("UncheckAll", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undecoded rows.
        /// </summary>
        public static string UndecodedRows {
            get {
                return ResourceManager.GetString("UndecodedRows", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undefined.
        /// </summary>
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undefined type.
        /// </summary>
        public static string UndefinedType {
            get {
                return ResourceManager.GetString("UndefinedType", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undefined value.
        /// </summary>
        public static string UndefinedValue {
            get {
                return ResourceManager.GetString("UndefinedValue", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Under.
        /// </summary>
        public static string Under {
            get {
                return ResourceManager.GetString("Under", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undercompensation.
        /// </summary>
        public static string Undercompensation {
            get {
                return ResourceManager.GetString("Undercompensation", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undercurrent.
        /// </summary>
        public static string Undercurrent {
            get {
                return ResourceManager.GetString("Undercurrent", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Underflow.
        /// </summary>
        public static string Underflow {
            get {
                return ResourceManager.GetString("Underflow", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undervoltage.
        /// </summary>
        public static string Undervoltage {
            get {
                return ResourceManager.GetString("Undervoltage", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undervoltage.
        /// </summary>
        public static string Undervoltage_SHORT {
            get {
                return ResourceManager.GetString("Undervoltage_SHORT", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Undervoltage count.
        /// </summary>
        public static string UndervoltageCount {
            get {
                return ResourceManager.GetString("UndervoltageCount", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undo.
        /// </summary>
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undo all zoom/pan .
        /// </summary>
        public static string UndoAllZoomPan {
            get {
                return ResourceManager.GetString("UndoAllZoomPan", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undo changes.
        /// </summary>
        public static string UndoChanges {
            get {
                return ResourceManager.GetString("UndoChanges", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Undo scroll.
        /// </summary>
        public static string UndoScroll {
            get {
                return ResourceManager.GetString("UndoScroll", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to An unexpected error occurred.
        /// </summary>
        public static string UnexpectedErrorOccurred {
            get {
                return ResourceManager.GetString("UnexpectedErrorOccurred", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Unexpected exception of type &lt;0&gt; happened.
        /// </summary>
        public static string UnexpectedExceptionOf0 {
            get {
                return ResourceManager.GetString("UnexpectedExceptionOf0", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unexpected modules.
        /// </summary>
        public static string UnexpectedModules {
            get {
                return ResourceManager.GetString("UnexpectedModules", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unhandled exception.
        /// </summary>
        public static string UnhandledException {
            get {
                return ResourceManager.GetString("UnhandledException", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unidentified.
        /// </summary>
        public static string Unidentified {
            get {
                return ResourceManager.GetString("Unidentified", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unit.
        /// </summary>
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Hz.
        /// </summary>
        public static string UnitsHz {
            get {
                return ResourceManager.GetString("UnitsHz", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Pulse(s)/0.
        /// </summary>
        public static string UnitsPulse {
            get {
                return ResourceManager.GetString("UnitsPulse", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Universal sortable.
        /// </summary>
        public static string UniversalSortable {
            get {
                return ResourceManager.GetString("UniversalSortable", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unknown database error has occured.
        /// </summary>
        public static string UnknownDBError {
            get {
                return ResourceManager.GetString("UnknownDBError", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Unknown parameter.
        /// </summary>
        public static string UnknownParameter {
            get {
                return ResourceManager.GetString("UnknownParameter", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unknown result.
        /// </summary>
        public static string UnknownResult {
            get {
                return ResourceManager.GetString("UnknownResult", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unknown state.
        /// </summary>
        public static string UnknownState {
            get {
                return ResourceManager.GetString("UnknownState", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unknown type.
        /// </summary>
        public static string UnknownType {
            get {
                return ResourceManager.GetString("UnknownType", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Unkonwn error.
        /// </summary>
        public static string UnkonwnError {
            get {
                return ResourceManager.GetString("UnkonwnError", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unlimited.
        /// </summary>
        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unloaded.
        /// </summary>
        public static string Unloaded {
            get {
                return ResourceManager.GetString("Unloaded", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unlock extended OSC pre-trigger.
        /// </summary>
        public static string UnlockExtendedOscPreTrigger {
            get {
                return ResourceManager.GetString("UnlockExtendedOscPreTrigger", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unom.
        /// </summary>
        public static string Unom {
            get {
                return ResourceManager.GetString("Unom", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Pan unlocked.
        /// </summary>
        public static string UnPan {
            get {
                return ResourceManager.GetString("UnPan", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unplug and plug the USB cable:.
        /// </summary>
        public static string UnplugAndPlugAUSBCable {
            get {
                return ResourceManager.GetString("UnplugAndPlugAUSBCable", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unprocessed files.
        /// </summary>
        public static string UnprocessedFiles {
            get {
                return ResourceManager.GetString("UnprocessedFiles", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unreachable.
        /// </summary>
        public static string Unreachable {
            get {
                return ResourceManager.GetString("Unreachable", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unreliable NAND-FLASH.
        /// </summary>
        public static string UnreliableNANDFlash {
            get {
                return ResourceManager.GetString("UnreliableNANDFlash", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unreliable NAND-FLASH upgrade over UDP or RS485.
        /// </summary>
        public static string UnreliableNANDFlashUpgradeOverUDPOrRS485 {
            get {
                return ResourceManager.GetString("UnreliableNANDFlashUpgradeOverUDPOrRS485", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unsaved changes.
        /// </summary>
        public static string UnsavedChanges {
            get {
                return ResourceManager.GetString("UnsavedChanges", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unselect all.
        /// </summary>
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unspecified error.
        /// </summary>
        public static string UnspecifiedError {
            get {
                return ResourceManager.GetString("UnspecifiedError", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unsupported file extension.
        /// </summary>
        public static string UnsupportedFileExtension {
            get {
                return ResourceManager.GetString("UnsupportedFileExtension", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unsupported file name format.
        /// </summary>
        public static string UnsupportedFileNameFormat {
            get {
                return ResourceManager.GetString("UnsupportedFileNameFormat", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unzoom.
        /// </summary>
        public static string UnZoom {
            get {
                return ResourceManager.GetString("UnZoom", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Unzoom all.
        /// </summary>
        public static string UnZoomAll {
            get {
                return ResourceManager.GetString("UnZoomAll", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update.
        /// </summary>
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update 0.
        /// </summary>
        public static string Update0 {
            get {
                return ResourceManager.GetString("Update0", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update 0 or contact our technical support.
        /// </summary>
        public static string Update0OrContactOurTechnicalSupport {
            get {
                return ResourceManager.GetString("Update0OrContactOurTechnicalSupport", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update configuration.
        /// </summary>
        public static string UpdateConfig {
            get {
                return ResourceManager.GetString("UpdateConfig", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update credentials.
        /// </summary>
        public static string UpdateCredentials {
            get {
                return ResourceManager.GetString("UpdateCredentials", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Updated 0 min ago.
        /// </summary>
        public static string Updated0MinAgo {
            get {
                return ResourceManager.GetString("Updated0MinAgo", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update firmware to the latest released stable version 0 in order to find additional devices..
        /// </summary>
        public static string UpdateFirmwareToTheLatestReleasedStableVersion0 {
            get {
                return ResourceManager.GetString("UpdateFirmwareToTheLatestReleasedStableVersion0", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update now.
        /// </summary>
        public static string UpdateNow {
            get {
                return ResourceManager.GetString("UpdateNow", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update of SQL procedures failed.
        /// </summary>
        public static string UpdateOfSQLProceduresFailed {
            get {
                return ResourceManager.GetString("UpdateOfSQLProceduresFailed", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update password.
        /// </summary>
        public static string UpdatePassword {
            get {
                return ResourceManager.GetString("UpdatePassword", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Updates.
        /// </summary>
        public static string Updates {
            get {
                return ResourceManager.GetString("Updates", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Update values.
        /// </summary>
        public static string UpdateValues {
            get {
                return ResourceManager.GetString("UpdateValues", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Update wave.
        /// </summary>
        public static string UpdateWave {
            get {
                return ResourceManager.GetString("UpdateWave", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Updating.
        /// </summary>
        public static string Updating {
            get {
                return ResourceManager.GetString("Updating", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade.
        /// </summary>
        public static string Upgrade {
            get {
                return ResourceManager.GetString("Upgrade", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade (INF).
        /// </summary>
        public static string Upgrade_INF {
            get {
                return ResourceManager.GetString("Upgrade_INF", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade database.
        /// </summary>
        public static string UpgradeDatabase {
            get {
                return ResourceManager.GetString("UpgradeDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade devices.
        /// </summary>
        public static string UpgradeDevices {
            get {
                return ResourceManager.GetString("UpgradeDevices", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade end sequence.
        /// </summary>
        public static string UpgradeEndSequence {
            get {
                return ResourceManager.GetString("UpgradeEndSequence", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade fail.
        /// </summary>
        public static string UpgradeFail {
            get {
                return ResourceManager.GetString("UpgradeFail", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade failed.
        /// </summary>
        public static string UpgradeFailed {
            get {
                return ResourceManager.GetString("UpgradeFailed", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade function exited.
        /// </summary>
        public static string UpgradeFunctionExited {
            get {
                return ResourceManager.GetString("UpgradeFunctionExited", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade (firmware).
        /// </summary>
        public static string UpgradeFW {
            get {
                return ResourceManager.GetString("UpgradeFW", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade firmware completed.
        /// </summary>
        public static string UpgradeFWCompleted {
            get {
                return ResourceManager.GetString("UpgradeFWCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade firmware error.
        /// </summary>
        public static string UpgradeFWError {
            get {
                return ResourceManager.GetString("UpgradeFWError", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade firmware started.
        /// </summary>
        public static string UpgradeFWStarted {
            get {
                return ResourceManager.GetString("UpgradeFWStarted", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade firmware (write from NAND FLASH).
        /// </summary>
        public static string UpgradeFWWriteFromNAND {
            get {
                return ResourceManager.GetString("UpgradeFWWriteFromNAND", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade not confirmed.
        /// </summary>
        public static string UpgradeNotConfirmed {
            get {
                return ResourceManager.GetString("UpgradeNotConfirmed", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade started.
        /// </summary>
        public static string UpgradeStarted {
            get {
                return ResourceManager.GetString("UpgradeStarted", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade successful.
        /// </summary>
        public static string UpgradeSuccessful {
            get {
                return ResourceManager.GetString("UpgradeSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade to backup firmware.
        /// </summary>
        public static string UpgradeToBackUpFW {
            get {
                return ResourceManager.GetString("UpgradeToBackUpFW", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade to factory firmware.
        /// </summary>
        public static string UpgradeToFactoryFW {
            get {
                return ResourceManager.GetString("UpgradeToFactoryFW", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade to 'new' firmware.
        /// </summary>
        public static string UpgradeToNewFirmware {
            get {
                return ResourceManager.GetString("UpgradeToNewFirmware", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade to new firmware from file.
        /// </summary>
        public static string UpgradeToNewFWFromFile {
            get {
                return ResourceManager.GetString("UpgradeToNewFWFromFile", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade tool is too old.
        /// </summary>
        public static string UpgradeToolIsTooOld {
            get {
                return ResourceManager.GetString("UpgradeToolIsTooOld", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrade tool not found. Please reinstall [0] application suite..
        /// </summary>
        public static string UpgradeToolNotFoundPleaseReinstall0ApplicationSuite {
            get {
                return ResourceManager.GetString("UpgradeToolNotFoundPleaseReinstall0ApplicationSuite", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upgrading.
        /// </summary>
        public static string Upgrading {
            get {
                return ResourceManager.GetString("Upgrading", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upload.
        /// </summary>
        public static string Upload {
            get {
                return ResourceManager.GetString("Upload", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Upper bound.
        /// </summary>
        public static string UpperBound {
            get {
                return ResourceManager.GetString("UpperBound", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Up time.
        /// </summary>
        public static string UpTime {
            get {
                return ResourceManager.GetString("UpTime", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Urc treshold.
        /// </summary>
        public static string UrcTreshold {
            get {
                return ResourceManager.GetString("UrcTreshold", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Urc trigger.
        /// </summary>
        public static string UrcTrigger {
            get {
                return ResourceManager.GetString("UrcTrigger", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use.
        /// </summary>
        public static string Use {
            get {
                return ResourceManager.GetString("Use", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use &apos;1&apos; for default.
        /// </summary>
        public static string Use1ForDefault {
            get {
                return ResourceManager.GetString("Use1ForDefault", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use as default.
        /// </summary>
        public static string UseAsDefault {
            get {
                return ResourceManager.GetString("UseAsDefault", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use authentication.
        /// </summary>
        public static string UseAuthentication {
            get {
                return ResourceManager.GetString("UseAuthentication", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use custom limits.
        /// </summary>
        public static string UseCustomLimits {
            get {
                return ResourceManager.GetString("UseCustomLimits", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use custom sound file.
        /// </summary>
        public static string UseCustomSoundFile {
            get {
                return ResourceManager.GetString("UseCustomSoundFile", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Used.
        /// </summary>
        public static string Used {
            get {
                return ResourceManager.GetString("Used", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Used space.
        /// </summary>
        public static string UsedSpace {
            get {
                return ResourceManager.GetString("UsedSpace", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Used tariffs.
        /// </summary>
        public static string UsedTariffs {
            get {
                return ResourceManager.GetString("UsedTariffs", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use following expressions for dynamic file names.
        /// </summary>
        public static string UseFollowingExpressionsForDynamicFileNames {
            get {
                return ResourceManager.GetString("UseFollowingExpressionsForDynamicFileNames", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to Use PSK.
        /// </summary>
        public static string UsePSK {
            get {
                return ResourceManager.GetString("UsePSK", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User-defined.
        /// </summary>
        public static string User_DEFINED {
            get {
                return ResourceManager.GetString("User_DEFINED", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User &apos;0&apos; already exists.
        /// </summary>
        public static string User0AlreadyExists {
            get {
                return ResourceManager.GetString("User0AlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User &apos;0&apos; already exists and is already assigned to group  &apos;1&apos;.
        /// </summary>
        public static string User0AlreadyExistsAndIsAlreadyAssignedToGroup1 {
            get {
                return ResourceManager.GetString("User0AlreadyExistsAndIsAlreadyAssignedToGroup1", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User &apos;0&apos; doesn&apos;t exist in database &apos;1&apos;.
        /// </summary>
        public static string User0DoesNotExistInDatabase1 {
            get {
                return ResourceManager.GetString("User0DoesNotExistInDatabase1", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User &apos;0&apos; has a different password.
        /// </summary>
        public static string User0HasADifferentPassword {
            get {
                return ResourceManager.GetString("User0HasADifferentPassword", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User/Archive manager.
        /// </summary>
        public static string UserArchiveManager {
            get {
                return ResourceManager.GetString("UserArchiveManager", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User defined.
        /// </summary>
        public static string UserDefined {
            get {
                return ResourceManager.GetString("UserDefined", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User-defined tariffs.
        /// </summary>
        public static string UserDefinedTariffs {
            get {
                return ResourceManager.GetString("UserDefinedTariffs", resourceCulture);
            }
        }

        /// <summary>
        ///  Gets a localized string similar to User formatted actual time.
        /// </summary>
        public static string UserFormattedActualTime {
            get {
                return ResourceManager.GetString("UserFormattedActualTime", resourceCulture);
            }
        }
    }
}
