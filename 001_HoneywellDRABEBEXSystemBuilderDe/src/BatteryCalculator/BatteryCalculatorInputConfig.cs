/*
 * Holds the full input for one panel in the battery calculator: panel identity and layout, backup
 * standard and times, loops, NAC, auxiliary, battery-sharing and custom-device loads, default
 * inputs and report options. The class serializes to XML as ExportInputConfig. PanelModules is
 * marked XmlIgnore because XmlSerializer cannot serialize a Dictionary, so its values are lost in
 * XML output and survive only through JSON.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    [XmlType("ExportInputConfig")]
    public class BatteryCalculatorInputConfig
    {
        /// <summary>
        /// SerialNo for Actual Panels Order
        /// </summary>
        public string SerialNo { get; set; }

        #region panelinfo
        public string PanelName { get; set; }
        public int BrandId { get; set; }

        public string PanelVariant { get; set; }

        public int PanelVarID { get; set; }
        public string PanelLabel { get; set; }

        public BackupTimeStandard BackupStandard { get; set; }
        public string BatteryStandard { get; set; }
        public int BackupTimeNormalOperation { get; set; }
        public int BackupTimeAlarmOperation { get; set; }
        public int NumberOfLoops { get; set; }
        public int SlotLayout { get; set; }

        [XmlIgnore]
        public Dictionary<int, int> PanelModules { get; set; }
        #endregion

        #region CustomDevice
        public CustomDeviceCalculationConfig ModuleParameters { get; set; }
        #endregion

        #region CalculationParameter
        public List<CalculationParamter> CalculationParamters { get; set; }
        #endregion

        #region Loops
        public LoopCalculatorViewModel[] LoopsAttached { get; set; }
        #endregion

        #region NAC circuits
        public NACCalculationConfig[] NACCircuitAttached { get; set; }
        #endregion

        #region newAuxCircuits
        /// <summary>
        /// Each list entry is itself an array of circuits, so the circuits arrive in groups rather
        /// than as a flat list; AuxCircuitDetails beside it carries separate float totals.
        /// </summary>
        public List<AuxiliaryCircuit[]> AuxCircuitsAttached { get; set; }
        public AuxCircuitDetails AuxCircuitDetails {  get; set; }
     
        #endregion

        #region Default Input
        public int NoofDefaultNACCircuit { get; set; }
        /// <summary>
        /// These are decimal, while BatteryRequirement keeps DeratingFactor and SpareCapacity as
        /// float, so an explicit cast is needed whenever values pass between the two types.
        /// </summary>
        public decimal DeratingFactor { get; set; }
        public decimal SpareCapacity { get; set; }
        public decimal DefaultBatterySize { get; set; }
        #endregion

        #region BatterySharing Details
        public BatterySharingCalculationConfig[] BatterySharingAttached { get; set; }
        #endregion

        #region CustomDevice Details
        public CustomDeviceCalculationConfig[] CustomDeviceAttached { get; set; }
        #endregion

        #region Default Input
        public int NoofDefaultBatterySharing { get; set; }
        #endregion

        #region SounderCircuits Details
        public bool IsSounderCircuit { get; set; }
        #endregion


        #region Cable Length Limit to 2540mtr
        public bool LimitToVDS2540 { get; set; }
        #endregion
        /// <summary>
        /// Carries only report options (a PDF flag, ReportBy and the project name) and no
        /// calculation inputs.
        /// </summary>
        public ReportHelper ReportHelper { get; set; }
    }
   

    public class ReportHelper { 
        public bool IsPdf { get; set; }
        public string ReportBy { get; set; }
        public string ProjectName { get; set; }
    }
}
