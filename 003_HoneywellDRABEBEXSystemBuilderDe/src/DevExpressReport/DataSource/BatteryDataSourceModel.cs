/*
 * A settable data holder that the battery report binds to. It holds scalar header values, one
 * Labels object for the captions, single-object sections, and list sections that each feed a
 * repeated table. The class has no defaults or logic, so every reference and list stays null until
 * the code that fills it assigns one.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource
{
    /// <summary>
    /// Everything the battery report shows, filled by BatteryCalculatorService and BatteryReportHelper.
    /// </summary>
    public class BatteryDataSourceModel
    {
        public string ProjectName { get; set; }
        public string ReportBy { get; set; }
        /// <summary>
        /// This is a string, so the date arrives already formatted. Inside this class the name
        /// DateTime refers to this property, not to System.DateTime.
        /// </summary>
        public string DateTime { get; set; }
        public bool IsInspire { get; set; }
        /// <summary>
        /// Lower-case name as it stands; it is a separate flag from IsInspire.
        /// </summary>
        public bool isInspirePmb { get; set; }
        public bool IsSounderCircuit { get; set; }
        public Labels Labels { get; set; }
        public PanelProps PanelInfo { get; set; }
        public BatteryReqProps BatteryRequirement { get; set; }
        public BatteryCalculationProps BatteryCalculation { get; set; }
        public OverallBatteryUsageProps OverallBatteryUsage { get; set; }
        public List<LoopDetailsProps> LoopDetails { get; set; }
        /// <summary>
        /// Holds LoopDetailsInspireProps, which extend the LoopDetailsProps columns with cable,
        /// protocol and isolator data.
        /// </summary>
        public List<LoopDetailsInspireProps> LoopDetailsInspire { get; set; }
        public PanelComponentProps PanelComponents { get; set; }
        public List<PanelModuleProps> PanelModule { get; set; }
        /// <summary>
        /// PMBMain, PMBAux1 and PMBAux2 share one row type, AuxCircuitsProps, and each row can
        /// carry device detail through AuxDetailed.
        /// </summary>
        public List<AuxCircuitsProps> PMBMain { get; set; }
        public List<AuxCircuitsProps> PMBAux1 { get; set; }
        public List<AuxCircuitsProps> PMBAux2 { get; set; }
        public List<NacDataProps> NacData { get; set; }
        public List<BatterySharingProps> BatterySharingData { get; set; }
        /// <summary>
        /// Each entry groups one loop's devices under a string LoopId.
        /// </summary>
        public List<LoopSelectionTemp> LoopDevicesSelection { get; set; }
    }
}
