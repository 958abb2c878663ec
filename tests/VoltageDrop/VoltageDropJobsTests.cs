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
    /// The voltage-drop jobs and the HotFire import on data loaded by the admin flow. The ESD-brand
    /// stand-in grants FireLite (a default brand), not Gamewell FCI.
    /// </summary>
    public class VoltageDropJobsTests
    {
        internal static readonly Lazy<int> Brand = new(() =>
        {
            BrandData.LoadDeviceSetting(CalculatorType.VoltageDrop, Workbooks.VoltageDropDeviceSettings());
            return BrandData.Load("FireLite", Workbooks.VoltageDrop("FireLite"));
        });

        // 24 V, one 12 AWG stranded uncoated circuit: three 15 cd horn strobes of 0.1, 0.2 and 0.3 A at 100, 50 and 50 ft (or metres).
        private static object Source(string type, string measurement = "feet") => new
        {
            BrandId = Brand.Value, measurement, PowerSourceName = "NAC-10", PowerSupplyDetails = new { Name = "NAC-10", ModelNumber = "NAC-10 CLASS B" }, NominalVoltage = 24,
            WireGaugeSize = new { Id = 1, Value = "12" }, WireGaugeType = new { Id = 1 }, WireType = new { Id = 1 },
            Circuits = new[]
            {
                new
                {
                    Id = 1, Name = "NAC 1", voltCalcType = type,
                    Devices = new[] { 0.1, 0.2, 0.3 }.Select((amps, i) => new { Sequence = i + 1, DeviceType = "Horn Strobe", Candela = "15", Distance = i == 0 ? 100 : 50, CurrentDrawn = amps }),
                },
            },
        };

        [Fact]
        public void LookupsComeFromTheDeviceSettingsAndPowerSupplies()
        {
            var supply = Get($"voltagedropcalculation/powersupplydetails?brandId={Brand.Value}").Single();
            Assert.Equal("30", (string)supply["Xenon"].Single(x => (int)x["Candela"] == 15)["Value"]);
            var hornStrobe = Get("voltagedropcalculation/getDeviceSetting").Single(d => (string)d["DeviceType"]["Value"] == "Horn Strobe");
            Assert.Equal(new[] { "15", "75" }, hornStrobe["Candela"].Select(c => (string)c));

            const string Current = "voltagedropcalculation/getDeviceSettingCurrent?deviceType={0}&tone=Horn&volume=High&candela=15&pattern=Temporal&deviceCurrent=85";
            Assert.Equal("0.085", (string)Get(string.Format(Current, "Custom"))["current"]);
            Assert.NotEqual("0.085", (string)Get(string.Format(Current, "Horn Strobe"))["current"]);
        }

        [Theory]
        [InlineData("pointToPoint", 23.76, 23.66, 23.60, 0.40)]
        [InlineData("nLoad", 23.52, 23.60, 23.76, 0.48)]
        [InlineData("centralLoad", 23.76, 23.76, 23.76, 0.24)]
        [InlineData("nLoad", 22.44, 22.70, 23.22, 1.56, "metre")]
        public void EachCircuitCalculationTypeGivesEachDeviceItsVoltage(string type, double first, double second, double third, double drop, string measurement = "feet")
        {
            var circuit = Post("voltagedropcalculation/calculate", Source(type, measurement))["circuits"].Single();

            Assert.Equal(new[] { first, second, third }, circuit["devices"].Select(d => (double)d["voltage"]));
            Assert.Equal(drop, (double)circuit["voltageDrop"], 3);
        }

        [Fact]
        public void ReportRecalculatesWithTheRushCurrent()
        {
            // Three xenon 15 cd strobes against the power supply's 30: 3 * 1.1 / 30 * 100.
            Assert.Equal(11, (double)Post("voltagedropcalculation/report", new[] { Source("pointToPoint") })[0]["circuits"][0]["rushCurrent"], 2);
        }

        [Fact]
        public void SavedCalculationsAreReadListedImportedAndDeleted()
        {
            string project = "calc10-vd-" + Guid.NewGuid();
            string id = (string)Post("voltagedropcalculation/savevoltagedropinputconfig", new { ProjectId = project, ExportInputConfig = new[] { Source("nLoad") } })["CalculationId"];
            var stored = Get($"voltagedropcalculation/getcalculationconfig?calculationId={id}");
            var variant = stored["exportInputConfig"].Single();
            Assert.Equal("001", (string)variant["serialNo"]);

            variant["serialNo"] = null;
            Post("voltagedropcalculation/saveoldvoltagedropprojects", stored);
            Delete($"voltagedropcalculation/deletecalculation?calculationid={id}&serialno=001");
            Assert.Equal("002", (string)Variants(project).Single()["serialNo"]);

            string other = "calc10-vd-" + Guid.NewGuid();
            Post("voltagedropcalculation/importvoltagedropinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = stored["exportInputConfig"] });
            Assert.Equal("NAC-10", (string)Variants(other).Single()["variantName"]);
        }

        [Fact]
        public void HotFireWorkbookIsImportedThenSaved()
        {
            var imported = ImportHotFire("FireLite", "NAC-10", 200)["data"]["exportInputConfig"].Single();
            Assert.Equal(2, imported["circuitsConfig"][0]["devices"].Count());

            string project = "calc10-hotfire-" + Guid.NewGuid();
            Post($"voltagedropcalculation/saveHotFireProject?projectId={project}", JArray.Parse("[{PowerSourceName:'PS1',ModelNumber:'NAC-10',Brand:'FireLite',WireClass:'CLASS B',Nominalvoltage:'24'," +
                "Circuits:[{CircuitName:'NAC 1',Amps:'3',AWG:'12',devices:[{ModelID:'Horn Strobe',Candela:'15',Distance:'40'}]}]}]"));
            Assert.Equal("PS1", (string)Variants(project).Single()["variantName"]);
        }

        [Fact]
        public void HotFireWorkbookOfABrandTheUserMayNotUseIsRefused()
        {
            BrandData.Load("Gamewell FCI", Workbooks.VoltageDrop("Gamewell FCI"));

            Assert.Contains("access", (string)ImportHotFire("Gamewell FCI", "NAC-10", 400)["errorMessage"]);
        }

        [Fact]
        public void HotFirePowerSourceTheBrandDoesNotHaveIsLeftOut()
        {
            Assert.Empty(ImportHotFire("FireLite", "XYZ-99", 200)["data"]["exportInputConfig"]);
        }

        private static JToken Variants(string project) => Get($"voltagedropcalculation/getsavedcalculationslist?projectId={project}").Single()["calculationVariants"];

        // A HotFire export: a cover sheet, then power sources, circuits and devices, headers in row 1.
        private static JToken ImportHotFire(string brand, string model, int status)
        {
            _ = Brand.Value;
            var workbook = new XLWorkbook();
            workbook.AddWorksheet("Project");
            var sources = workbook.AddWorksheet("Power Sources");
            Workbooks.Row(sources, 1, 1, "Power Source Name (Unique)", "Model Number", "Brand", "Class", "Volts", "Power");
            Workbooks.Row(sources, 2, 1, "PS1", model, brand, "CLASS B", 24, "DC");
            var circuits = workbook.AddWorksheet("Circuits");
            Workbooks.Row(circuits, 1, 1, "Power Source", "Circuit Name (Unique)", "Amps", "AWG", "Type");
            Workbooks.Row(circuits, 2, 1, "PS1", "NAC 1", 3, 12, "NAC");
            var devices = workbook.AddWorksheet("Devices");
            Workbooks.Row(devices, 1, 1, "Power Source", "Circuit Name", "Model ID", "Candela", "Tone", "Volume", "Pattern", "Distance from previous device");
            Workbooks.Row(devices, 2, 1, "PS1", "NAC 1", "Horn Strobe", 15, "Horn", "High", "Temporal", 40);
            Workbooks.Row(devices, 3, 1, "PS1", "NAC 1", "Horn Strobe", 75, "Horn", "Low", "Temporal", 30);
            var file = new MultipartFormDataContent { { new ByteArrayContent(Workbooks.ToBytes(workbook)), "formFile", "hotfire.xlsx" } };
            return Send(HttpMethod.Post, "voltagedropcalculation/ImportHotFire?projectId=calc10-hotfire", file, status);
        }
    }
}
