/*
 * Turns uploaded calculator Excel workbooks, read with Syncfusion XlsIO, into calculator entity
 * objects. A file path is opened as a workbook, its headers are checked, and the calculator type
 * and brand are read from fixed cells on the first worksheet. After validation, a switch on the
 * type hands the workbook to one extractor per calculator. Each extractor walks the worksheets,
 * exports rows into typed lists and numbers the items from per-list counters seeded by constants.
 * ExtractDeviceSettingData takes an already opened workbook and handles only the voltage drop and
 * dB loss device-setting sheets.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Validation;
using Syncfusion.XlsIO;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using System.IO;
using System.Threading;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using BaseCalculator = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BaseCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ExcelDataExtraction
{
    /// <summary>
    /// Each public method opens or receives its own workbook, so no workbook data is carried from
    /// one call to the next.
    /// </summary>
    public class DataExtractionFactory : IDataExtractionFactory
    {
        private readonly object AccessLockObject = new object();

        #region Public Methods

        /// <summary>
        /// Get GetBaseCalculatorData by FilePath
        /// </summary>
        /// <param name="filePath"></param>
        public BaseCalculator GetBaseCalculatorData(string filePath)
        {
            // Stays null only if opening or extraction throws, in which case the exception leaves
            // the method and nothing is returned.
            BaseCalculator calculatorData = null;

            using ExcelEngine excelEngine = new ExcelEngine();
            // FileMode.Open requires the file to exist; a missing file throws
            // FileNotFoundException before any workbook is created.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                // The workbook is read from the stream, which is closed at the end of this block,
                // while the engine stays alive until the method returns.
                var remoteWorkbook = excelEngine.Excel.Workbooks.Open(fileStream);
                // Only brand and calculator type are returned here, not the sheet contents; see
                // GetUploadedExcelSheetData for the full conversion.
                calculatorData = ExtractDataFromWorkBook(remoteWorkbook);
            }

            return calculatorData;
        }

        /// <summary>
        /// Get Uploaded Excel Sheet Data and Convert (Battery/DBLoss/Power) Sheet Data
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public BaseCalculator GetUploadedExcelSheetData(string filePath)
        {
            // The path is checked before the file is opened, so the Excel engine is never created
            // for a path this helper rejects.
            CommonHelper.CheckFilePath(filePath);

            bool lockWasTaken = false;
            try
            {
                using ExcelEngine excelEngine = new ExcelEngine();
                using FileStream fileStream = new FileStream(filePath, FileMode.Open);
                // The engine and stream are declared with using statements, so both are disposed
                // when the try block exits, whether it returns or throws.
                IWorkbook remoteWorkbook = excelEngine.Excel.Workbooks.Open(fileStream);

                //Validation of headers
                DataValidationHelper.ValidateExcelSheetForCalculationType(remoteWorkbook);

                // Header validation runs first so that the cell read here, which sets the
                // calculator type, comes from a sheet whose layout has already been checked.
                var calculatorType = CommonHelper.GetCalculatorType(remoteWorkbook.Worksheets[0].Rows[Constants.ExcelCalcTypeRow].Columns[Constants.ExcelCalcTypeColumn].Text);

                // The workbook is passed on while the using-scoped engine and stream are still
                // open, and it is fully converted before they are disposed.
                return ConvertExcelData(remoteWorkbook, calculatorType);
            }
            finally
            {
                if (lockWasTaken)
                {
                    Monitor.Exit(AccessLockObject);
                }
            }
        }
        #endregion | Public Methods |

        #region Private Methods

        /// <summary>
        /// Convert Excel Worksheet Data (Battery/DBLoss/Power)
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="calcType"></param>
        private static BaseCalculator ConvertExcelData(IWorkbook workbook, CalculatorType calcType)
        {
            // Brand is read before the type-specific validation, so it is read from the first
            // worksheet whatever the calculator type turns out to be.
            string brandName = workbook.Worksheets[0].Rows[Constants.ExcelBrandRow].Columns[Constants.ExcelBrandColumn].Text;
            // Validation must finish before FetchCalculatorData, because the extractors index
            // fixed rows and columns and parse cell text without further checks.
            DataValidationHelper.ValidateExcelSheet(workbook, calcType);
            return FetchCalculatorData(calcType, brandName, workbook);
        }

        /// <summary>
        /// Extracts Data From WorkBook
        /// </summary>
        /// <param name="workbook"></param>
        private BaseCalculator ExtractDataFromWorkBook(IWorkbook workbook)
        {
            // Only the base fields are filled in; no worksheet rows are exported by this path.
            BaseCalculator calculatorData = new BaseCalculator();
            string brandName = workbook.Worksheets[0].Rows[Constants.ExcelBrandRow].Columns[Constants.ExcelBrandColumn].Text;
            // Type and brand come from the same first-sheet cells that GetUploadedExcelSheetData
            // and ConvertExcelData use, so both public paths agree on them.
            var calculatorType = CommonHelper.GetCalculatorType(workbook.Worksheets[0].Rows[Constants.ExcelCalcTypeRow].Columns[Constants.ExcelCalcTypeColumn].Text);
            calculatorData.BrandName = brandName;
            calculatorData.CalculatorType = calculatorType;
            //validate all the excel sheets 
            DataValidationHelper.ValidateExcelSheet(workbook, calculatorType);
            // Reached only if ValidateExcelSheet returns without throwing, so a returned object
            // means the workbook passed validation for its type.
            return calculatorData;

        }

        /// <summary>
        /// Gets Data (BatteryCalculator/DBLossCalculator/PowerSource Calculator)
        /// </summary>
        /// <param name="calculatorType"></param>
        /// <param name="brandName"></param>
        /// <param name="workbook"></param>
        private static BaseCalculator FetchCalculatorData(CalculatorType calculatorType, string brandName, IWorkbook workbook)
        {
            // A calculator type with no case below leaves this null, and the caller receives null
            // instead of an exception.
            BaseCalculator calculatorDataFromExcel = null;
            // Each case builds the concrete subtype for its calculator and fills its payload from
            // the matching Get method, which reads the whole workbook.
            switch (calculatorType)
            {
                case CalculatorType.Battery:
                    calculatorDataFromExcel = new BatteryCalculatorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        PanelVariants = GetPanelVariants(workbook)
                    };
                    break;
                case CalculatorType.dBLoss:
                    calculatorDataFromExcel = new DBCalculatorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        Amplifiers = GetAmplifiers(workbook),
                    };
                    break;
                case CalculatorType.VoltageDrop:
                    calculatorDataFromExcel = new VoltageDropCalculatorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        PowerSupply = GetPowerSupplies(workbook)
                    };
                    break;
                case CalculatorType.Configurator:
                    calculatorDataFromExcel = new ConfiguratorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        ConfiguratorPanels = GetConfiguratorPanels(workbook),
                    };
                    break;
                // Estimation is the only case not built with an object initializer, because
                // GetEstimationModules already returns the concrete object.
                case CalculatorType.Estimation:
                    calculatorDataFromExcel = GetEstimationModules(workbook);
                    // Brand and type are set after the call, since GetEstimationModules creates a
                    // fresh EstimationModuleData for each sheet and would not keep values set
                    // earlier.
                    calculatorDataFromExcel.BrandName = brandName;
                    calculatorDataFromExcel.CalculatorType = calculatorType;
                    break;
                case CalculatorType.SBUS:
                    calculatorDataFromExcel = new SbusCalculatorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        PanelDetails = GetPanelInfo(workbook)
                    };
                    break;
                case CalculatorType.VAD:
                    calculatorDataFromExcel = new VADCalculatorData()
                    {
                        CalculatorType = calculatorType,
                        BrandName = brandName,
                        DeviceInfoList = GetVADDeviceInfo(workbook)
                    };
                    break;
            }
            // The declared type is the base class; callers cast it according to CalculatorType.
            return calculatorDataFromExcel;

        }

        /// <summary>
        /// Collects device rows from every worksheet into one flat list, with no record of which
        /// sheet each row came from.
        /// </summary>
        private static List<DeviceInfo> GetVADDeviceInfo(IWorkbook workbook)
        {
            List<DeviceInfo> data = new List<DeviceInfo>();
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                // Each sheet is exported from row 4, column 1 through its row and column counts,
                // so every sheet is expected to share the same table layout.
                data.AddRange(sheet.ExportData<DeviceInfo>(4, 1, sheet.Rows.Length, sheet.Columns.Length));
            }
            return data;
        }

        /// <summary>
        /// Builds one PanelDeviceIDetails per worksheet, reading three settings from column index 2
        /// of the first three rows and the device table below them.
        /// </summary>
        private static List<PanelDeviceIDetails> GetPanelInfo(IWorkbook workbook)
        {
            List<PanelDeviceIDetails> panelDetailsList = new List<PanelDeviceIDetails>();
            // Panel variant ids are numbered by sheet order starting at 1; for three sheets the
            // ids are 1, 2 and 3.
            int PanelVariantId = 1;
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                // Rows and Columns are zero-based arrays here, so Rows[0].Columns[2] is the third
                // cell of the first row, unlike the one-based ExportData arguments.
                PanelDeviceIDetails panelDetail = new PanelDeviceIDetails
                {
                    PanelVariantId = PanelVariantId++,
                    PanelVariantName = sheet.Rows[Constants.ExcelPanelVariantRow].Columns[Constants.ExcelPanelVariantColumn].Value,
                    SBUSCount = CommonHelper.ToInt32(sheet.Rows[0].Columns[2].Value),
                    BufferPercentage = CommonHelper.ToInt32(sheet.Rows[1].Columns[2].Value),
                    MaxPanelsCount = CommonHelper.ToInt32(sheet.Rows[2].Columns[2].Value),
                    DeviceDetails = sheet.ExportData<DeviceDetail>(4, 1, sheet.Rows.Length, sheet.Columns.Length)
                };
                // Device ids restart at 1 for every sheet, so they are unique only within a single
                // panel's DeviceDetails.
                int Id = 1;
                // The post-increment hands out 1, 2, 3 and so on in export order.
                panelDetail.DeviceDetails.ForEach(m => m.DeviceId = Id++);
                panelDetailsList.Add(panelDetail);
            }
            return panelDetailsList;
        }

        /// <summary>
        /// Every worksheet is read, but each pass replaces estimationModuleData, so the returned
        /// object holds the values of the last worksheet only; an empty workbook yields a default
        /// EstimationModuleData.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static EstimationModuleData GetEstimationModules(IWorkbook workbook)
        {
            EstimationModuleData estimationModuleData = new EstimationModuleData();
            var panelId = Constants.PanelId;
            foreach (var worksheet in workbook.Worksheets)
            {
                var loopCapacity = worksheet.Rows[Constants.ExcelEstimationLoopCapacityRow].Columns[Constants.ExcelExcelEstimationLoopCapacityColumn].Value;
                var loopSupport = worksheet.Rows[Constants.ExcelEstimationLoopSupportRow].Columns[Constants.ExcelEstimationLoopSupportColumn].Value;
                var voiceController = worksheet.Rows[Constants.ExcelEstimationVoiceControllerRow].Columns[Constants.ExcelEstimationVoiceControllerColumn].Value;
                var loopCard = worksheet.Rows[Constants.ExcelEstimationLoopCardRow].Columns[Constants.ExcelEstimationLoopCardColumn].Value;
                // Device rows are exported from the same first row and column constants that
                // GetPanelVariants uses.
                var devices = worksheet.ExportData<EstimationDevice>(Constants.ExcelFirstRowToExport, Constants.ExcelFirstColumnToExport, worksheet.Rows.Length, worksheet.Columns.Length);
                int loopCapacity1 = 0;
                int loopCount = 0;
                int voiceCount = 0;
                int voiceCount1 = 0;
                // TryParse results are ignored, so a blank or non-numeric cell leaves the count at
                // 0 instead of throwing.
                int.TryParse(loopCapacity, out loopCapacity1);
                int.TryParse(loopSupport, out loopCount);
                int.TryParse(voiceController, out voiceCount);
                int.TryParse(loopCard, out voiceCount1);
                panelId++;

                // LoopCard is filled from the loop card cell (parsed into voiceCount1) and
                // VoiceController from the voice controller cell (parsed into voiceCount).
                estimationModuleData = new EstimationModuleData()
                {
                    LoopCapacity = loopCapacity1,
                    LoopSupported = loopCount,
                    LoopCard = voiceCount1,
                    VoiceController = voiceCount,
                    EstimationDevices = devices
                };
            }

            return estimationModuleData;
        }

        /// <summary>
        /// Builds one ConfiguratorPanel per worksheet, holding the variant name, loop capacity and
        /// a DataTable of parts.
        /// </summary>
        private static List<ConfiguratorPanel> GetConfiguratorPanels(IWorkbook workbook)
        {
            List<ConfiguratorPanel> panelVariants = new List<ConfiguratorPanel>();
            foreach (var worksheet in workbook.Worksheets)
            {
                //panel variant
                var panelVariant = worksheet.GetValueRowCol(3, 2).ToString();
                //loop captcity
                var loopCapacity = worksheet.GetValueRowCol(4, 2).ToString();
                //panel variant
                var panel = new ConfiguratorPanel();
                panel.PanelVariant = panelVariant;
                // An empty cell gives 0, but any other non-integer text makes int.Parse throw
                // FormatException, which is not caught here.
                panel.LoopCapacity = (string.IsNullOrEmpty(loopCapacity) ? 0 : int.Parse(loopCapacity));
                // With ColumnNames, row 5 supplies the DataTable column names and the rows below
                // it become data rows, so the part columns follow the sheet's headers.
                var partDetails = worksheet.ExportDataTable(5, 1, worksheet.Rows.Length, worksheet.Columns.Length, ExcelExportDataTableOptions.ColumnNames);
                panel.ConfiguratorParts = partDetails;
                panelVariants.Add(panel);

            }

            return panelVariants;
        }

        /// <summary>
        /// Reads the power supply sheet, found by name, into PowerSource objects and groups each
        /// row's strobe values into LED and Xenon lists.
        /// </summary>
        private static List<PowerSource> GetPowerSupplies(IWorkbook workbook)
        {
            // Looked up by exact sheet name; if no sheet matches, data stays an empty list and an
            // empty result is returned instead of an error.
            var powerSupplyWorkSheet = workbook.Worksheets.FirstOrDefault(x => x.Name == Constants.PowerSupplySheetName);
            var data = new List<PowerSourceInfo>();
            if (powerSupplyWorkSheet != null)
            {
                data = powerSupplyWorkSheet.ExportData<PowerSourceInfo>(Constants.PowerSupplyFirstRowToExport, Constants.PowerSupplyFirstColumnToExport, powerSupplyWorkSheet.Rows.Length, powerSupplyWorkSheet.Columns.Length);
                int id = Constants.PowerSupplyId;
                // Interlocked.Increment is a pre-increment, so the first row gets PowerSupplyId +
                // 1 and each later row the next value.
                data.ForEach(i => i.Id = Interlocked.Increment(ref id));
            }

            // Each PowerSourceInfo row is mapped field by field, because the strobe columns are
            // flattened in the source but grouped by type in PowerSource.
            var powerSupply = new List<PowerSource>();
            foreach (var powerSource in data)
            {
                var powerSupplyData = new PowerSource();
                powerSupplyData.Id = powerSource.Id;
                powerSupplyData.PowerSourceName = powerSource.PowerSourceName;
                powerSupplyData.PowerSourceModel = powerSource.PowerSourceModel;
                powerSupplyData.NoOfCircuits = powerSource.NoOfCircuits;
                powerSupplyData.WireClass = powerSource.WireClass;
                powerSupplyData.NominalVoltage = powerSource.NominalVoltage;
                powerSupplyData.PowerSourceMaxCurrent = powerSource.PowerSourceMaxCurrent;
                powerSupplyData.CircuitCurrent = powerSource.CircuitCurrent;
                powerSupplyData.MinimumDeviceVoltage = powerSource.MinimumDeviceVoltage;
                // The string key chooses which group of seven candela columns GetStrobeType reads.
                powerSupplyData.LED1Cap = GetStrobeType(powerSource, "LED1Cap");
                powerSupplyData.Xenon = GetStrobeType(powerSource, "Xenon");
                powerSupply.Add(powerSupplyData);
            }
            return powerSupply;
        }
        /// <summary>
        /// Returns seven entries for the requested strobe type, ordered by candela 15, 30, 75, 95,
        /// 110, 135 and 185, or an empty list.
        /// </summary>
        private static List<StrobeType> GetStrobeType(PowerSourceInfo powerSupply, String diff)
        {
            List<StrobeType> strobList = new List<StrobeType>();
            // Only the 15 candela value is checked for presence; when it is set, all seven entries
            // are added, even if some higher candela values are null.
            if (diff == "LED1Cap" && powerSupply.LED1Cap15 != null)
            {
                strobList.Add(new StrobeType { Name = "LED1Cap15", Value = powerSupply.LED1Cap15, Candela = 15 });
                strobList.Add(new StrobeType { Name = "LED1Cap30", Value = powerSupply.LED1Cap30, Candela = 30 });
                strobList.Add(new StrobeType { Name = "LED1Cap75", Value = powerSupply.LED1Cap75, Candela = 75 });
                strobList.Add(new StrobeType { Name = "LED1Cap95", Value = powerSupply.LED1Cap95, Candela = 95 });
                strobList.Add(new StrobeType { Name = "LED1Cap110", Value = powerSupply.LED1Cap110, Candela = 110 });
                strobList.Add(new StrobeType { Name = "LED1Cap135", Value = powerSupply.LED1Cap135, Candela = 135 });
                strobList.Add(new StrobeType { Name = "LED1Cap185", Value = powerSupply.LED1Cap185, Candela = 185 });
            }
            else if (diff == "Xenon" && powerSupply.Xenon15 != null)
            {
                strobList.Add(new StrobeType { Name = "Xenon15", Value = powerSupply.Xenon15, Candela = 15 });
                strobList.Add(new StrobeType { Name = "Xenon30", Value = powerSupply.Xenon30, Candela = 30 });
                strobList.Add(new StrobeType { Name = "Xenon75", Value = powerSupply.Xenon75, Candela = 75 });
                strobList.Add(new StrobeType { Name = "Xenon95", Value = powerSupply.Xenon95, Candela = 95 });
                strobList.Add(new StrobeType { Name = "Xenon110", Value = powerSupply.Xenon110, Candela = 110 });
                strobList.Add(new StrobeType { Name = "Xenon135", Value = powerSupply.Xenon135, Candela = 135 });
                strobList.Add(new StrobeType { Name = "Xenon185", Value = powerSupply.Xenon185, Candela = 185 });
            }
            return strobList;
        }

        /// <summary>
        /// Unlike GetPowerSupplies, a missing amplifier sheet is an error here rather than an empty
        /// result.
        /// </summary>
        private static List<Amplifier> GetAmplifiers(IWorkbook workbook)
        {
            var amplifierSheet = workbook.Worksheets.FirstOrDefault(x => x.Name == Constants.AmplifierSheetName);
            // InvalidDataException comes from System.IO and is thrown before any export, so a
            // wrongly named sheet never produces a partial list.
            if (amplifierSheet == null)
            {
                throw new InvalidDataException("Sheet name is invalid.");
            }

            // Amplifier rows are exported directly into Amplifier objects, so sheet column headers
            // must line up with Amplifier's properties.
            var data = amplifierSheet.ExportData<Amplifier>(Constants.AmplifiersFirstRowToExport, Constants.AmplifiersFirstColumnToExport, amplifierSheet.Rows.Length, amplifierSheet.Columns.Length);
            int amplifiersId = Constants.AmplifiersId;
            // Ids start at AmplifiersId + 1 and rise by one per exported row, following sheet
            // order.
            data.ForEach(i => i.Id = Interlocked.Increment(ref amplifiersId));
            return data;
        }

        /// <summary>
        /// Gets all Panel Variants with Modules and Devices
        /// </summary>
        /// <param name="workbook">excel workbook</param>
        private static List<PanelVariant> GetPanelVariants(IWorkbook workbook)
        {
            // Shared across sheets, so PanelId values rise by one for each sheet that reaches the
            // increment below.
            var panelId = Constants.PanelId;
            var panelVariants = new List<PanelVariant>();
            foreach (var worksheet in workbook.Worksheets)
            {
                // Any exception while reading a sheet is swallowed, and that sheet is left out of
                // the returned list while the other sheets are still processed.
                try
                {
                    //panel variant
                    var panelVariant = worksheet.Rows[Constants.ExcelPanelVariantRow].Columns[Constants.ExcelPanelVariantColumn].Value;

                    //loops
                    var loops = worksheet.Rows[Constants.ExcelNoOfLoopsRow].Columns[Constants.ExcelNoOfLoopsColumn].Value;

                    //devices
                    var devices = worksheet.Rows[Constants.ExcelNoOfDevicesRow].Columns[Constants.ExcelNoOfDevicesColumn].Value;

                    //Devices capactiy
                    var captacity = worksheet.Rows[Constants.ExcelNoOfDetectorsRow].Columns[Constants.ExcelNoOfDetectorsColumn].Value;

                    // DeratingFactor and SpareCapacity come from the same row as the brand cell,
                    // in their own columns, and DefaultBatterySize from the calculator type row.
                    var DeratingFactor = worksheet.Rows[Constants.ExcelBrandRow].Columns[Constants.DeratingFactorColumn].Value;

                    var SpareCapacity = worksheet.Rows[Constants.ExcelBrandRow].Columns[Constants.SpareCapacityColumn].Value;

                    var DefaultBatterySize = worksheet.Rows[Constants.ExcelCalcTypeRow].Columns[Constants.DefaultBatterySizeColumn].Value;

                    var sounderCircuit = worksheet.GetValueRowCol(Constants.ExcelNoOfSounderRow, Constants.ExcelNoOfSounderColumn).ToString();
                    var defaultAlarmValue = worksheet.GetValueRowCol(Constants.DefaultAlarmCurrentRow, Constants.DefaultAlarmCurrentColumn).ToString();

                    //Flag to determine if device is connected directly to panel or through NAC
                    var deviceConnectedTo = worksheet.Rows[Constants.ExcelNoOfNACRow].Columns[Constants.ExcelNoOfNACRowColumn].Value;

                    // Stays empty when the data sharing column is absent, which makes
                    // DataSharingBattery false below.
                    var dataSharingBattery = string.Empty;

                    //Max alarm and standby current slc
                    var maxSlcAlarmCurrent = worksheet.GetValueRowCol(Constants.maxSlcAlarmCurrentRow, Constants.maxSlcAlarmCurrentColumn).ToString();
                    var maxSlcStandByCurrent = worksheet.GetValueRowCol(Constants.maxSlcStandByCurrentRow, Constants.maxSlcStandByCurrentColumn).ToString();
                    var maxDetectorsWithAlarmCurrent = worksheet.GetValueRowCol(Constants.maxDetectorsWithAlarmCurrentRow, Constants.maxDetectorsWithAlarmCurrentColumn).ToString();

                    //Max Module Slots
                    var maxModuleSlots = worksheet.GetValueRowCol(Constants.ExcelNoOfSlotsRow, Constants.ExcelNoOfSlotsColumn).ToString();
                    var maxModuleCurrent = worksheet.GetValueRowCol(Constants.ExcelNoOfSlotsRow, Constants.ExcelMaxCurrentColumn).ToString();

                    //Read data sharing only when the sheet has that column
                    if (worksheet.Rows[Constants.ExcelDataSharingRow].Columns.Count() > Constants.ExcelDataSharingColumn)
                    {
                        // The column count guard above keeps older sheets without this column from
                        // throwing an index error, which the catch would otherwise turn into a
                        // skipped sheet.
                        dataSharingBattery = worksheet.Rows[Constants.ExcelDataSharingRow].Columns[Constants.ExcelDataSharingColumn].Value;
                    }
                    var noOfBatterySharingNodes = worksheet.Rows[Constants.ExcelNoOfBatterySharingRow].Columns[Constants.ExcelNoOfBatterySharingColumn].Value;

                    // Unlike the other exports, the last column here is Columns.Count() rather
                    // than Columns.Length; both give the array size.
                    var panelVariantDetailsList = worksheet.ExportData<PanelVariantDetails>(Constants.ExcelFirstRowToExport, Constants.ExcelFirstColumnToExport, worksheet.Rows.Length, worksheet.Columns.Count());
                    //Update the 'DBDataSharing' value for panelVariantDetails
                    UpdateDBDataSharingValue(panelVariantDetailsList, worksheet);

                    // panelId is incremented before the initializer runs its parsing, so a sheet
                    // that then throws still uses up an id, and the next successful sheet's
                    // PanelId skips it.
                    panelId++;
                    // Convert.ToInt32 turns a null cell into 0 but throws on empty text,
                    // float.Parse throws on empty text, and the guarded fields default to 0, or to
                    // 5 for DefaultAlarmValue; the "Y" tests ignore case because of ToUpper.
                    panelVariants.Add(new PanelVariant
                    {
                        PanelVariantName = panelVariant,
                        PanelId = panelId,
                        MaxLoopsCount = Convert.ToInt32(loops), //loops allowed in panel variant
                        MaxSlotsCount = (string.IsNullOrEmpty(maxModuleSlots) ? 0 : int.Parse(maxModuleSlots)),
                        NACCircuit = Convert.ToInt32(deviceConnectedTo),
                        DefaultBatterySharing = Convert.ToInt32(noOfBatterySharingNodes),
                        DataSharingBattery = ((dataSharingBattery.ToUpper() =="Y")? true: false),
                        IsSounderCircuit = sounderCircuit.ToUpper() == "Y",
                        MaxModuleCount = Convert.ToInt32(devices),
                        MaxDetectorCount = Convert.ToInt32(captacity),
                        PanelVariantDetails = GetBatteryModules(panelVariantDetailsList),
                        DeratingFactor = float.Parse(DeratingFactor),
                        SpareCapacity = float.Parse(SpareCapacity),
                        DefaultBatterySize = float.Parse(DefaultBatterySize),
                        DefaultAlarmValue = string.IsNullOrEmpty(defaultAlarmValue) ?5: float.Parse(defaultAlarmValue),
                        MaxSlcAlarmCapacity = string.IsNullOrEmpty(maxSlcAlarmCurrent) ? 0: float.Parse(maxSlcAlarmCurrent),
                        MaxSlcStandByCapacity = string.IsNullOrEmpty(maxSlcStandByCurrent) ? 0: float.Parse(maxSlcStandByCurrent),
                        AlarmLoadLimit = string.IsNullOrEmpty(maxDetectorsWithAlarmCurrent) ? 0 : int.Parse(maxDetectorsWithAlarmCurrent),
                        CurrentLoadLimit = string.IsNullOrEmpty(maxModuleCurrent) ? 0 : int.Parse(maxModuleCurrent),
                        
                    });
                }
                catch (Exception)
                {
                }
            }
            // Holds only the sheets that parsed without an exception, so it can be shorter than
            // the worksheet count or empty.
            return panelVariants;
        }

        /// <summary>
        /// Update the 'DBDataSharing' value for 'panelVariantDetails'
        /// </summary>
        /// <param name="panelVariantDetails"></param>
        /// <param name="sheet"></param>
        private static void UpdateDBDataSharingValue<T>(List<T> panelVariantDetails, IWorksheet sheet) where T : new()
        {
            // The generic list is cast back; if T is not PanelVariantDetails the cast yields null
            // and the method does nothing.
            List<PanelVariantDetails> panelVariantDetailsTemp = panelVariantDetails as List<PanelVariantDetails>;
            if (panelVariantDetailsTemp != null)
            {
                // Walks the sheet rows from the export's first-row constant and copies each row's
                // DBDataSharing cell onto the exported detail that has the same display name.
                for (int i = Constants.ExcelFirstRowToExport; i < sheet.Rows.Count(); i++)
                {
                    string panelDisplayName = sheet.Rows[i].Columns[Constants.PanelDisplayNamecolumn].Value;
                    string dbDataSharing = sheet.Rows[i].Columns[Constants.DBDataSharingColumn].Value;
                    // First throws InvalidOperationException when no detail has that display name;
                    // in GetPanelVariants that exception is caught and the whole sheet is skipped.
                    panelVariantDetailsTemp.First(a => a.DisplayName == panelDisplayName).EnableDataSharing = dbDataSharing;
                }
            }
        }

        /// <summary>
        /// Gets the battery modules
        /// </summary>
        /// <param name="panels">list of panels</param>
        private static BatteryModules GetBatteryModules(List<PanelVariantDetails> panels)
        {
            // Splits the exported rows by HardwareType; rows whose type matches none of the keys
            // below appear in no group.
            var panelModules = panels.Where(x => x.HardwareType == Constants.PanelModulesKey).ToList(); // panel modules
            var deviceModules = panels.Where(x => x.HardwareType == Constants.DeviceDetectorKey || x.HardwareType == Constants.DeviceModulesKey || x.HardwareType == Constants.IntelligentBase ||
                                                  x.HardwareType == Constants.SounderIntelligentBase).ToList();//device modules
            var auxiliaryDeviceModules = panels.Where(x => x.HardwareType == Constants.AuxiliaryDeviceKey).ToList();
            // SingleOrDefault throws if more than one row is marked as simple calculation, which
            // causes GetPanelVariants to skip the sheet.
            var simpleCalculation = panels.SingleOrDefault(x => x.HardwareType == Constants.SimpleCalculation);
            // Each group has its own counter, so module, device and auxiliary ids can overlap;
            // each group starts one above its constant.
            int moduleId = Constants.ModuleId;
            int deviceId = Constants.DeviceId;
            //add ids to panelmodules
            panelModules.ForEach(i => i.Id = Interlocked.Increment(ref moduleId));

            //add ids to devicemodules
            deviceModules.ForEach(i => i.Id = Interlocked.Increment(ref deviceId));
            int auxDeviceIdId = Constants.AuxiliaryId;
            auxiliaryDeviceModules.ForEach(i => i.Id = Interlocked.Increment(ref auxDeviceIdId));
            var batterModules = new BatteryModules
            {
                DeviceModules = deviceModules,
                PanelModules = panelModules,
                AuxiliaryDeviceModules = auxiliaryDeviceModules
            };
            // simpleCalculationVal tells callers whether SimpleCalculationData was set; when it is
            // false that property keeps its default value.
            if (simpleCalculation == null) {
                batterModules.simpleCalculationVal = false;
                
            } else {
                // The single simple-calculation row gets a fixed id instead of a counter value.
                simpleCalculation.Id = Constants.SimpleCalculationId;
                batterModules.SimpleCalculationData = simpleCalculation;
                batterModules.simpleCalculationVal = true;
            }
            return batterModules;
        }
        #endregion | Private Methods |

        #region Data Extraction From Tool Specific Files

        /// <summary>
        /// Only the voltage drop and dB loss types are handled; any other type returns null, not an
        /// empty sequence.
        /// </summary>
        public IEnumerable<ToolDeviceSettings> ExtractDeviceSettingData(IWorkbook workbook, CalculatorType calculatorType)
        {
            IEnumerable<ToolDeviceSettings> toolDeviceSettings = null;
            // The workbook is used as given; opening it and disposing it are left to the caller.
            if (calculatorType == CalculatorType.VoltageDrop)
            {
                toolDeviceSettings = GetVoltageDropDeviceSettings(workbook);
            }
            else if (calculatorType == CalculatorType.dBLoss)
            {
                toolDeviceSettings = GetdbLossDeviceSettings(workbook);
            }

            // Callers must check for null before enumerating when they pass a type other than
            // VoltageDrop or dBLoss.
            return toolDeviceSettings;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the Voltage Drop Device settings worksheet data.
        /// </summary>
        /// <param name="workbook">excel workbook</param>
        private static IEnumerable<VoltageDropDeviceSettingDetails> GetVoltageDropDeviceSettings(IWorkbook workbook)
        {
            // The settings are taken from the first worksheet whatever its name; an empty workbook
            // leaves this null and the export is skipped.
            var voltageDropSettings = workbook.Worksheets.FirstOrDefault();
            // Here the export runs before validation, so a sheet that fails validation has already
            // been read before the exception is thrown.
            var data = voltageDropSettings?.ExportData<VoltageDropDeviceSettingDetails>(Constants.DeviceSettingsFirstRowToExport, Constants.DeviceSettingsFirstColumnToExport, voltageDropSettings.Rows.Length, voltageDropSettings.Columns.Length);
            // Validation takes the whole workbook and the calculator type, and the same helper
            // checks the dB loss settings below.
            DataValidationHelper.ValidateDeviceSettingExcel(workbook, CalculatorType.VoltageDrop);
            int deviceId = Constants.DeviceId;
            // Ids run from DeviceId + 1 in row order; a null or empty export is replaced with a
            // new empty list.
            if (data != null && data.Count > 0)
            {
                data.ForEach(i => i.Id = Interlocked.Increment(ref deviceId));
            }
            else
            {
                // The method never returns null, so callers can enumerate the result directly.
                data = new List<VoltageDropDeviceSettingDetails>();

            }
            return data;
        }

        /// <summary>
        /// Gets the db loss device settings worksheet data.
        /// </summary>
        /// <param name="workbook">excel workbook</param>
        private static IEnumerable<DBLossDeviceSettingDetails> GetdbLossDeviceSettings(IWorkbook workbook)
        {
            // As in the voltage drop method, the data is read from the first worksheet by
            // position.
            var dbLossSettings = workbook.Worksheets.FirstOrDefault();
            // Validation comes before the export here, so a workbook that fails validation is
            // never exported.
            DataValidationHelper.ValidateDeviceSettingExcel(workbook, CalculatorType.dBLoss);
            var data = dbLossSettings?.ExportData<DBLossDeviceSettingDetails>(Constants.dBLossDeviceSettingsFirstRowToExport, Constants.dBLossDeviceSettingsFirstColumnToExport, dbLossSettings.Rows.Length, dbLossSettings.Columns.Length);
            int deviceId = Constants.DeviceId;
            // Only null is tested here, but an empty export needs no ids, so both branches still
            // return a list that can be enumerated.
            if (data != null)
            {
                data.ForEach(i => i.Id = Interlocked.Increment(ref deviceId));
            }
            else
            {
                data = new List<DBLossDeviceSettingDetails>();

            }
            return data;
        }

        #endregion
    }
}
