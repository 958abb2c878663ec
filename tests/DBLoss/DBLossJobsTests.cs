namespace DRABEBEX.Tests.DBLoss
{
    using System;
    using System.Linq;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;
    using Xunit;
    using static DRABEBEX.Tests.Support.CalcApi;

    /// <summary>
    /// The dB-loss jobs through the API, on amplifiers and device settings loaded by the admin flow.
    /// </summary>
    public class DBLossJobsTests
    {
        private static readonly Lazy<int> Brand = new(() =>
        {
            BrandData.LoadDeviceSetting(CalculatorType.dBLoss, Workbooks.DBLossDeviceSettings());
            return BrandData.Load("Notifier UL", Workbooks.DBLoss("Notifier UL"));
        });

        private static object Kv(int id, string value) => new { Id = id, Value = value };

        // A 25 V amplifier feeding one 12 AWG circuit: 1 W at 100 ft (rated 90 dB), then 2 W 100 ft further (84 dB).
        private static object Amplifier(string type) => new
        {
            BrandId = Brand.Value, AmplifierName = "AMP-50", AmplifierDetails = new { Id = 1, Name = "AMP-50", ModelNumber = "AMP-50 CLASS B" },
            SystemVoltage = 25, SystemWattage = 50, MaximumdBLoss = 3, measurement = "feet",
            WireGaugeSize = Kv(1, "12"), WireGaugeType = Kv(1, "Stranded"), WireType = Kv(1, "Uncoated"), WireClass = Kv(2, "B"),
            Circuits = new[]
            {
                new
                {
                    Id = 1, Name = "SPK 1", MaxCircuitWattage = 25, WireGaugeType = Kv(1, "Stranded"), WireType = Kv(1, "Uncoated"), WireClass = "B", dBCalcType = type,
                    Devices = new[] { new { Id = 1, Sequence = 1, DeviceType = "Speaker", WireLength = 100, Watts = 1, DevicedBRating = 90 }, new { Id = 2, Sequence = 2, DeviceType = "Speaker", WireLength = 100, Watts = 2, DevicedBRating = 84 } },
                },
            },
        };

        // Loss of a load of the given watts at the end of feet of 12 AWG (1.98 ohm per 1000 ft): 20 log10(1 + Zwire / (V²/W)).
        private static double Loss(double watts, double feet) => 20 * Math.Log10(1 + (feet * 2 * 1.98 / 1000 / (25.0 * 25 / watts)));

        [Fact]
        public void AmplifiersComeFromTheBrandWorkbook()
        {
            var amplifiers = Get($"dblosscalculation/getamplifiers?brandId={Brand.Value}");

            var amp = amplifiers.Single(a => (string)a["Amplifier Name"] == "AMP-100");
            Assert.Equal(70.7, (double)amp["System Voltage"], 3);
            Assert.Equal(1, (int)amp["Wire Class"]);
            Assert.Equal(4, (int)amp["No of circuits"]);
        }

        [Fact]
        public void DeviceRatingsComeFromTheDeviceSettingsElseFromTheCaller()
        {
            _ = Brand.Value;
            var device = Get("dblosscalculation/getdevices").First();
            string type = (string)device["DeviceType"]["Value"], watts = (string)device["Watts"][0];

            Assert.NotEqual("0", (string)Get($"dblosscalculation/getdevicedbrating?deviceType={type}&watts={watts}")["Device dB Rating"]);
            Assert.Equal("88", (string)Get("dblosscalculation/getdevicedbrating?deviceType=Custom&watts=3&devicedBRating=88")["Device dB Rating"]);
        }

        [Theory]
        [InlineData("Lumpsum", 3, 200)]
        [InlineData("PointToPoint", 1, 100)]
        public void EachCalculationTypeTakesTheLossOffEachDevicesOwnRating(string type, double firstWatts, double firstFeet)
        {
            var circuit = Post("dblosscalculation/calculate", Amplifier(type))["circuits"][0];

            var devices = circuit["devices"];
            Assert.Equal(90 - Loss(firstWatts, firstFeet), (double)devices[0]["dBAtDevice"], 6);
            Assert.Equal(84 - Loss(3, 200), (double)devices[1]["dBAtDevice"], 6);
            Assert.Equal(Loss(3, 200), (double)circuit["dBLoss"], 6);
        }

        [Fact]
        public void ReportRecalculatesEachAmplifier()
        {
            var report = Post("dblosscalculation/report", new[] { Amplifier("Lumpsum") }).Single();

            Assert.Equal("AMP-50 CLASS B", (string)report["amplifierModel"]);
            Assert.Equal(3, (double)report["overallWatts"]);
            Assert.Equal(Loss(3, 200), (double)report["circuits"][0]["dBLoss"], 6);
        }

        [Fact]
        public void SavedCalculationsAreListedReadImportedAndDeleted()
        {
            string project = "calc10-dbloss-" + Guid.NewGuid();
            var saved = Post("dblosscalculation/savedblossinputconfig", new { ProjectId = project, ExportInputConfig = new[] { Amplifier("PointToPoint") } });
            string id = (string)saved["CalculationId"];

            var stored = Get($"dblosscalculation/getdblossinputconfig?calculationId={id}");
            var variant = stored["exportInputConfig"].Single();
            Assert.Equal("001", (string)variant["serialNo"]);
            Assert.Equal(84 - Loss(3, 200), (double)variant["circuitsConfig"][0]["devices"][1]["dBAtDevice"], 6);

            variant["serialNo"] = null;
            Post("dblosscalculation/saveolddblossProjects", stored);
            Delete($"dblosscalculation/deletecalculation?calculationid={id}&serialno=001");
            var listed = Get($"dblosscalculation/getsavedcalculationslist?projectId={project}").Single();
            Assert.Equal(id, (string)listed["calculationId"]);
            Assert.Equal(new[] { "002" }, listed["calculationVariants"].Select(v => (string)v["serialNo"]));

            string other = "calc10-dbloss-" + Guid.NewGuid();
            string imported = (string)Post("dblosscalculation/importdblossinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = stored["exportInputConfig"] });
            Assert.Equal("AMP-50", (string)Get($"dblosscalculation/getsavedcalculationslist?projectId={other}").Single(c => (string)c["calculationId"] == imported)["calculationVariants"][0]["variantName"]);
        }
    }
}
