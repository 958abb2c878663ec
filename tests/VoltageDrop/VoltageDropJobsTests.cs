namespace DRABEBEX.Tests.VoltageDrop
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using ClosedXML.Excel;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;
    using Xunit;
    using static DRABEBEX.Tests.Support.CalcApi;

    /// <summary>
    /// The voltage-drop jobs and the HotFire import through the API, on power supplies and device
    /// settings loaded by the admin flow. The ESD-brand stand-in grants FireLite (a default brand), not Gamewell FCI.
    /// </summary>
    public class VoltageDropJobsTests
    {
        private static readonly Lazy<int> Brand = new(() =>
        {
            BrandData.LoadDeviceSetting(CalculatorType.VoltageDrop, Workbooks.VoltageDropDeviceSettings());
            return BrandData.Load("FireLite", Workbooks.VoltageDrop("FireLite"));
        });

        private static object Kv(int id, string value) => new { Id = id, Value = value };

        // A 24 V source, one 12 AWG circuit: three 15 cd horn strobes drawing 0.1, 0.2 and 0.3 A at 100, 50 and 50 ft.
        private static object Source(string type) => new
        {
            BrandId = Brand.Value, PowerSourceName = "NAC-10", PowerSupplyDetails = new { Id = 1, Name = "NAC-10", ModelNumber = "NAC-10 CLASS B" },
            NominalVoltage = 24, MinimumDeviceVoltage = 16, measurement = "feet",
            WireGaugeSize = Kv(1, "12"), WireGaugeType = Kv(1, "Stranded"), WireType = Kv(1, "Uncoated"), WireClass = Kv(2, "B"),
            Circuits = new[]
            {
                new
                {
                    Id = 1, Name = "NAC 1", Amps = 3, WireGaugeType = Kv(1, "Stranded"), WireType = Kv(1, "Uncoated"), WireClass = "B", voltCalcType = type,
                    Devices = new[] { 0.1, 0.2, 0.3 }.Select((amps, i) => new { Id = i, Sequence = i + 1, DeviceType = "Horn Strobe", Candela = "15", Distance = i == 0 ? 100 : 50, CurrentDrawn = amps }),
                },
            },
        };

        [Fact]
        public void LookupsComeFromTheDeviceSettingsAndPowerSupplies()
        {
            var supply = Get($"voltagedropcalculation/powersupplydetails?brandId={Brand.Value}").Single();
            Assert.Equal("NAC-10 CLASS B", (string)supply["Power Source Model"]["Value"]);
            Assert.Equal("30", (string)supply["Xenon"].Single(x => (int)x["Candela"] == 15)["Value"]);

            var hornStrobe = Get("voltagedropcalculation/getDeviceSetting").Single(d => (string)d["DeviceType"]["Value"] == "Horn Strobe");
            Assert.Equal(new[] { "15", "75" }, hornStrobe["Candela"].Select(c => (string)c));
            Assert.True((bool)hornStrobe["IsXenon"]);

            const string Setting = "voltagedropcalculation/getDeviceSettingCurrent?deviceType={0}&tone=Horn&volume=High&candela=15&pattern=Temporal&deviceCurrent=85";
            Assert.Equal("0.085", (string)Get(string.Format(Setting, "Custom"))["current"]);
            Assert.NotEqual("0.085", (string)Get(string.Format(Setting, "Horn Strobe"))["current"]);
        }

        [Theory]
        [InlineData("pointToPoint", 23.76, 23.66, 23.60, 0.40)]
        [InlineData("nLoad", 23.52, 23.60, 23.76, 0.48)]
        [InlineData("centralLoad", 23.76, 23.76, 23.76, 0.24)]
        public void EachCircuitCalculationTypeGivesEachDeviceItsVoltage(string type, double first, double second, double third, double drop)
        {
            var circuit = Post("voltagedropcalculation/calculate", Source(type))["circuits"].Single();

            Assert.Equal(new[] { first, second, third }, circuit["devices"].Select(d => (double)d["voltage"]));
            Assert.Equal(drop, (double)circuit["voltageDrop"], 3);
        }

        [Fact]
        public void ReportRecalculatesEachSourceWithItsRushCurrent()
        {
            var report = Post("voltagedropcalculation/report", new[] { Source("pointToPoint") }).Single();

            Assert.Equal("NAC-10 CLASS B", (string)report["powersource"]["powerSourceModel"]);
            // Three xenon 15 cd strobes against the table's 30: 3 * 1.1 / 30 * 100.
            Assert.Equal(11, (double)report["circuits"][0]["rushCurrent"], 2);
        }

        [Fact]
        public void SavedCalculationsAreListedReadImportedAndDeleted()
        {
            string project = "calc10-vd-" + Guid.NewGuid();
            string id = (string)Post("voltagedropcalculation/savevoltagedropinputconfig", new { ProjectId = project, ExportInputConfig = new[] { Source("pointToPoint") } })["CalculationId"];

            var stored = Get($"voltagedropcalculation/getcalculationconfig?calculationId={id}");
            var variant = stored["exportInputConfig"].Single();
            Assert.Equal("001", (string)variant["serialNo"]);
            variant["serialNo"] = null;
            Post("voltagedropcalculation/saveoldvoltagedropprojects", stored);
            Delete($"voltagedropcalculation/deletecalculation?calculationid={id}&serialno=001");
            var listed = Get($"voltagedropcalculation/getsavedcalculationslist?projectId={project}").Single();
            Assert.Equal(new[] { "002" }, listed["calculationVariants"].Select(v => (string)v["serialNo"]));

            string other = "calc10-vd-" + Guid.NewGuid();
            string imported = (string)Post("voltagedropcalculation/importvoltagedropinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = stored["exportInputConfig"] });
            Assert.Equal("NAC-10", (string)Get($"voltagedropcalculation/getsavedcalculationslist?projectId={other}").Single(c => (string)c["calculationId"] == imported)["calculationVariants"][0]["variantName"]);
        }

        [Fact]
        public void HotFireWorkbookIsImportedThenSaved()
        {
            string project = "calc10-hotfire-" + Guid.NewGuid();
            var imported = ImportHotFire(project, "FireLite", "NAC-10", 200)["data"]["exportInputConfig"].Single();
            Assert.Equal(Brand.Value, (int)imported["brandId"]);
            Assert.Equal(2, imported["circuitsConfig"][0]["devices"].Count());

            var sources = new JArray(new JObject
            {
                ["PowerSourceName"] = "PS1", ["ModelNumber"] = "NAC-10", ["Brand"] = "FireLite", ["WireClass"] = "CLASS B", ["Nominalvoltage"] = "24", ["Powertype"] = "DC",
                ["Circuits"] = new JArray(new JObject { ["CircuitName"] = "NAC 1", ["Amps"] = "3", ["AWG"] = "12", ["Type"] = "NAC", ["devices"] = new JArray(new JObject { ["ModelID"] = "Horn Strobe", ["Candela"] = "15", ["Distance"] = "40" }) }),
            });
            Post($"voltagedropcalculation/saveHotFireProject?projectId={project}", sources);
            Assert.Equal("PS1", (string)Get($"voltagedropcalculation/getsavedcalculationslist?projectId={project}").Single()["calculationVariants"].Single()["variantName"]);
        }

        [Fact]
        public void HotFireWorkbookOfABrandTheUserMayNotUseIsRefused()
        {
            BrandData.Load("Gamewell FCI", Workbooks.VoltageDrop("Gamewell FCI"));

            Assert.Contains("access", (string)ImportHotFire("calc10-hotfire", "Gamewell FCI", "NAC-10", 400)["errorMessage"]);
        }

        [Fact]
        public void HotFirePowerSourceTheBrandDoesNotHaveIsLeftOut()
        {
            Assert.Empty(ImportHotFire("calc10-hotfire", "FireLite", "XYZ-99", 200)["data"]["exportInputConfig"]);
        }

        // A HotFire export: a cover sheet, then power sources, circuits and devices, each with headers in row 1.
        private static JToken ImportHotFire(string project, string brand, string model, int status)
        {
            _ = Brand.Value;
            var workbook = new XLWorkbook();
            workbook.AddWorksheet("Project");
            Workbooks.Row(workbook.AddWorksheet("Power Sources"), 1, 1, "Power Source Name (Unique)", "Model Number", "Brand", "Class", "Volts", "Power");
            Workbooks.Row(workbook.Worksheet(2), 2, 1, "PS1", model, brand, "CLASS B", 24, "DC");
            Workbooks.Row(workbook.AddWorksheet("Circuits"), 1, 1, "Power Source", "Circuit Name (Unique)", "Amps", "AWG", "Class A Wire Length", "Type");
            Workbooks.Row(workbook.Worksheet(3), 2, 1, "PS1", "NAC 1", 3, 12, 0, "NAC");
            var devices = workbook.AddWorksheet("Devices");
            Workbooks.Row(devices, 1, 1, "Power Source", "Circuit Name", "Model ID", "Candela", "Tone", "Volume", "Pattern", "Distance from previous device", "Wire", "QTY", "Type");
            Workbooks.Row(devices, 2, 1, "PS1", "NAC 1", "Horn Strobe", 15, "Horn", "High", "Temporal", 40, "12", 1, "NAC");
            Workbooks.Row(devices, 3, 1, "PS1", "NAC 1", "Horn Strobe", 75, "Horn", "Low", "Temporal", 30, "12", 1, "NAC");
            var file = new ByteArrayContent(Workbooks.ToBytes(workbook));
            return Send(HttpMethod.Post, $"voltagedropcalculation/ImportHotFire?projectId={project}", new MultipartFormDataContent { { file, "formFile", "hotfire.xlsx" } }, status);
        }
    }
}
