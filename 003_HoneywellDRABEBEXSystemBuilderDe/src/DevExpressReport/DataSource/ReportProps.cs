/*
 * Section and row types for the battery report data source. BatteryDataSourceModel holds one
 * instance of each section type and lists of the row types. Every member is a plain settable
 * property with no validation, so units and formats are set only by the code that fills them. Some
 * quantities appear twice, once as a number for arithmetic or charts and once as a preformatted
 * display string, for example MAConsumed and MAConsumedStr, or SpareCapacity and SpareCapacityStr.
 * The nested types AuxDetailed, AuxDeviceData, LdmProps and LoopDevice carry the detail under a
 * row, and they are null unless assigned.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource
{
    /// <summary>
    /// Panel header section. Status and DisplayStatus are separate strings, so a state value and
    /// the text shown for it can differ.
    /// </summary>
    public class PanelProps
    {
        public string PanelType { get; set; }
        public string PanelName { get; set; }
        public int NoOfLoops { get; set; }
        public int NoOfDevices { get; set; }
        public int NoOfSlots { get; set; }
        public int AvailableSlots { get; set; }
        public string Status { get; set; }
        public string DisplayStatus { get; set; }
    }

    /// <summary>
    /// Requirement summary. RequiredCapacity is a string here but a float in
    /// BatteryCalculationProps, so the displayed text and the computed number live in separate
    /// fields.
    /// </summary>
    public class BatteryReqProps
    {
        public int NormalBattery { get; set; }
        public int AlarmsBattery { get; set; }
        public string SuggestedBatteryName { get; set; }
        public float SuggestedBatteryCapacity { get; set; }
        public string RequiredCapacity { get; set; }
        public string SuggestedBattBox { get; set; }
    }

    /// <summary>
    /// The calculation steps use mixed types: double for the load currents and the standby
    /// capacity, float from the alarm capacity onward, and int for whole hours and minutes. The
    /// alarm backup time is held both as string hours and as int minutes.
    /// </summary>
    public class BatteryCalculationProps
    {
        public double StandByLoadCurrentInAh { get; set; }
        public int NormalOperationInHours { get; set; }
        public double BatteryCapacityRequiredInStandBy { get; set; }
        public double AlarmLoadCurrentInAh { get; set; }
        public string BackupTimeAlarmOperationInHours { get; set; }
        public int BackupTimeAlarmOperationInMins { get; set; }
        public float BatteryCapacityRequiredInAlarm { get; set; }
        public float TotalCurrentLoad { get; set; }
        public float DeratingFactor { get; set; }
        public float SpareCapacity { get; set; }
        public float RequiredCapacity { get; set; }
        public string SpareCapacityStr { get; set; }
    }

    /// <summary>
    /// Overall usage section. It shares the Color, Value, MAConsumed and ProgressPercentage shape
    /// with the loop rows and PanelComponentProps, and adds a total capacity and SumOfPercentage.
    /// </summary>
    public class OverallBatteryUsageProps
    {
        public float OverallCapacityinAH { get; set; }
        public string Color { get; set; }
        public double Value { get; set; }
        public string MAConsumed { get; set; }
        public double ProgressPercentage { get; set; }
        public double SumOfPercentage { get; set; }
    }

    /// <summary>
    /// One row per loop. NoOfDevices is a float even though it counts devices, and MAConsumed has a
    /// string twin, MAConsumedStr, for display.
    /// </summary>
    public class LoopDetailsProps
    {
        public int LoopNumber { get; set; }
        public string LoopHeading { get; set; }
        public float NoOfDevices { get; set; }
        public string Color { get; set; }
        public double Value { get; set; }
        public double MAConsumed { get; set; }
        public string MAConsumedStr { get; set; }
        public double LoopPercentage { get; set; }
        public double ProgressPercentage { get; set; }
        public LoopLabels LoopLabels { get; set; }
    }

    /// <summary>
    /// Inherits every loop column and adds cable, resistance, protocol and distance data.
    /// QuantityOfIsolators and NoOfIsolators are two separate ints, so each is filled on its own.
    /// </summary>
    public class LoopDetailsInspireProps : LoopDetailsProps
    {
        public int QuantityOfIsolators { get; set; }
        public int QuantityOfRemoteLEDs { get; set; }
        public string CableType { get; set; }
        public float CableLength { get; set; }
        public float MaxResistance { get; set; }
        public string Protocol { get; set; }
        public float MaxCommsDistanceToLoadForSpurWire { get; set; }
        public int NoOfIsolators { get; set; }
    }

    /// <summary>
    /// Panel circuit section with the same bar-like fields as the loop rows, plus a circuit count.
    /// </summary>
    public class PanelComponentProps
    {
        public int PanelCktCount { get; set; }
        public string Color { get; set; }
        public double Value { get; set; }
        public string MAConsumed { get; set; }
        public double ProgressPercentage { get; set; }
    }

    /// <summary>
    /// QuiescentCurrent and AlarmCurrent are preformatted strings here, whereas AuxCircuitsProps
    /// keeps Quiescent and Alarm as doubles.
    /// </summary>
    public class PanelModuleProps
    {
        public string PanelModuleName { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public string QuiescentCurrent { get; set; }
        public string AlarmCurrent { get; set; }
        public LoopLabels LoopLabels { get; set; }
    }

    /// <summary>
    /// A circuit row. IsNac marks its kind beside the free-text Type, and AuxDetailed is optional
    /// and null unless set.
    /// </summary>
    public class AuxCircuitsProps
    {
        public string Name { get; set; }
        public bool IsNac { get; set; }
        public string Type { get; set; }
        public double Quiescent { get; set; }
        public double Alarm { get; set; }
        public AuxDetailed AuxDetailed { get; set; }
    }

    /// <summary>
    /// Detail under one circuit: a device name plus separate device and LDM lists, either of which
    /// may be null.
    /// </summary>
    public class AuxDetailed
    {
        public string DeviceName { get; set; }
        public List<AuxDeviceData> DeviceList { get; set; }
        public List<LdmProps> LdmList { get; set; }
    }

    /// <summary>
    /// Lower-case property names as they stand. Alarm and quiescent arrive as strings, while
    /// quantity is an int.
    /// </summary>
    public class AuxDeviceData
    {
        public int quantity { get; set; }
        public string displayName { get; set; }
        public string alarm { get; set; }
        public string quiescent { get; set; }
    }

    /// <summary>
    /// Every count and the current per LED are ints. methodType is free text, and ledVoltageType is
    /// an int code whose values are not defined here.
    /// </summary>
    public class LdmProps
    {
        public string ldmName { get; set; }
        public int ldmQty { get; set; }
        public int currentPerLED { get; set; }
        public int ledVoltageType { get; set; }
        public string methodType { get; set; }
        public int noOfLedsInAlarm { get; set; }
        public int noOfLedsInQuiescent { get; set; }
    }

    /// <summary>
    /// NACAlaram and NACQuiscent are spelled as they stand; report bindings must use these exact
    /// names.
    /// </summary>
    public class NacDataProps
    {
        public string NACName { get; set; }
        public float NACAlaram { get; set; }
        public float NACQuiscent { get; set; }
        public LoopLabels LoopLabels { get; set; }
    }

    /// <summary>
    /// The same shape as NacDataProps, including its spelling, which keeps the two tables parallel.
    /// </summary>
    public class BatterySharingProps
    {
        public string BatterySharingName { get; set; }
        public float BatterySharingAlaram { get; set; }
        public float BatterySharingQuiscent { get; set; }
        public LoopLabels LoopLabels { get; set; }
    }

    public class LoopSelectionTemp
    {
        public string LoopId { get; set; }
        public List<LoopDevice> LoopDevices { get; set; }
    }

    /// <summary>
    /// One device line. Quantity and Impedance are ints, while the currents are floats.
    /// </summary>
    public class LoopDevice
    {
        public string DisplayName { get; set; }
        public string DeviceType { get; set; }
        public int Quantity { get; set; }
        public float Quiescent { get; set; }
        public float Alarms { get; set; }
        public int Impedance { get; set; }
        public LoopLabels LoopLabels { get; set; }
    }
}
