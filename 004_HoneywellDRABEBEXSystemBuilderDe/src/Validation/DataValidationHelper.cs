/*
 * Checks Excel workbooks uploaded for the design calculators and stops at the first problem by
 * throwing InvalidDataException, or NullDataServiceException when a required row value is missing.
 * The public entry points pick a routine by CalculatorType, and each routine runs on every
 * worksheet. A routine combines the same checks in the same order: required cells must be filled,
 * fixed label cells must hold exact text, and header-row cells must appear both in a Constants
 * header list and among the DisplayName attributes of an entity type. Last, the data rows are
 * exported into that entity type and checked field by field. Nothing is returned and nothing is
 * kept between calls, so returning normally means the workbook passed.
 */
using System.CodeDom;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Validation
{
    /// <summary>
    /// All members are static and the class has no fields; the cell addresses, expected labels,
    /// header lists and field-name lists it checks against all come from Constants, so layout
    /// changes belong there rather than here.
    /// </summary>
    public static class DataValidationHelper
    {
        /// <summary>
        /// Validate calculation type from excel sheet
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        public static void ValidateExcelSheetForCalculationType(IWorkbook workbook)
        {
            // Every worksheet must carry a valid calculation-mode block, so one bad sheet fails
            // the whole workbook; a workbook with no worksheets passes because the loop never
            // runs.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                CalcModeFieldValidation(sheet);
            }
        }

        public static void ValidateExcelSheet(IWorkbook workbook, CalculatorType calcType)
        {
            // A CalculatorType with no case here falls out of the switch, and the method returns
            // without checking anything.
            switch (calcType)
            {
                case CalculatorType.Battery:
                    ValidateBatteryCalcExcel(workbook);
                    break;
                case CalculatorType.VoltageDrop:
                    ValidateVoltageDropCalcExcel(workbook);
                    break;
                case CalculatorType.dBLoss:
                    ValidatedBLossCalcAmplifiersExcel(workbook);
                    break;
                case CalculatorType.Estimation:
                    ValidateEstimationCalcExcel(workbook);
                    break;
                case CalculatorType.Configurator:
                    ValidateConfiguratorExcel(workbook);
                    break;
                case CalculatorType.SBUS:
                    ValidateSBUSCalculatorExcel(workbook);
                    break;
                case CalculatorType.VAD:
                    ValidateVADSelectionExcel(workbook);
                    break;
            }
        }

        /// <summary>
        /// Validation of device setting excel file based on calculationType
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="calcType"></param>
        /// <exception cref="InvalidDataException"></exception>
        public static void ValidateDeviceSettingExcel(IWorkbook workbook, CalculatorType calcType)
        {
            // Only Battery, VoltageDrop and dBLoss have device-setting layouts; any other type
            // ends in the default branch and is rejected outright.
            switch (calcType)
            {
                case CalculatorType.Battery:
                    ValidateBatteryDetails(workbook);
                    break;
                case CalculatorType.VoltageDrop:
                    ValidateVoltageDropCalcDeviceSettingExcel(workbook);
                    break;
                case CalculatorType.dBLoss:
                    ValidatedBLossCalcDeviceSettingExcel(workbook);
                    break;
                default:
                    throw new InvalidDataException("Invalid Device Setting File");
            }
        }

        /// <summary>
        /// Validating Device Setting Excel Sheet for VoltageDrop Calc
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidateVoltageDropCalcDeviceSettingExcel(IWorkbook workbook)
        {
            // Cheap fixed-cell checks run first, then the header row, then the reflection work and
            // row export, so a sheet with a wrong layout fails before any rows are read.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.voltageDropDeviceSettingRequiredField);
                InvalidDataValidation(sheet, Constants.voltageDropDeviceDataFields);
                // Every cell reported for the header row must be non-empty and listed in
                // Constants.deviceSettingHeaders. A single blank cell among them fails the sheet,
                // even with all real headers correct.
                IRange[] columns = sheet.Rows[Constants.DeviceSettingHeadersRow].Columns;
                if (columns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.deviceSettingHeaders.Exists(y => y == x.DisplayText)).Any())
                {
                    throw new InvalidDataException("Please provide the valid power supply details columns.");
                }

                // Collects the DisplayName of each property of the entity; a property without the
                // attribute adds an empty string. The list is only searched for membership, so the
                // order GetProperties returns does not matter.
                PropertyInfo[] voltageDropDeviceSettingProps = typeof(VoltageDropDeviceSettingDetails).GetProperties();
                List<string> deviceSettingDisplayNames = new List<string>();
                foreach (PropertyInfo info in voltageDropDeviceSettingProps)
                {
                    object[] attrs = typeof(VoltageDropDeviceSettingDetails).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    deviceSettingDisplayNames.Add(displayName);
                }
                foreach (var column in columns.Select(column => new { column, check = deviceSettingDisplayNames.Select(x => x == column.DisplayText) }).Where(a => a.check == null).Select(a => a.column))
                {
                    throw new InvalidDataException(column.DisplayText + " is not valid power supply column.");
                }

                // The row and column counts of the sheet are passed as the last row and last
                // column, so the export covers everything from the configured first cell to the
                // sheet's extent.
                var rowDetails = sheet.ExportData<VoltageDropDeviceSettingDetails>(Constants.DeviceSettingsFirstRowToExport, Constants.DeviceSettingsFirstColumnToExport, sheet.Rows.Length, sheet.Columns.Length);
                // No float or integer lists are passed here; the numeric and text shape of these
                // rows is checked by validateDeviceSettingColumnData instead. Required-field
                // entries are property names, not header text, because CheckExcelRowsData matches
                // them against PropertyInfo.Name.
                CheckExcelRowsData(rowDetails, Constants.deviceSettingRequiredFields);
                validateDeviceSettingColumnData(rowDetails);

            }
        }

        /// <summary>
        /// Validating Device Setting Excel Sheet for DBLoss Calc
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidatedBLossCalcDeviceSettingExcel(IWorkbook workbook)
        {
            // Follows the same cell, header and row sequence as the VoltageDrop device-setting
            // check, but with the dBLoss constants and entity.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.dBLossDeviceSettingRequiredField);
                InvalidDataValidation(sheet, Constants.dBLossvoltageDropDeviceDataFields);
                IRange[] columns = sheet.Rows[Constants.dBLossDeviceSettingHeadersRow].Columns;
                if (columns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.dBLossdeviceSettingHeaders.Exists(y => y == x.DisplayText)).Any())
                {
                    throw new InvalidDataException("Please provide the valid Device settings details columns.");
                }

                PropertyInfo[] dBLossDeviceSettingProps = typeof(DBLossDeviceSettingDetails).GetProperties();
                List<string> deviceSettingDisplayNames = new List<string>();
                foreach (PropertyInfo info in dBLossDeviceSettingProps)
                {
                    object[] attrs = typeof(DBLossDeviceSettingDetails).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    deviceSettingDisplayNames.Add(displayName);
                }

                // Find returns null when no display name equals the header text. A property
                // without DisplayName adds "" to the list and could match an empty header, but
                // empty headers have already been rejected just above.
                foreach (var column in columns.Select(x => x.DisplayText))
                {
                    if (deviceSettingDisplayNames.Find(x => x == column) == null)
                    {
                        throw new InvalidDataException(column + " is not valid device setting column.");
                    }
                }

                var rowsWithData = sheet.ExportData<DBLossDeviceSettingDetails>(Constants.dBLossDeviceSettingsFirstRowToExport, Constants.dBLossDeviceSettingsFirstColumnToExport, sheet.Rows.Length, sheet.Columns.Length);
                // Float fields are checked here but integer fields are not.
                CheckExcelRowsData(rowsWithData, Constants.dBLossdeviceSettingRequiredFields, Constants.dBLossCalcFloatFields);
            }
        }

        /// <summary>
        /// Battery Calc Device Details Excel sheet validation
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        /// <exception cref="NullDataServiceException"></exception>
        [ExcludeFromCodeCoverage]
        private static void ValidateBatteryDetails(IWorkbook workbook)
        {
            // Battery device details follow the same layered check, with the Battery entity
            // supplying the display names and the exported row type.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.batteryDetailRequiredField);
                InvalidDataValidation(sheet, Constants.batteryDetailDataFields);
                // The sequence holds only the header cells that are empty or missing from
                // Constants.batterySizeHeaders. It is lazy and is evaluated again wherever it is
                // enumerated.
                var batteryDetailColumns = sheet.Rows[Constants.batteryDetailsHeadersRow].Columns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.batterySizeHeaders.Exists(y => y == x.DisplayText));
                if (batteryDetailColumns.Any())
                {
                    throw new InvalidDataException("Please provide the valid battery details columns.");
                }
                PropertyInfo[] batteryProps = typeof(Battery).GetProperties();
                List<string> batteryPropDisplayNames = new List<string>();
                foreach (PropertyInfo info in batteryProps)
                {
                    object[] attrs = typeof(Battery).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    batteryPropDisplayNames.Add(displayName);
                }
                foreach (var column in batteryDetailColumns.Select(x => x.DisplayText))
                {
                    if (batteryPropDisplayNames.Find(x => x == column) == null)
                    {
                        throw new InvalidDataException(column + " is not valid power supply column.");
                    }
                }

                // Count() over the row and column arrays gives the same bounds that the other
                // routines take from Length.
                var rowsWithData = sheet.ExportData<Battery>(Constants.BatteryDetailsFirstRowToExport, Constants.BatteryDetailsFirstColumnToExport, sheet.Rows.Count(), sheet.Columns.Count());
                CheckExcelRowsData(rowsWithData, Constants.batterySizeRequiredFields, Constants.batterySizeFloatFields);

            }
        }

        /// <summary>
        /// Validate device details
        /// </summary>
        /// <param name="deviceDetails"></param>
        /// <exception cref="InvalidDataException"></exception>
        public static void validateDeviceSettingColumnData(List<VoltageDropDeviceSettingDetails> deviceDetails)
        {
            // Each of the five fields may be null or empty; only a non-empty value is checked. For
            // example, Tone "Bell 2" passes, and Pattern "1/2-A" passes while Tone "1/2-A" fails.
            // Candela and DeviceCurrent go through float.TryParse, which uses the current culture,
            // so whether "1,5" is accepted depends on that culture.
            foreach (var deviceSetting in deviceDetails)
            {
                if (!string.IsNullOrEmpty(deviceSetting.Tone) && !isAlphaNumeric(deviceSetting.Tone)) { throw new InvalidDataException($"Expected AlphaNumric or Empty value but passed {deviceSetting.Tone} value."); }
                if (!string.IsNullOrEmpty(deviceSetting.Pattern) && !isPatternValidate(deviceSetting.Pattern)) { throw new InvalidDataException($"Expected AlphaNumric or Empty value but passed {deviceSetting.Pattern} value."); }
                if (!string.IsNullOrEmpty(deviceSetting.Volume) && !Constants.Volume.Contains(deviceSetting.Volume)) { throw new InvalidDataException($"Expected low, medium, high or blank but passes {deviceSetting.Volume} value."); }
                float check;
                if (!string.IsNullOrEmpty(deviceSetting.Candela) && !float.TryParse(deviceSetting.Candela, out check)) { throw new InvalidDataException($"Expected Expected float vlaue but passes {deviceSetting.Candela} value."); }
                if (!string.IsNullOrEmpty(deviceSetting.DeviceCurrent) && !float.TryParse(deviceSetting.DeviceCurrent, out check)) { throw new InvalidDataException($"Expected float vlaue but passes {deviceSetting.DeviceCurrent} value."); }

            }
        }

        public static bool isAlphaNumeric(string strToCheck)
        {
            // Allows only ASCII letters, digits and whitespace (including tabs and newlines). The
            // * quantifier also matches the empty string. A new Regex is built on each call.
            Regex reg = new Regex("^[a-zA-Z0-9\\s]*$");
            return reg.IsMatch(strToCheck);
        }

        public static bool isPatternValidate(string strToCheck)
        {
            // Same as isAlphaNumeric but also allows '/' and '-'. The '-' is placed last in the
            // class, so it is a literal and not a range. "1/2-A" matches and "1.5" does not.
            Regex reg = new Regex("^[a-zA-Z0-9\\s/-]*$");
            return reg.IsMatch(strToCheck);
        }

        /// <summary>
        /// Battery Calc Excel sheet validation
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        /// <exception cref="NullDataServiceException"></exception>
        private static void ValidateBatteryCalcExcel(IWorkbook workbook)
        {
            // Battery calculator sheets get one extra step compared with the other layouts:
            // NumericDataValidation on the fixed numeric cells, before the header checks.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.requiredFields);
                InvalidDataValidation(sheet, Constants.dataFields);
                NumericDataValidation(sheet);
                // Only header cells ending at or before Constants.ExcelDataSharingColumn take part
                // in the header checks, so cells to the right of that column are ignored there.
                // The export below still runs to the sheet's full column count.
                var panelVariantColumns = sheet.Rows[Constants.PanelDetailsHeadersRow].Columns.Where(x => x.LastColumn <= Constants.ExcelDataSharingColumn);
                if (panelVariantColumns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.panelVariantHeaders.Exists(y => y == x.DisplayText)).Any())
                {
                    throw new InvalidDataException("Please provide the valid panel variant details columns.");
                }
                PropertyInfo[] panelVariantProps = typeof(PanelVariantDetails).GetProperties();
                List<string> panelVariantDisplayNames = new List<string>();
                foreach (PropertyInfo info in panelVariantProps)
                {
                    object[] attrs = typeof(PanelVariantDetails).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    panelVariantDisplayNames.Add(displayName);
                }
                foreach (var column in panelVariantColumns.Select(x => x.DisplayText))
                {
                    if (panelVariantDisplayNames.Find(x => x == column) == null)
                    {
                        throw new InvalidDataException(column + " is not valid panel variant column.");
                    }
                }

                var rowsWithData = sheet.ExportData<PanelVariantDetails>(Constants.ExcelFirstRowToExport, Constants.ExcelFirstColumnToExport, sheet.Rows.Count(), sheet.Columns.Count());
                CheckExcelRowsData(rowsWithData, Constants.panelVariantRequiredFields, Constants.panelVariantFloatFields);
            }
        }


        /// <summary>
        /// Validate rows data from excel
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rowDetails"></param>
        /// <param name="requiedFields"></param>
        /// <param name="floatFields"></param>
        /// <param name="integerFields"></param>
        /// <exception cref="InvalidDataException"></exception>
        /// <exception cref="NullDataServiceException"></exception>
        private static void CheckExcelRowsData<T>(List<T> rowDetails, List<string> requiedFields, List<string> floatFields = null, List<string> integerFields = null) where T : new()
        {
            // Runs three checks on each row in order: required values, then float fields, then
            // integer fields. A row missing a required value therefore reports
            // NullDataServiceException before any format error. Names in the lists that match no
            // property of T are skipped silently by the Where filter. Every listed property must
            // hold a string, because each value is cast with (string).
            foreach (var row in rowDetails)
            {
                var requiredFieldValues = row.GetType().GetProperties()
                            .Where(x => requiedFields.Contains(x.Name))
                            .Select(pi => pi.GetValue(row));
                // A required value fails when it is null or exactly "". A value made only of
                // whitespace passes.
                if (requiredFieldValues.Any(value => value == null || (string)value == string.Empty))
                {
                    throw new NullDataServiceException("Required fields are not provided.");
                }
                if (floatFields != null)
                {
                    // A listed float field that is null fails too, because float.TryParse(null)
                    // returns false. So float fields must be filled even when they are not in the
                    // required list. Only the first bad value is named in the message.
                    var floatFieldsNotValid = row.GetType().GetProperties()
                                .Where(x => floatFields.Contains(x.Name))
                                .Select(pi => pi.GetValue(row)).Where(value => !float.TryParse((string)value, out float _)).ToList();
                    if (floatFieldsNotValid.Any())
                    {
                        throw new InvalidDataException($"Expected float value but passed {floatFieldsNotValid[0]} value.");
                    }
                }
                if (integerFields != null)
                {
                    // int.TryParse rejects decimals, so "12" passes and "12.5" fails here even
                    // though it would pass the float check.
                    var integerFieldsNotValid = row.GetType().GetProperties()
                                   .Where(x => integerFields.Contains(x.Name))
                                   .Select(pi => pi.GetValue(row)).Where(value => !int.TryParse((string)value, out int _)).ToList();

                    if (integerFieldsNotValid.Any())
                    {
                        throw new InvalidDataException($"Expected integer value but passed {integerFieldsNotValid[0]} value.");
                    }
                }
            }
        }

        /// <summary>
        /// Validate Voltage Drop Calculator data from excel
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        /// <exception cref="NullDataServiceException"></exception>
        private static void ValidateVoltageDropCalcExcel(IWorkbook workbook)
        {
            // Power-supply sheets use the full sequence: cells, headers, row export, row checks
            // with float and integer lists, and a final wire-class check.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.voltageDropRequiredFields);
                InvalidDataValidation(sheet, Constants.voltageDropDataFields);
                var powerSourceColumns = sheet.Rows[Constants.PowerSupplyHeadersRow].Columns;
                if (powerSourceColumns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.powerSupplyHeaders.Any(y => y == x.DisplayText)).Any())
                {
                    throw new InvalidDataException("Please provide the valid power supply details columns.");
                }

                PropertyInfo[] powerSupplyProps = typeof(PowerSourceInfo).GetProperties();
                List<string> powerSupplyDisplayNames = new List<string>();
                foreach (PropertyInfo info in powerSupplyProps)
                {
                    object[] attrs = typeof(PowerSourceInfo).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    powerSupplyDisplayNames.Add(displayName);
                }
                foreach (var column in powerSourceColumns.Select(x => x.DisplayText))
                {
                    if (powerSupplyDisplayNames.Find(x => x == column) == null)
                    {
                        throw new InvalidDataException(column + " is not valid power supply column.");
                    }
                }
                var lstPowerSourceInfo = sheet.ExportData<PowerSourceInfo>(Constants.PowerSupplyFirstRowToExport, Constants.PowerSupplyFirstColumnToExport, sheet.Rows.Count(), sheet.Columns.Count());
                CheckExcelRowsData(lstPowerSourceInfo, Constants.powerSupplyRequiredFields, Constants.powerSupplyFloatFields, Constants.powerSupplyIntegerFields);
                // Every exported row's WireClass must be contained in Constants.WireClass; the
                // first row that fails stops validation.
                var powerSourceInfoWireClass = lstPowerSourceInfo.Select(a => a.WireClass);
                foreach (var wire in powerSourceInfoWireClass) { if (!Constants.WireClass.Contains(wire)) { throw new InvalidDataException("Expected wire class as A or B but passes " + wire + " value."); } }
            }
        }

        /// <summary>
        /// Validate  Estimation excel sheet
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidateEstimationCalcExcel(IWorkbook workbook)
        {
            // Estimation sheets are checked only through fixed cells: required cells must be
            // filled and label cells must match. No rows are exported.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.EstimationCalcRequiredFieldsValues);
                InvalidDataValidation(sheet, Constants.EstimationCalcDataFieldsValues);
            }
        }
        /// <summary>
        /// Validate  Configuration excel sheet
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidateConfiguratorExcel(IWorkbook workbook)
        {
            // Configurator sheets get the same cell-only checks as Estimation, using their own
            // Constants maps.
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.ConfiguratorCalcRequiredFieldsValues);
                InvalidDataValidation(sheet, Constants.ConfiguratorCalcDataFieldsValues);

            }
        }

        /// <summary>
        /// Validate SBUS excel sheet
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidateSBUSCalculatorExcel(IWorkbook workbook)
        {
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.SBUSCalcReqFieldValues);
                InvalidDataValidation(sheet, Constants.SBUSCalcDataFieldsValues);
                // Exports from the fixed start of row 4, column 1 (Syncfusion rows and columns
                // count from 1). An export that yields no rows is treated as missing device
                // details.
                List<DeviceDetail> deviceDetails = sheet.ExportData<DeviceDetail>(4, 1, sheet.Rows.Length, sheet.Columns.Length);
                if (deviceDetails == null || !deviceDetails.Any())
                {
                    throw new InvalidDataException("Device Details are missing in the uploaded sheet ");
                }
            }
        }

        /// <summary>
        /// Validate VAD Selection excel sheet
        /// </summary>
        /// <param name="workbook"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void ValidateVADSelectionExcel(IWorkbook workbook)
        {
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                // VAD sheets get the required-cell check only; no label cells are compared before
                // the device rows are exported.
                EmptyFieldsValidation(sheet, Constants.VADSelectionFieldValues);
                List<DeviceInfo> deviceInfo = sheet.ExportData<DeviceInfo>(4, 1, sheet.Rows.Length, sheet.Columns.Length);
                if (deviceInfo == null || !deviceInfo.Any())
                {
                    throw new InvalidDataException("Device Details are missing in the uploaded sheet ");
                }
            }
        }

        /// <summary>
        /// Validate Empty Fields present in excel sheet
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="requiredFields"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void EmptyFieldsValidation(IWorksheet sheet, Dictionary<string, string> requiredFields)
        {
            // Keys are cell addresses given to sheet.Range, and values are the readable field
            // names used in the error message. Cells are checked in dictionary order, and only the
            // first empty one is reported. A cell holding only spaces counts as filled.
            foreach (string requiredCell in requiredFields.Keys)
            {
                if (string.IsNullOrEmpty(sheet.Range[requiredCell].Value))
                {
                    throw new InvalidDataException(requiredFields[requiredCell] + " value is not provided.");
                }
            }
        }

        /// <summary>
        /// Validate calc mode Field present in excel 
        /// </summary>
        /// <param name="sheet"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void CalcModeFieldValidation(IWorksheet sheet)
        {
            // The header cell must equal Constants.CalcModeHeader exactly, with == on strings, so
            // case and surrounding spaces matter.
            string calcModeHeaderCellVal = sheet.Range[Constants.CalcModeHeaderCell].Value;
            if (string.IsNullOrEmpty(calcModeHeaderCellVal))
            {
                throw new InvalidDataException("Calculator Mode Header is not provided.");
            }
            if (calcModeHeaderCellVal != Constants.CalcModeHeader)
            {
                throw new InvalidDataException("Calculator Mode Header is not valid.");
            }
            string calcModeCellVal = sheet.Range[Constants.CalcModeCell].Value;
            // Unlike the header, the mode value is compared case-insensitively: both sides are
            // lowered with ToLower, so a mode typed in upper case still matches its lower-case
            // entry in Constants.calculationModes.
            if (!Constants.calculationModes.ToList().Exists(x => x.ToLower() == calcModeCellVal.ToLower()))
            {
                throw new InvalidDataException("Calculation mode value is not valid.");
            }
        }



        /// <summary>
        /// Validate if invalid data present in Excel Sheet
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="dataFields"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void InvalidDataValidation(IWorksheet sheet, Dictionary<string, string> dataFields)
        {
            // Each key is a cell address, and its value is the exact text that cell must hold.
            // Comparison is exact, so a label with a trailing space or different case fails. The
            // message quotes the expected text, not what the sheet contains.
            foreach (string dataCell in dataFields.Keys)
            {
                if (sheet.Range[dataCell].Value != dataFields[dataCell])
                {
                    throw new InvalidDataException(dataFields[dataCell] + " value is not valid.");
                }
            }
        }

        /// <summary>
        /// Validate Data other than numeric
        /// </summary>
        /// <param name="sheet"></param>
        /// <exception cref="InvalidDataException"></exception>
        private static void NumericDataValidation(IWorksheet sheet)
        {
            // The value passes when it parses as Int32 or as Single. For example "12" and "12.5"
            // pass, while an empty cell or "abc" fails because both TryParse calls return false.
            foreach (string numericCell in Constants.numericFields.Keys)
            {

                string cellValue = sheet.Range[numericCell].Value;

                bool IsInt32 = Int32.TryParse(cellValue, out int intOutPut);
                bool IsSingle = Single.TryParse(cellValue, out float floatOutPut);
                if (!IsInt32 && !IsSingle)
                {
                    throw new InvalidDataException(Constants.numericFields[numericCell] + " value is not a numeric value.");
                }
            }
        }

        /// <summary>
        /// dBLoss amplifier sheets use the same sequence as the power-supply check: cells, headers,
        /// row export, and row checks with float and integer lists.
        /// </summary>
        private static void ValidatedBLossCalcAmplifiersExcel(IWorkbook workbook)
        {
            foreach (IWorksheet sheet in workbook.Worksheets)
            {
                EmptyFieldsValidation(sheet, Constants.dBLossCalcAmplifiersRequiredFields);
                InvalidDataValidation(sheet, Constants.amplifiersDataFields);
                // Every amplifier header cell must be non-empty and present in
                // Constants.amplifierHeaders, and must also match the DisplayName of some
                // Amplifier property.
                var AmplifierColumns = sheet.Rows[Constants.AmplifierHeadersRow].Columns;
                if (AmplifierColumns.Where(x => string.IsNullOrEmpty(x.DisplayText) || !Constants.amplifierHeaders.Any(y => y == x.DisplayText)).Any())
                {
                    throw new InvalidDataException("Please provide the valid Amplifier details columns.");
                }

                PropertyInfo[] amplifierProps = typeof(Amplifier).GetProperties();
                List<string> amplifierDisplayNames = new List<string>();
                foreach (PropertyInfo info in amplifierProps)
                {
                    object[] attrs = typeof(Amplifier).GetProperty(info.Name).GetCustomAttributes(typeof(DisplayNameAttribute), false);
                    string displayName = attrs.Length > 0 ? (attrs[0] as DisplayNameAttribute).DisplayName : "";
                    amplifierDisplayNames.Add(displayName);
                }
                foreach (var column in AmplifierColumns.Select(x => x.DisplayText))
                {
                    if (amplifierDisplayNames.Find(x => x == column) == null)
                    {
                        throw new InvalidDataException(column + " is not valid Amplifier column.");
                    }
                }
                var lstAmplifierInfo = sheet.ExportData<Amplifier>(Constants.AmplifiersFirstRowToExport, Constants.AmplifiersFirstColumnToExport, sheet.Rows.Length, sheet.Columns.Length);
                // Amplifier rows are checked for required, float and integer fields in that order,
                // using the amplifier lists from Constants.
                CheckExcelRowsData(lstAmplifierInfo, Constants.amplifierRequiredFields, Constants.amplifierFloatFields, Constants.amplifierIntegerFields);
                var AmplifierInfoWireClass = lstAmplifierInfo.Select(a => a.WireClass);
                // As with power supplies, each amplifier row's WireClass must be one of the values
                // in Constants.WireClass, and the first mismatch ends validation with an
                // InvalidDataException.
                foreach (var wire in AmplifierInfoWireClass) { if (!Constants.WireClass.Contains(wire)) { throw new InvalidDataException("Expected wire class as A or B but passes " + wire + " value."); } }
            }
        }

    }
}
