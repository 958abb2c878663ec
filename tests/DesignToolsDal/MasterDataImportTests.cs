/*
 * Builds spreadsheets in memory with ClosedXML through Workbooks and feeds them to the import
 * code, in one of two forms. One is a temp .xlsx path for DataExtractionFactory's file entry
 * points. The other is a Syncfusion IWorkbook for the device-setting extraction and validation.
 * The battery test detects the calculator type, extracts the panel variants, and writes them into
 * a brand file found through a temporary JSON brand index. The theory tests corrupt one cell each
 * and compare the exact message that comes back. The device-setting test points the shared
 * resource path at a unique folder for its duration and restores it afterwards.
 */
namespace DRABEBEX.Tests.DesignToolsDal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ClosedXML.Excel;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ExcelDataExtraction;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Validation;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Syncfusion.XlsIO;
    using Xunit;

    /// <summary>
    /// The master-data and device-setting import through 004's validation, extraction and repositories.
    /// </summary>
    public class MasterDataImportTests
    {
        /// <summary>
        /// Logger on NullLoggerFactory, so these tests produce no log output.
        /// </summary>
        private readonly JsonOperations json = new JsonOperations(new Logger(NullLoggerFactory.Instance));

        /// <summary>
        /// Writes to a unique temp path and returns it, because the factory's entry points read
        /// from a file.
        /// </summary>
        private static string Save(XLWorkbook workbook)
        {
            string path = Path.Combine(Path.GetTempPath(), "DesignToolsDal-" + Guid.NewGuid() + ".xlsx");
            File.WriteAllBytes(path, Workbooks.ToBytes(workbook));
            return path;
        }

        /// <summary>
        /// Converts the ClosedXML workbook to bytes and reopens it in XlsIO from memory, with no
        /// file involved.
        /// </summary>
        private static IWorkbook Open(XLWorkbook workbook) => new ExcelEngine().Excel.Workbooks.Open(new MemoryStream(Workbooks.ToBytes(workbook)));

        [Fact]
        public void BatteryWorkbookBecomesTheBrandFile()
        {
            string path = Save(Workbooks.Battery("DalTest"));
            var factory = new DataExtractionFactory();
            // The calculator type is read from the sheet itself, not passed in by the caller.
            Assert.Equal(CalculatorType.Battery, factory.GetBaseCalculatorData(path).CalculatorType);
            var data = (BatteryCalculatorData)factory.GetUploadedExcelSheetData(path);

            // Picks one variant by name and checks its modules, auxiliary modules, device modules
            // and simple-calculation flag as extracted from the workbook.
            var inspire = data.PanelVariants.Single(p => p.PanelVariantName == "Inspire 10");
            Assert.Contains(inspire.PanelVariantDetails.PanelModules, m => m.DisplayName == "PMB-AUX");
            Assert.Equal(2, inspire.PanelVariantDetails.AuxiliaryDeviceModules.Count);
            Assert.Equal(4, inspire.PanelVariantDetails.DeviceModules.Count);
            Assert.True(inspire.PanelVariantDetails.simpleCalculationVal);
            var eightLoops = data.PanelVariants.Single(p => p.PanelVariantName == "Panel 8L");
            Assert.True(eightLoops.IsSounderCircuit && eightLoops.DataSharingBattery);
            // The tuple compares the loop maximum, the NAC circuit count and the derating factor
            // in one assertion.
            Assert.Equal((8, 4, 1.25f), (eightLoops.MaxLoopsCount, eightLoops.NACCircuit, eightLoops.DeratingFactor));

            string index = Path.Combine(Path.GetTempPath(), "DesignToolsDal-" + Guid.NewGuid() + ".json");
            // A one-entry brand index maps the name "DalTest" to id 99 for the battery calculator.
            this.json.WriteJsonDataToFile(index, new List<Brand> { new Brand { BrandId = 99, BrandName = "DalTest", CalculatorType = CalculatorType.Battery } });
            var sheets = new DataSheetRepository(this.json, null, index);
            // Writes the data by brand name, then reads it back by id 99, which only works if the
            // index resolves the name to the id. Variants come back in workbook order.
            sheets.UpdateBrandCalculatorData("DalTest", CalculatorType.Battery, data);
            Assert.Equal(new[] { "Panel 2L", "Panel 8L", "Inspire 10" }, sheets.GetBrandCalculatorData<BatteryCalculatorData>(99, CalculatorType.Battery).PanelVariants.Select(p => p.PanelVariantName));
        }

        /// <summary>
        /// Each case overwrites a single cell on the first sheet, and must make the import fail
        /// with exactly this message.
        /// </summary>
        [Theory]
        [InlineData("A1", "Mode", "Calculator Mode Header is not valid.")]
        [InlineData("B1", "Abacus", "Calculation mode value is not valid.")]
        [InlineData("B2", "", "Brand value is not provided.")]
        [InlineData("A3", "Panel", "Panel Variant value is not valid.")]
        [InlineData("C3", "many", "No Of Loops value is not a numeric value.")]
        [InlineData("B4", "Kind", "Please provide the valid panel variant details columns.")]
        [InlineData("E7", "lots", "Expected float value but passed lots value.")]
        [InlineData("C7", "", "Required fields are not provided.")]
        public void MalformedBatteryWorkbookIsRefusedWithItsMessage(string cell, string value, string message)
        {
            var workbook = Workbooks.Battery("DalTest");
            workbook.Worksheet(1).Cell(cell).Value = value;
            // Record.Exception returns null when nothing is thrown, so a workbook that imports
            // cleanly fails this test on .Message.
            Assert.Equal(message, Record.Exception(() => new DataExtractionFactory().GetUploadedExcelSheetData(Save(workbook))).Message);
        }

        [Fact]
        public void DeviceSettingsAreExtractedWrittenAndReadBack()
        {
            var factory = new DataExtractionFactory();
            var voltageDrop = factory.ExtractDeviceSettingData(Open(Workbooks.VoltageDropDeviceSettings()), CalculatorType.VoltageDrop).ToList();
            var dBLoss = factory.ExtractDeviceSettingData(Open(Workbooks.DBLossDeviceSettings()), CalculatorType.dBLoss).ToList();

            string shared = FilePathConstants.DeviceSettingResourceFile;
            // The shared template keeps its {0} slot but moves into a unique folder, so this write
            // cannot disturb other tests. The finally block puts the shared path back even when an
            // assertion fails.
            FilePathConstants.DeviceSettingResourceFile = "/DesignTools/DalTest-" + Guid.NewGuid() + "/DeviceSetting_{0}.json";
            try
            {
                var repository = new DeviceSettingRepository(this.json);
                repository.UpdateDeviceSettingData(CalculatorType.VoltageDrop, new DeviceSettings<ToolDeviceSettings> { Devices = voltageDrop });
                repository.UpdateDeviceSettingData(CalculatorType.dBLoss, new DeviceSettings<ToolDeviceSettings> { Devices = dBLoss });

                // Device values are read back as strings, in workbook order.
                Assert.Equal(new[] { "0.066", "0.139", "0.094" }, repository.GetVoltageDropDeviceSetting().Devices.Select(d => d.DeviceCurrent));
                Assert.Equal(new[] { "79", "85", "94" }, repository.GetDBLOSSDeviceSetting().Devices.Select(d => d.DevicedBRating));
            }
            finally
            {
                FilePathConstants.DeviceSettingResourceFile = shared;
            }
        }

        [Fact]
        public void MalformedDeviceSettingsAreRefusedWithTheirMessages()
        {
            var voltageDrop = Workbooks.VoltageDropDeviceSettings();
            // C4 holds a level that must be low, medium, high or blank; B5 below holds a number.
            voltageDrop.Worksheet(1).Cell("C4").Value = "Loud";
            var dBLoss = Workbooks.DBLossDeviceSettings();
            dBLoss.Worksheet(1).Cell("B5").Value = "two";

            Assert.Equal("Expected low, medium, high or blank but passes Loud value.", Assert.Throws<InvalidDataException>(() => DataValidationHelper.ValidateDeviceSettingExcel(Open(voltageDrop), CalculatorType.VoltageDrop)).Message);
            Assert.Equal("Expected float value but passed two value.", Assert.Throws<InvalidDataException>(() => DataValidationHelper.ValidateDeviceSettingExcel(Open(dBLoss), CalculatorType.dBLoss)).Message);
            // A valid dB-loss sheet checked as the SBUS type is refused as a whole, before any
            // cell is checked. The messages are compared verbatim, wording included.
            Assert.Equal("Invalid Device Setting File", Assert.Throws<InvalidDataException>(() => DataValidationHelper.ValidateDeviceSettingExcel(Open(dBLoss), CalculatorType.SBUS)).Message);
        }
    }
}
