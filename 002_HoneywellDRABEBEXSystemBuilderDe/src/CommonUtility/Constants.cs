/*
 * Holds the shared names, sheet coordinates, validation tables and route fragments that the
 * calculators in this program read. It covers stored-document field names, zero-based row and
 * column indices and A1-style cell addresses for importing and exporting calculator workbooks, and
 * header and field lists for checking sheet rows. It also holds endpoint path fragments for remote
 * file calls. Everything is static, so every value is shared by the whole process. Const members
 * are copied into callers when they compile, while static readonly fields and property-backed
 * values are read at run time. Many dictionaries and lists have public setters or are mutable
 * objects, so reassigning or editing one changes what every later reader sees.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    /// <summary>
    /// Class contains all the constants values used in the calculations
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Constants
    {   
        public const string DocType = "DocType";
        /// <summary>
        /// nameof yields the identifier's own text, so the stored value is "SchemaVersion";
        /// renaming the constant also changes the string written to or matched in documents.
        /// </summary>
        public const string SchemaVersion = nameof(SchemaVersion);
        public const string Entity = nameof(Entity);
        public const string Id = nameof(Id);
        /// <summary>
        /// Built at compile time from two constants into the dotted path "Entity.Id", which
        /// addresses the Id member nested under Entity.
        /// </summary>
        public const string EntityId = Entity + "." + Id;
        public const string ProjectId = nameof(ProjectId);
        public const string ToolName = nameof(ToolName);
        public static readonly string CorsPolicy = "Honeywell System Builder Tools CORS policy";
        public static readonly string SwaggerDocTitle = "Honeywell System Builder Tools REST API";
        public static readonly string ArgumentIsNotAllowed = "Argument is not allowed!";
        public static readonly string CannotConvertTheObject = "Cannot convert the object.";
        public static readonly string fileName = "BatteryCalculationReport.pdf";

       

        //common constants
        public static readonly string FLDefaultBrandName = "FIRELITE";
        public static readonly string SKDefaultBrandName = "SILENTKNIGHT";
        public static readonly string HPPDefaultBrandName = "HPP";
        public static readonly string TrigaFATName = "Triga";
        public static readonly string FikeFATName = "FIKE";
        public static readonly string MorleyDefaultName = "MORLEY";
        public static readonly string FarenhytDefaultName = "FARENHYT";
        /// <summary>
        /// Comparison words are kept as plain text rather than an enum, so any match against them
        /// depends on exact spelling and casing.
        /// </summary>
        public static readonly string GreaterThan = "Greater";
        public static readonly string LesserThan = "Less";
        public static readonly string Equal = "Equal";
        public static readonly string INSPIRE = "INSPIRE";
        public static readonly string Standard1 = "Standard 1";
        public static readonly string NotApplicable = "NA";
        public static readonly string YES = "YES";
        public static readonly string CustomRule = "CustomRule";
        public static readonly string DependentParts = "DependentParts";
        public static readonly string Cabinet = "Cabinet";
        public static readonly string Default = "Default";
        public static readonly string partNoColumn = "Part No";
        public static readonly string Quantity = "Quantity";
        public static readonly string PARTNO = "[PART NO]";
        public static readonly string CurrentDrawn = "Current Drawn";
        public static readonly string AdditionalCabinetRows = "Additional Cabinet Rows";
        public static readonly string InstallSheet = "Install Sheet";
        public static readonly string Description = "Description";
        public static readonly string DataSheet = "Data Sheet";
        public static readonly string NoOfACMButtons = "Number of ACM Buttons";
        public static readonly string NoOfLEDsACM_30 = "Independent LEDs for ACM-30";
        public static readonly string NoOfLEDs = "Number of Independent LEDs";
        public static readonly string NoOfLEDs_LDM = "Independent LEDs for LDM";
        public static readonly string Loops = "Loops";
        public static readonly string NoOfWatts = "No of Watts";
        public static readonly string NetworkType = "No of Watts";
        public static readonly string CustomActionButtons = "Custom Action Buttons";
        public static readonly string NumberofGeneralZones = "Number of General Zones";
        public static readonly string NumberofLogicZones = "Number of Logic Zones";
        public static readonly string AudioRiserMedia = "Audio Riser Media";
        public static readonly string FiberMultimode = "Fiber Multi-mode";
        public static readonly string FiberSinglemode = "Fiber Single-mode";
        public static readonly string WireSinglemode = "Wire & Single-mode";
        public static readonly string wiremultimode = "Wire & Multi-mode";
        public static readonly string FiberSinglemodeMultimode = "Fiber Single-mode & Multi-mode";
        public static readonly string AudioFiberType = "Audio Fiber Type";
        public static readonly string Fiber = "Fiber";
        public static readonly string AudioRiserMediaFiberClass = "Audio Riser Media Fiber Class";
        public static readonly string NoOfLEDs_LDMN16 = "Number of LEDs on Lamp Driver Module";
        public static readonly string Retrofit = "Retrofit from Onyx";
        public static readonly string NoOfWaterReleasingZones = "Water Releasing Zones";
        public static readonly int LDM60 = 60;
        public static readonly int LDM32 = 32;
        public static readonly int Zone250 = 250;
        public static readonly int Zone50 = 50;
        public static readonly string WaterReleasingZones = "Water Releasing Zones";
        public static readonly string NoOfTM8TransmitterandRelayModules = "Number of TM-8 Transmitter and Relay Modules";
        public static readonly string NoOfLEDsACM = "Number of Independent LEDs for ACM-30";
        public static readonly string ReleasingZonesExpansion = "Releasing Zones Expansion";
        public static readonly string GatewayCellular = "Gateway Cellular";

        
        /// <summary>
        /// Backing field for SpecificCableResistance, initialised to 36.5; because it is static and
        /// settable, a value written by one calculation stays in force for every later one until
        /// the process restarts.
        /// </summary>
        private static float SpecificCableResistanceValue = 36.5f;

        /// <summary>
        /// Plain get/set wrapper with no validation and no locking, so concurrent writers simply
        /// overwrite each other.
        /// </summary>
        public static float SpecificCableResistance
        {
            get
            {
                return SpecificCableResistanceValue;
            }
            set
            {
                SpecificCableResistanceValue = value;
            }
        }

        public static readonly string Ancestors = "Ancestors";
        public static readonly string LastUpdate = "LastUpdate";
        public static readonly string ToolCalcutionConfig = "ToolCalcutionConfig";
        /// <summary>
        /// Static field initialisers run in textual order, so LastUpdate on the line above is
        /// already set and this yields "Entity.LastUpdate"; if this line moved above LastUpdate,
        /// the null would concatenate as empty and the result would be "Entity.".
        /// </summary>
        public static readonly string EntityLastUpdate = Entity + "." + LastUpdate;
        public static readonly string DesignToolDocType = "DesignToolConfig";
        public static readonly string DatabaseName = "designTooldata";
        /// <summary>
        /// Lower-case "id" document key, distinct from the capitalised Id used in EntityId.
        /// </summary>
        public static readonly string DocId = "id";
        public static readonly string CustomerPhoto = "CustomerPhoto";
        public static readonly string CompanyLogo = "CompanyLogo";
        // Import Common
        public static readonly int ExcelFirstRowToExport = 4;
        /// <summary>
        /// Zero-based row/column pairs for the calculator sheet's input cells. Read zero-based,
        /// they land on the A1 addresses defined further down: ExcelCalcTypeRow 0 with column 1
        /// gives B1 (CalcModeCell), and ExcelNoOfLoopsRow 2 with column 2 gives C3 (NoOfLoopsCell).
        /// Changing an index without its matching address leaves the two views out of step.
        /// </summary>
        public static readonly int ExcelFirstColumnToExport = 1;
        public static readonly int ExcelCalcTypeRow = 0;
        public static readonly int ExcelCalcTypeColumn = 1;
        public static readonly int ExcelBrandRow = 1;
        public static readonly int ExcelBrandColumn = 1;
        public static readonly int ExcelPanelVariantRow = 2;
        public static readonly int ExcelPanelVariantColumn = 1;
        public static readonly int ExcelNoOfLoopsRow = 2;
        public static readonly int ExcelNoOfLoopsColumn = 2;
        public static readonly int ExcelNoOfDevicesRow = 2;
        public static readonly int ExcelNoOfDevicesColumn = 3;
        /// <summary>
        /// NAC row 0 with ExcelNoOfNACRowColumn 4 gives E1, the same cell as NoOfNACCircuitsCell,
        /// and data-sharing row 0 with column 5 gives F1, the same cell as NoOfDataSharing.
        /// </summary>
        public static readonly int ExcelNoOfNACRow = 0;
        public static readonly int ExcelNoOfSounderRow = 1;
        public static readonly int ExcelDataSharingRow = 0;
        public static readonly int ExcelDataSharingColumn = 5;
        public static readonly int ExcelNoOfNACRowColumn = 4;
        public static readonly int ExcelNoOfSounderColumn = 7;
        public static readonly int ExcelNoOfDetectorsRow = 2;
        public static readonly int ExcelNoOfDetectorsColumn = 4;
        /// <summary>
        /// Row 2 and column 1 read zero-based give B3, the cell the estimation dictionaries below
        /// label "Loop Capacity".
        /// </summary>
        public static readonly int ExcelEstimationLoopCapacityRow = 2;
        public static readonly int ExcelExcelEstimationLoopCapacityColumn = 1;

        /// <summary>
        /// Column indices for values on row 2 of the sheet: DeratingFactorColumn 2 and
        /// SpareCapacityColumn 3 correspond to C2 and D2, the DeratingFactorCell and
        /// SpareCapacityCell addresses.
        /// </summary>
        public static readonly int DeratingFactorColumn = 2;
        public static readonly int SpareCapacityColumn = 3;
        public static readonly int DefaultBatterySizeColumn = 3;
        /// <summary>
        /// Header row index 3 is the fourth sheet row when counted zero-based; the alarm and
        /// standby current pairs point at cells in columns G and H, e.g. row 3 column 6 is G4.
        /// </summary>
        public static readonly int PanelDetailsHeadersRow = 3;
        public static readonly int PanelDisplayNamecolumn = 2;
        public static readonly int DefaultAlarmCurrentRow = 2;
        public static readonly int DefaultAlarmCurrentColumn = 6;
        public static readonly int maxSlcAlarmCurrentRow = 3;
        public static readonly int maxSlcAlarmCurrentColumn = 6;
        public static readonly int maxSlcStandByCurrentRow = 3;
        public static readonly int maxSlcStandByCurrentColumn = 7;
        public static readonly int maxDetectorsWithAlarmCurrentRow = 2;
        public static readonly int maxDetectorsWithAlarmCurrentColumn = 7;
        public static readonly int DBDataSharingColumn = 5;

        //Keys
        public static readonly string PanelModulesKey = "Panel Module";
        /// <summary>
        /// Category labels compared as exact strings, so spacing and hyphenation must match the
        /// source data character for character.
        /// </summary>
        public static readonly string DeviceDetectorKey = "Loop Device - Detector";
        public static readonly string DeviceModulesKey = "Loop Device - Module";
        public static readonly string AuxiliaryDeviceKey = "Auxiliary Device";
        public static readonly string IntelligentBase = "Loop Device - Intelligent Base";
        public static readonly string SounderIntelligentBase = "Loop Device- Sounder/Intelligent Base";

        //Battery Calc constant string
        public static readonly string SimpleCalculation = "Simple Calculation";
        /// <summary>
        /// Calculator sheet header block: labels sit in column A and their values in column B on
        /// rows 1 to 3, with further numeric inputs to the right in columns C to F.
        /// </summary>
        public static readonly string CalcModeHeader = "Calculator Mode";
        public static readonly string BrandHeader = "Brand";
        public static readonly string PanelVariantHeader = "Panel Variant";
        public static readonly string BatteryCalcType = "Battery";
        public static readonly string VoltageCalcType = "Voltage";
        public static readonly string CalcModeHeaderCell = "A1";
        public static readonly string CalcModeCell = "B1";
        public static readonly string BrandHeaderCell = "A2";
        public static readonly string BrandCell = "B2";
        public static readonly string PanelVariantHeaderCell = "A3";
        public static readonly string PanelVariantCell = "B3";
        public static readonly string NoOfLoopsCell = "C3";
        public static readonly string NoOfDevicesCell = "D3";
        public static readonly string NoOfDetectorsCell = "E3";
        public static readonly string NoOfNACCircuitsCell = "E1";
        public static readonly string DeratingFactorCell = "C2";
        public static readonly string SpareCapacityCell = "D2";
        public static readonly string DefaultBatterySizeCell = "D1";
        /// <summary>
        /// Row 1 with column 4 gives E2, the cell that the requiredFields and numericFields tables
        /// below list as "Battery Sharing".
        /// </summary>
        public static readonly int ExcelNoOfBatterySharingRow = 1;
        public static readonly string NoOfDataSharing = "F1";
        public static readonly int ExcelNoOfBatterySharingColumn = 4;
        public static readonly int NoofDefaultBatterySharing = 3;

        /// <summary>
        /// Returns the private array itself rather than a copy, so a caller assigning to an element
        /// changes the mode list for the whole process.
        /// </summary>
        public static string[] calculationModes
        {
            get
            {
                return calcModes;
            }
        }
        /// <summary>
        /// Seven display labels. Each lower-cased label equals one of the mode constants below,
        /// e.g. "Voltage Drop" becomes "voltage drop" and "dB Loss" becomes "db loss". A label
        /// added here therefore needs a matching lower-case constant if callers compare that way.
        /// </summary>
        private static readonly string[] calcModes = { "Battery", "Voltage Drop", "dB Loss", "Estimation", "Configurator", "SBUS", "VAD" };
        /// <summary>
        /// Row 1 with column 8 gives I2, and ExcelMaxCurrentColumn 9 is column J.
        /// </summary>
        public static readonly int ExcelNoOfSlotsRow = 1;
        public static readonly int ExcelNoOfSlotsColumn = 8;
        public static readonly int ExcelMaxCurrentColumn = 9;
        /// <summary>
        /// Ends in a space, so appending a number such as 2 gives "NAC Circuit 2";
        /// sounderCircuitName below follows the same pattern.
        /// </summary>
        public static readonly string nacCircuitName = "NAC Circuit ";
        public static readonly string bsName = "Battery Sharing ";
        public const string batteryCalcMode = "battery";
        public const string voltageDropMode = "voltage drop";
        public const string dbLossCalcMode = "db loss";
        public const string estimationCalcMode = "estimation";
        public const string ConfiguratorCalcMode = "configurator";
        public const string SBUSCalcMode = "sbus";
        /// <summary>
        /// Starts with a backslash, so plain concatenation onto a directory path without a trailing
        /// separator yields a Windows-style subfolder path.
        /// </summary>
        public const string estimationfolder = "\\EstimationCalculator";
        public const string SensorColName = "TOTALSENSORSLIMIT";
        public const string ModuleColName = "TOTALMODULESLIMIT";
        public const string SensorAndModuleColName = "TOTALSENSORSANDMODULESLIMIT";
        public const string AmplifierColName = "TOTALAMPLIFIERSLIMIT";
        public const string LoopsColName = "TOTALLOOPSLIMIT";
        /// <summary>
        /// Five-decimal approximation that differs from Math.PI by about 2.7e-6, so results
        /// computed with it will not match results computed with Math.PI exactly.
        /// </summary>
        public const double PI = 3.14159;
        /// <summary>
        /// Right and straight angles expressed in degrees, not radians.
        /// </summary>
        public const int Angle90 = 90;
        public const int Angle180 = 180;
        public const string VAD = "vad";
        public const string KACFATName = "KAC";
        public static readonly string sounderCircuitName = "Sounder Circuit ";

        /// <summary>
        /// Maps A1 cell addresses to the label used when that cell is missing; it mixes header
        /// cells (A2, A3) with value cells (B2, B3, C3 to E3, C2, D2, E1, E2). Collection
        /// initialisers call Add, so a duplicate key would throw during static initialisation and
        /// make the whole class unusable; that rule holds for every dictionary here.
        /// </summary>
        public static Dictionary<string, string> requiredFields { get; set; } = new Dictionary<string, string>
    {
        { BrandHeaderCell, "Brand header" },
        { "B2", BrandHeader },
        { PanelVariantHeaderCell, "Panel Variant header" },
        { PanelVariantCell, PanelVariantHeader },
        { NoOfLoopsCell, "No Of Loops" },
        { NoOfNACCircuitsCell, "NAC Circuits" },
        { "E2", "Battery Sharing" },
        { NoOfDevicesCell, "No Of Devices" },
        { NoOfDetectorsCell, "No Of Detectors" },
        { DeratingFactorCell, "Derating Factor" },
        { SpareCapacityCell, "Spare Capacity" }
    };

        /// <summary>
        /// Each key here also appears in requiredFields, so a cell checked as numeric is always one
        /// that must be present as well.
        /// </summary>
        public static Dictionary<string, string> numericFields { get; set; } = new Dictionary<string, string>
    {
        { NoOfLoopsCell, "No Of Loops" },
        { NoOfDevicesCell, "No Of Devices" },
        { NoOfDetectorsCell, "No Of Detectors" },
        { DeratingFactorCell, "Derating Factor" },
        { SpareCapacityCell, "Spare Capacity" } ,
        { NoOfNACCircuitsCell, "NAC Circuits" },
        { "E2", "Battery Sharing" }
    };
        /// <summary>
        /// Pairs each header cell with the exact header text expected there, e.g. A2 expects
        /// "Brand" and A3 expects "Panel Variant".
        /// </summary>
        public static Dictionary<string, string> dataFields { get; set; } = new Dictionary<string, string>
    {
        { BrandHeaderCell, BrandHeader },
        { PanelVariantHeaderCell, PanelVariantHeader }
    };

        //VoltageDrop Constant
        public static List<string> panelVariantFloatFields { get; set; } = new List<string> {
        "NormalCurrent",
        "AlarmCurrent"
        };
        /// <summary>
        /// Property-style keys that line up by position with panelVariantHeaders below; both lists
        /// have five entries, so index 2 pairs "DisplayName" with "Display Name".
        /// </summary>
        public static List<string> panelVariantRequiredFields { get; set; } = new List<string> {
        "HardwareType",
        "DeviceType",
        "DisplayName",
        "NormalCurrent",
        "AlarmCurrent"
        };
        public static List<string> panelVariantHeaders { get; set; } = new List<string> {
        "Hardware Type",
        "Device Type",
        "Display Name",
        "Normal Current (mA)",
        "Alarm Current (mA)"
        };
        /// <summary>
        /// Settable wrapper over the sheet name, which is declared after it; the property reads the
        /// field at call time, so declaration order does not matter here.
        /// </summary>
        public static string PowerSupplySheetName
        {
            get
            {
                return PowerSupplySheet;
            }
            set
            {
                PowerSupplySheet = value;
            }
        }
        private static string PowerSupplySheet = "Power Supply";
        public static readonly int PowerSupplyFirstRowToExport = 4;
        public static readonly int PowerSupplyFirstColumnToExport = 1;


        // Panel Module Sheet
        public static readonly int BrandId = 1;
        public static readonly int PanelId = 0;
        public static readonly int ModuleId = 0;
        public static readonly int AuxiliaryId = 0;
        public static readonly int PowerSupplyId = 0;
        public static readonly int SimpleCalculationId = 1;
        public static readonly string commonPathForFiles = "D:\\872systembulderttools_uploadupdatedb\\Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Server\\bin\\Debug\\netcoreapp3.1\\TemporaryExcelFiles";
        public static readonly int PanelModulesQuantity = 0;
        public static readonly int DeviceFirstSequenceNumber = 1;
        public static readonly int FirstDeviceDistance = 0;
        /// <summary>
        /// Upper bound of 999 for panel module entries; the check that applies it is made by
        /// callers.
        /// </summary>
        public static readonly int PanelModulesMaxLimitation = 999;

        //Common With Battery
        public static readonly int PowerSupplyHeadersRow = 3;
        /// <summary>
        /// The power-supply sheet reuses the brand header block in rows 1 and 2 but puts its own
        /// section header in A3.
        /// </summary>
        public static Dictionary<string, string> voltageDropRequiredFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader },
            { "A3", "Power Supply header" }
        };
        public static Dictionary<string, string> voltageDropDataFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, BrandHeader },
            { "A3", "Power Supply" },
            { "B3", "" }
        };

        /// <summary>
        /// Float and integer fields are subsets of powerSupplyRequiredFields; together they cover
        /// every required field except PowerSourceModel and WireClass, which stay text.
        /// </summary>
        public static List<string> powerSupplyFloatFields { get; set; } = new List<string> {
        "NominalVoltage",
        "PowerSourceMaxCurrent",
        "CircuitCurrent",
        "MinimumDeviceVoltage"
        };
        public static List<string> powerSupplyIntegerFields { get; set; } = new List<string> {
        "NoOfCircuits"
        };
        /// <summary>
        /// Seven required keys matching, in order, the second to eighth entries of
        /// powerSupplyHeaders; the first header, "Power Source Name", has no required counterpart.
        /// </summary>
        public static List<string> powerSupplyRequiredFields { get; set; } = new List<string> {
        "PowerSourceModel",
        "NoOfCircuits",
        "WireClass",
        "NominalVoltage",
        "PowerSourceMaxCurrent",
        "CircuitCurrent",
        "MinimumDeviceVoltage"
        };
        /// <summary>
        /// Twenty-two columns: eight descriptive ones, then two runs of seven with the same numeric
        /// suffixes (15 to 185), one run per family, so the two runs must stay the same length and
        /// order.
        /// </summary>
        public static List<string> powerSupplyHeaders { get; set; } = new List<string> {
        "Power Source Name",
        "Power Source Model",
        "No of circuits",
        "Wire Class",
        "Nominal Voltage",
        "Power Source Max Current(Amp)",
        "Circuit Current(Amps)",
        "Minimum Device Voltage(Volts)",
        "LED1Cap 15",
        "LED1Cap 30",
        "LED1Cap 75",
        "LED1Cap 95",
        "LED1Cap 110",
        "LED1Cap 135",
        "LED1Cap 185",
        "Xenon 15",
        "Xenon 30",
        "Xenon 75",
        "Xenon 95",
        "Xenon 110",
        "Xenon 135",
        "Xenon 185"
        };
        /// <summary>
        /// Allowed wire class values, checked as exact strings "A" and "B".
        /// </summary>
        public static List<string> WireClass { get; set; } = new List<string> {
        "A","B"
        };

        /// <summary>
        /// As a multiplier it adds ten percent, e.g. 2.0 times 1.1 gives 2.2.
        /// </summary>
        public static readonly double SafetyFactor = 1.1;
        public static readonly int DeviceSettingHeadersRow = 2;
        public static readonly int dBLossDeviceSettingHeadersRow = 2;
        public static readonly int DeviceId = 0;
        public static readonly int DeviceTypeId = 1;
        public static readonly int DeviceSettingsFirstRowToExport = 3;
        public static readonly int DeviceSettingsFirstColumnToExport = 1;
        public static readonly int dBLossDeviceSettingsFirstRowToExport = 3;
        public static readonly int dBLossDeviceSettingsFirstColumnToExport = 1;
        /// <summary>
        /// Same content as the next dictionary but a separate instance, so editing one leaves the
        /// other unchanged; the required-field pair below works the same way.
        /// </summary>
        public static Dictionary<string, string> voltageDropDeviceDataFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Device Settings" },
            { "B2", "" }
        };
        public static Dictionary<string, string> dBLossvoltageDropDeviceDataFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Device Settings" },
            { "B2", "" }
        };
        public static Dictionary<string, string> voltageDropDeviceSettingRequiredField { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Device Settings" }
        };

        public static Dictionary<string, string> dBLossDeviceSettingRequiredField { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Device Settings" }
        };
        /// <summary>
        /// The keys are in property form and the headers below are in display form, so
        /// "DeviceType/Model" corresponds to "Device Type/Model".
        /// </summary>
        public static List<string> deviceSettingRequiredFields { get; set; } = new List<string> {
        "DeviceType/Model",
        "CurrentDraw"
        };

        public static List<string> dBLossdeviceSettingRequiredFields { get; set; } = new List<string> {
        "DeviceType",
        "DevicedBRating",
        "Watts"
        };
        /// <summary>
        /// Eight display columns; the two flag columns at the end correspond to the two families in
        /// the power-supply header runs.
        /// </summary>
        public static List<string> deviceSettingHeaders { get; set; } = new List<string> {
        "Device Type/Model",
        "Candela",
        "Volume",
        "Pattern",
        "Tone",
        "CurrentDraw",
        "IsLed1Cap",
        "IsXenon"
        };
        public static List<string> dBLossdeviceSettingHeaders { get; set; } = new List<string> {
        "Device Type",
        "Watts",
        "Device dB Rating (in dB)"
        };

        //Calc common For dB and devices
        public static List<string> dBLossCalcFloatFields { get; set; } = new List<string> {
        "DevicedBRating",
        "Watts"
        };

        public static List<string> Volume { get; set; } = new List<string>
        {
        "High",
        "Low",
        "Medium",
        ""
        };
        //battery calc constants
        public static readonly int batteryDetailsHeadersRow = 2;
        public static readonly int BatteryId = 0;
        public static readonly int BatteryDetailsFirstRowToExport = 3;
        public static readonly int BatteryDetailsFirstColumnToExport = 1;
        /// <summary>
        /// Settable wrapper over BatterySizesSheet, declared two lines below; since the property
        /// reads it at call time, the order is harmless.
        /// </summary>
        public static string BatterySizesSheetName
        {
            get
            {
                return BatterySizesSheet;
            }
            set
            {
                BatterySizesSheet = value;
            }
        }
        /// <summary>
        /// Composite format string: string.Format with "X" gives "Resources/X/BatteryDetail.json".
        /// The amplifier path further down takes two arguments, so "X" and "Y" give
        /// "Resources/X/Amplifier_Y.json".
        /// </summary>
        public static readonly string BatteryDetailResourceFilePath = "Resources/{0}/BatteryDetail.json";
        private static string BatterySizesSheet = "BatterySizes";
        /// <summary>
        /// Header row 3 in columns A to C carries the three batterySizeHeaders;
        /// batteryDetailsHeadersRow 2 names the same row when counted zero-based.
        /// </summary>
        public static Dictionary<string, string> batteryDetailRequiredField { get; set; } = new Dictionary<string, string>
    {
        { BrandHeaderCell, "Battery Sizes" },
        { "A3", "Battery Name" },
        { "B3", "Voltage (in V)" },
        { "C3", "Battery Size (in Ah)" }
    };
        public static Dictionary<string, string> batteryDetailDataFields { get; set; } = new Dictionary<string, string>
    {
        { BrandHeaderCell, "Battery Sizes" },
        { "B2", "" }
    };
        public static List<string> batterySizeHeaders { get; set; } = new List<string> {
        "Battery Name",
        "Voltage (in V)",
        "Battery Size (in Ah)"
        };
        public static List<string> batterySizeRequiredFields { get; set; } = new List<string>
    {
        "BatteryName",
        "Voltage",
        "BatterySize"
    };

        /// <summary>
        /// Both float fields also appear in batterySizeRequiredFields; BatteryName is the only
        /// required field left as text.
        /// </summary>
        public static List<string> batterySizeFloatFields { get; set; } = new List<string>
    {
        "Voltage",
        "BatterySize"
    };
        public static readonly string BATTERY_NOT_AVAILABLE = "Not Available";

        //Amplifier constants
        public static readonly string amplifierFilePath = "Resources/{0}/Amplifier_{1}.json";
        public static readonly int AmplifiersFirstRowToExport = 4;
        public static readonly int AmplifiersFirstColumnToExport = 1;
        public static readonly int AmplifiersId = 0;
        public static readonly int AmplifierHeadersRow = 3;

        public static string AmplifierSheetName
        {
            get
            {
                return amplifierSheet;
            }
            set
            {
                amplifierSheet = value;
            }
        }
        private static string amplifierSheet = "Amplifiers";

        /// <summary>
        /// Same layout as the power-supply sheet: brand block in rows 1 and 2 and an "Amplifiers
        /// header" label in A3.
        /// </summary>
        public static Dictionary<string, string> dBLossCalcAmplifiersRequiredFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader },
            { "A3", "Amplifiers header" }
        };
        public static Dictionary<string, string> amplifiersDataFields { get; set; } = new Dictionary<string, string>
        {
            { BrandHeaderCell, BrandHeader },
            { "A3", "Amplifiers" },
            { "B3", "" }
        };
        public static List<string> amplifierHeaders { get; set; } = new List<string> {
        "Amplifier Name",
        "Amplifier Model",
        "No of circuits",
        "Wire Class",
        "System Voltage",
        "System Wattage(in Watts)",
        "Circuit wattage(in Watts)",
        "Maximum dB Loss(in dB)"
        };
        /// <summary>
        /// Seven required keys matching, in order, the second to eighth amplifierHeaders entries;
        /// "Amplifier Name" has no required counterpart.
        /// </summary>
        public static List<string> amplifierRequiredFields { get; set; } = new List<string> {
        "AmplifierModel",
        "NoOfCircuits",
        "WireClass",
        "SystemVoltage",
        "SystemWattage",
       "CircuitWattage",
       "MaximumdBLoss"
        };

        /// <summary>
        /// Four float fields plus the one integer field are all required; AmplifierModel and
        /// WireClass remain text.
        /// </summary>
        public static List<string> amplifierFloatFields { get; set; } = new List<string> {
        "SystemVoltage",
        "SystemWattage",
       "CircuitWattage",
       "MaximumdBLoss"
        };
        public static List<string> amplifierIntegerFields { get; set; } = new List<string> {
        "NoOfCircuits"
        };

        /// <summary>
        /// Calculator
        /// </summary>
        public static ImmutableArray<double> DirectAmbientValuesWallMounted { get; set; } = ImmutableArray.Create(5.2,4.4, 3.2, 2.3, 1.8, 1.3, 1d, 0.7);
        /// <summary>
        /// Each of the four ambient tables holds eight values that decrease from first to last, so
        /// callers index them by position. ImmutableArray cannot be changed in place, but its
        /// public setter lets a caller swap in a whole new table of any length.
        /// </summary>
        public static ImmutableArray<double> InDirectAmbientValuesWallMounted { get; set; } = ImmutableArray.Create(1.8, 1.7, 1.4, 1.2, 1d, 0.9, 0.7, 0.6);

        public static ImmutableArray<double> DirectAmbientValuesCeilingMounted { get; set; } = ImmutableArray.Create(2.8, 2.4, 1.9, 1.4, 1.1, 0.9, 0.7, 0.5);
        public static ImmutableArray<double> InDirectAmbientValuesCeilingMounted { get; set; } = ImmutableArray.Create(1.3, 1.2, 1d, 0.8, 0.6, 0.5, 0.4, 0.3);

        /// <summary>
        /// All four are zero and readonly, so they can serve only as starting values, never as
        /// running totals.
        /// </summary>
        public static readonly int accumlateddBLoss = 0;
        public static readonly int circuitdBLoss = 0;
        public static readonly int circuitWattage = 0;
        public static readonly float amplifierWatts = 0;

        //Estimation Constants
        public static readonly int ExcelEstimationLoopSupportRow = 0;
        /// <summary>
        /// Read zero-based, loop support row 0 column 2 is C1, voice controller row 1 column 2 is
        /// C2, and loop card row 2 column 2 is C3.
        /// </summary>
        public static readonly int ExcelEstimationLoopSupportColumn = 2;
        public static readonly int ExcelEstimationLoopCardRow = 2;
        public static readonly int ExcelEstimationLoopCardColumn = 2;
        public static readonly int ExcelEstimationVoiceControllerRow = 1;
        public static readonly int ExcelEstimationVoiceControllerColumn = 2;
        public static readonly string SensorsKey = "Sensors";
        public static readonly string ModulesKey = "Modules";
        public static readonly string NotificationsKey = "Notification";
        public static readonly string AnnuciatorsKey = "Annunciators";
        public static readonly string StrobeKey = "Strobe";
        public static readonly string HornKey = "Horn";
        public static readonly string SpeakerKey = "Speaker";
        public static readonly string SounderKey = "Sounder";
        public static readonly string ChimeKey = "Chime";
        public static readonly string HornStrobeKey = "Horn Strobe";
        public static readonly string SpeakerStrobeKey = "Speaker Strobe";
        public static readonly string ChimeStrobeKey = "Chime Strobe";

        public static readonly int loopCapacity = 159;
        public static readonly int loopSupported = 10;
        public static readonly int voiceController = 32;
        public static readonly int avgNoCircuitsInSpeakers = 25;
        public static readonly int avgNoCircuitsInNac = 15;
        public static readonly int loopCard = 4;
        public static readonly string MicrophonesKey = "Microphones";
        public static readonly string PeripheralsKey = "Peripherals";

        /// <summary>
        /// Private backing for EstimationCalcRequiredFieldsValues; it shares the brand block and
        /// adds the loop-capacity header and value in A3 and B3.
        /// </summary>
        private static Dictionary<string, string> estimationCalcReqFieldsValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader },
            { "A3", "Loop Capacity Header" },
            { "B3", "Loop Capacity" }
        };
        private static Dictionary<string, string> estimationCalcDataFieldsValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, BrandHeader },
            { "A3", "Loop Capacity" }
        };

        /// <summary>
        /// The setter replaces the whole dictionary reference, and the getter hands out the live
        /// instance, so edits through it affect every other reader.
        /// </summary>
        public static Dictionary<string, string> EstimationCalcRequiredFieldsValues
        {
            get
            {
                return estimationCalcReqFieldsValues;
            }
            set
            {
                estimationCalcReqFieldsValues = value;
            }
        }

        public static Dictionary<string, string> EstimationCalcDataFieldsValues
        {
            get
            {
                return estimationCalcDataFieldsValues;
            }
            set
            {
                estimationCalcDataFieldsValues = value;
            }
        }

        /// <summary>
        /// Relative path with a Windows separator, resolved against the process's current directory
        /// when opened.
        /// </summary>
        public static string SampleInValidDataTemplateFilePath { get; set; } = "TestData\\TestFile.txt";
        public static string InvalidDataContentDisposition { get; set; } = "Content Disposition";

        //Configurator constants
        /// <summary>
        /// Configurator Constants
        /// </summary>
        private static Dictionary<string, string> ConfiguratorCalcReqFieldsValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader },
            { "A3", "Panel Variant header" },
            { "B3", "Panel Variant" },
            { "A4", "Loop Capacity Header" },
            { "B4", "Loop Capacity" }
        };
        /// <summary>
        /// The configurator layout pushes loop capacity down to row 4 because the panel variant
        /// occupies row 3, unlike the estimation layout.
        /// </summary>
        private static Dictionary<string, string> configuratorCalcDataFieldsValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, BrandHeader },
            { "A3", "Panel Variant" },
            { "A4", "Loop Capacity" }
        };

        public static Dictionary<string, string> ConfiguratorCalcRequiredFieldsValues
        {
            get
            {
                return ConfiguratorCalcReqFieldsValues;
            }
            set
            {
                ConfiguratorCalcReqFieldsValues = value;
            }
        }

        public static Dictionary<string, string> ConfiguratorCalcDataFieldsValues
        {
            get
            {
                return configuratorCalcDataFieldsValues;
            }
            set
            {
                configuratorCalcDataFieldsValues = value;
            }
        }

        //SBUS constants
        public static readonly Dictionary<string, string> SBUSCalcReqFieldValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader },
            { "A3", "Panel Variant header"},
            { "B3", "Panel Variant" }
        };
        /// <summary>
        /// Being readonly stops the field from being reassigned, but Add and Remove on its contents
        /// are still allowed.
        /// </summary>
        public static readonly Dictionary<string, string> SBUSCalcDataFieldsValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, BrandHeader },
            { "A3", "Panel Variant" }
        };

        //VAD constants
        public static Dictionary<string, string> VADSelectionFieldValues = new Dictionary<string, string>
        {
            { BrandHeaderCell, "Brand header" },
            { "B2", BrandHeader }
        };
        /// <summary>
        /// Logical connector words matched as upper-case text.
        /// </summary>
        public static readonly string AndConnector = "AND";
        public static readonly string OrConnector = "OR";
        public static readonly string SpecialPanelMainGWFCI = "ILI-MB-E3";
        public static readonly string SupportedPanelGWFCI = "ILI-S-E3";
        public static readonly string CharacterAnnunciator100 = "100 Character Annunciator Quantity";
        public static readonly string CharacterAnnunciator80 = "80 Character Annunciator Quantity";
        public static readonly string SerialParallelPrinterModule = "Serial/Parallel/Printer Module Quantity";
        public static readonly string LEDDriverModule = "LED Driver Module Quantity";
        public static readonly string RelayModule = "Relay Module Quantity";
        /// <summary>
        /// Relative route segments with no leading slash; the version prefix varies in case between
        /// entries and is sent exactly as written.
        /// </summary>
        public static readonly string CloudGetListByDBandToolVersion = "GetListByBrandDbTypeToolVersion";
        public static readonly string GetDowngradeFiles = "v3/DownloadFiles";
        public static readonly string CloudGetListByBrand = "V3/GetListByBrand";
        public static readonly string GetCloudFiles = "V2/GetListByBrand";
        public static readonly string CloudDownloadFiles = "v3/DownloadFiles";
        public static readonly string FileCloudUploadAPI = "UploadFileToBlob";
        public static readonly string FileCloudUploadAPIV3 = "V3/UploadFileToBlob";
        public static readonly string GetAllList = "GetAllList";
        /// <summary>
        /// Used together, these form the standard bearer-token header "Authorization: Bearer
        /// &lt;token&gt;".
        /// </summary>
        public static readonly string TokenType = "Authorization";
        public static readonly string TokenName = "Bearer";
        public static readonly string ToolUsabilityInsert = "InsertUpdateDrabebexUsabilityMatrix";
        public static readonly string FileUploadDeviceSetting = "v4/UploadDeviceSettingFileToBlob";
        public static readonly string GetDeviceSettingUpdates = "GetDeviceSettingFileVersions";
        public static readonly string DownloadDeviceSettingFiles = "v4/DownloadDeviceSettingFiles";

        /// <summary>
        /// Numeric brand identifiers compared against stored ids, so they must match the ids in the
        /// data source.
        /// </summary>
        public static readonly int BrandId_NotifierEN = 13;
        public static readonly string PanelVariant_Inspire = "Inspire";
        public static readonly string PanelVariant_InspireE15 = "InspireE15";
        public static readonly int NotifierUL = 1;
        public static readonly int XtrailsBrandId = 20;

    }
}
