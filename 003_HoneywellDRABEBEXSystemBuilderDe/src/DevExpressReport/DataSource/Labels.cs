/*
 * Two caption holders for the battery report. Labels carries the page-level captions, and through
 * LoopLabels it also carries a second set for the table headers. Every property is a plain
 * settable string with no default, so a caption left unset stays null, and its text comes only
 * from whatever fills the object. Several row types in the report data source hold their own
 * LoopLabels reference, so each table row can reach the header captions it needs.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource
{
    /// <summary>
    /// The report's localized captions.
    /// </summary>
    public class Labels
    {
        public string lblCalculationName { get; set; }
        public string lblPanelInformation { get; set; }
        public string lblPanelVariant { get; set; }
        public string lblPanelName { get; set; }
        public string lblTotalSlots { get; set; }
        public string lblAvailableSlots { get; set; }
        public string lblNoOfLoops { get; set; }
        public string lblNoOfDevices { get; set; }
        public string lblStatus { get; set; }
        public string lblBatteryCharger { get; set; }
        /// <summary>
        /// These captions pair a value with its unit: the normal-operation duration with hours, and
        /// the in-alarm duration with minutes.
        /// </summary>
        public string lblNormalOperation { get; set; }
        public string lblHours { get; set; }
        public string lblInAlarm { get; set; }
        public string lblMins { get; set; }
        public string lblSuggBattery { get; set; }
        public string lblSuggCapacity { get; set; }
        public string lblReqCapacity { get; set; }
        public string lblSugBattBox { get; set; }
        /// <summary>
        /// Captions for the calculation steps, following the fields of BatteryCalculationProps:
        /// standby load and current, alarm load and current, total load, derating, spare capacity
        /// and total Ah.
        /// </summary>
        public string lblStandbyLoad { get; set; }
        public string lblStandbyCurrent { get; set; }
        public string lblPanelNormal { get; set; }
        public string lblHour { get; set; }
        public string lblAlarmLoad { get; set; }
        public string lblAlarmLoadCurrent { get; set; }
        public string lblPanelinAlarm { get; set; }
        public string lblTotalCurrentLoad { get; set; }
        public string lblMultiplyDerating { get; set; }
        public string lblAddingSpare { get; set; }
        public string lblTotalAH { get; set; }
        public string lblOverallBattery { get; set; }
        /// <summary>
        /// The maximum battery capacity caption sits beside the overall usage caption above it.
        /// </summary>
        public string lblMaxBatteryCap { get; set; }
        public string lblPanelComCircuit { get; set; }
        public string lblNoPanelComCircuit { get; set; }
        public string lblReportBy { get; set; }
        public string lblPage { get; set; }
        /// <summary>
        /// A nested set shared by reference, so the same LoopLabels instance can be assigned here
        /// and on each table row.
        /// </summary>
        public LoopLabels LoopLabels { get; set; }
    }

    /// <summary>
    /// Captions of the loop, module, NAC and battery-sharing tables.
    /// </summary>
    public class LoopLabels
    {
        /// <summary>
        /// A single caption covers both NAC and sounder circuits, so the code filling it chooses
        /// the wording.
        /// </summary>
        public string lblNacOrSounder { get; set; }
        public string lblLoopProtocol { get; set; }
        public string lblMaxCableLength { get; set; }
        public string lblMaxAddLoopResistance { get; set; }
        public string lblMaxCommsDistance { get; set; }
        public string lblIsolators { get; set; }
        public string lblCableType { get; set; }
        public string lblExtIsolators { get; set; }
        public string lblRemoteLEDs { get; set; }
        public string lblDeviceName { get; set; }
        public string lblDescription { get; set; }
        public string lblQuantity { get; set; }
        /// <summary>
        /// Column headers for the module and device tables: name, description, quantity, quiescent
        /// current and alarm current.
        /// </summary>
        public string lblQuiescent { get; set; }
        public string lblAlarm { get; set; }
        public string lblNoOfDevices { get; set; }
        public string lblBatSharing { get; set; }
    }
}
