/*
 * Drives the dB-loss calculator end to end through CalcApi's Get, Post and Delete, on one brand
 * workbook and one device-settings workbook loaded once for the whole class. Amplifier builds a
 * request body with one two-device circuit, and Loss recomputes the expected drop so that every
 * assertion checks the service's numbers against the same formula. The tests cover the lookup
 * routes, both calculation types, the report, and the cycle of saving, reading, re-saving,
 * deleting and importing a calculation. The saving test gives each project a Guid-suffixed name,
 * so runs never collide in the persistent store.
 */
namespace DRABEBEX.Tests.DBLoss
{
    using System;
    using System.Linq;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;
    using Xunit;
    using static DRABEBEX.Tests.Support.CalcApi;

    /// <summary>The dB-loss jobs on amplifiers and device settings loaded by the admin flow.</summary>
    public class DBLossJobsTests
    {
        /// <summary>
        /// Nothing loads until Brand.Value is first read, and then it loads only once, so all tests
        /// share one load. The device settings are loaded before the brand workbook, and the id of
        /// the brand workbook is what Value returns.
        /// </summary>
        private static readonly Lazy<int> Brand = new(() =>
        {
            BrandData.LoadDeviceSetting(CalculatorType.dBLoss, Workbooks.DBLossDeviceSettings());
            return BrandData.Load("Notifier UL", Workbooks.DBLoss("Notifier UL"));
        });

        // 25 V, one 12 AWG stranded uncoated circuit: 1 W at 100 ft (rated 90 dB), then 2 W 100 ft further (84 dB).
        private static object Amplifier(string type) => new
        {
            BrandId = Brand.Value, AmplifierName = "AMP-50", AmplifierDetails = new { Name = "AMP-50", ModelNumber = "AMP-50 CLASS B" }, SystemVoltage = 25,
            WireGaugeSize = new { Id = 1, Value = "12" }, WireGaugeType = new { Id = 1 }, WireType = new { Id = 1 },
            Circuits = new[]
            {
                new
                {
                    // dBCalcType is the only field the callers vary ("Lumpsum" or "PointToPoint");
                    // everything else is the same in every request.
                    Id = 1, WireGaugeType = new { Id = 1 }, WireType = new { Id = 1 }, dBCalcType = type,
                    Devices = new[] { new { Sequence = 1, WireLength = 100, Watts = 1, DevicedBRating = 90 }, new { Sequence = 2, WireLength = 100, Watts = 2, DevicedBRating = 84 } },
                },
            },
        };

        // Loss of watts at the end of feet of wire (1.98 ohm per 1000 ft): 20 log10(1 + Zwire / (V²/W)).
        private static double Loss(double watts, double feet) => 20 * Math.Log10(1 + (feet * 2 * 1.98 / 1000 / (25.0 * 25 / watts)));

        /// <summary>
        /// At 3 W over 200 ft the wire resistance is 200 × 2 × 1.98 / 1000 = 0.792 Ω. The load is
        /// 25² / 3 ≈ 208.3 Ω. That gives 20 log10(1.0038) ≈ 0.033 dB. At 1 W over 100 ft the same
        /// formula gives about 0.0055 dB.
        /// </summary>
        [Fact]
        public void LookupsComeFromTheBrandWorkbookAndDeviceSettings()
        {
            // The lookup finds this amplifier by the display-style key "Amplifier Name", not by
            // the name used in the request body, and expects exactly one match.
            var amplifier = Get($"dblosscalculation/getamplifiers?brandId={Brand.Value}").Single(a => (string)a["Amplifier Name"] == "AMP-100");
            Assert.Equal(70.7, (double)amplifier["System Voltage"], 3);

            var device = Get("dblosscalculation/getdevices").First();
            // The device type and the first wattage come from the first shipped device, so the
            // query names a real device type and a real wattage, and asks for a rating of 88.
            string rating = $"dblosscalculation/getdevicedbrating?deviceType={device["DeviceType"]["Value"]}&watts={device["Watts"][0]}&devicedBRating=88";
            // For a shipped device type, the service answers with its own rating instead of
            // echoing back the 88 it was sent.
            Assert.NotEqual("88", (string)Get(rating)["Device dB Rating"]);
            // Putting "Custom" in front of the device type value makes the service return the
            // caller's 88 unchanged.
            Assert.Equal("88", (string)Get(rating.Replace("deviceType=", "deviceType=Custom"))["Device dB Rating"]);
        }

        /// <summary>
        /// Lumpsum charges the first device with the whole circuit: all 3 W over all 200 ft.
        /// PointToPoint charges it with only its own 1 W over its own 100 ft.
        /// </summary>
        [Theory]
        [InlineData("Lumpsum", 3, 200)]
        [InlineData("PointToPoint", 1, 100)]
        public void EachCalculationTypeTakesTheLossOffEachDevicesOwnRating(string type, double firstWatts, double firstFeet)
        {
            // The response is a whole amplifier, and only its first circuit is checked.
            var circuit = Post("dblosscalculation/calculate", Amplifier(type))["circuits"][0];

            // Each dBAtDevice is the device's own rating minus the loss, compared to six decimal
            // places.
            Assert.Equal(90 - Loss(firstWatts, firstFeet), (double)circuit["devices"][0]["dBAtDevice"], 6);
            // In both modes the second device takes the loss of the whole 3 W over 200 ft, so it
            // reads 84 − 0.033 dB. The circuit's dBLoss is that same figure.
            Assert.Equal(84 - Loss(3, 200), (double)circuit["devices"][1]["dBAtDevice"], 6);
            Assert.Equal(Loss(3, 200), (double)circuit["dBLoss"], 6);
        }

        [Fact]
        public void ReportRecalculatesEachAmplifier()
        {
            // The report route takes an array of amplifiers and returns one entry per amplifier.
            // It recalculates the circuits rather than echoing the input.
            var report = Post("dblosscalculation/report", new[] { Amplifier("Lumpsum") })[0];

            // The model in the report comes from AmplifierDetails.ModelNumber, not from
            // AmplifierName.
            Assert.Equal("AMP-50 CLASS B", (string)report["amplifierModel"]);
            Assert.Equal(Loss(3, 200), (double)report["circuits"][0]["dBLoss"], 6);
        }

        [Fact]
        public void SavedCalculationsAreReadListedImportedAndDeleted()
        {
            string project = "calc10-dbloss-" + Guid.NewGuid();
            // Saving returns the new CalculationId, which every later step in this test uses.
            string id = (string)Post("dblosscalculation/savedblossinputconfig", new { ProjectId = project, ExportInputConfig = new[] { Amplifier("PointToPoint") } })["CalculationId"];
            var stored = Get($"dblosscalculation/getdblossinputconfig?calculationId={id}");
            var variant = stored["exportInputConfig"].Single();
            // The first variant of a new calculation is numbered "001". The stored copy also holds
            // the computed device results, not only the input.
            Assert.Equal("001", (string)variant["serialNo"]);
            Assert.Equal(84 - Loss(3, 200), (double)variant["circuitsConfig"][0]["devices"][1]["dBAtDevice"], 6);

            // Clearing serialNo and posting the stored document back makes the service file it as
            // a new variant, numbered "002".
            variant["serialNo"] = null;
            Post("dblosscalculation/saveolddblossProjects", stored);
            // Deleting 001 then leaves only the re-saved copy in the project.
            Delete($"dblosscalculation/deletecalculation?calculationid={id}&serialno=001");
            Assert.Equal("002", (string)Variants(project).Single()["serialNo"]);

            string other = "calc10-dbloss-" + Guid.NewGuid();
            // An import takes the stored exportInputConfig array under the API's key
            // "ToolCalcutionConfig", spelled as the service expects. It creates a fresh
            // calculation in a second project.
            Post("dblosscalculation/importdblossinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = stored["exportInputConfig"] });
            // The imported variant is named after AmplifierName.
            Assert.Equal("AMP-50", (string)Variants(other).Single()["variantName"]);
        }

        /// <summary>
        /// Expects the project to hold exactly one saved calculation and returns that calculation's
        /// variants.
        /// </summary>
        private static JToken Variants(string project) => Get($"dblosscalculation/getsavedcalculationslist?projectId={project}").Single()["calculationVariants"];
    }
}
