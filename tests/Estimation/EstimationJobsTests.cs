/*
 * Runs the estimation calculator through CalcApi. The brand's devices are fetched once and shared
 * through a Lazy. Config flattens those devices, gives each one a quantity and builds a request
 * body for the calculate, report and save routes. The tests cover grouping, circuit counts, panel
 * suggestion with and without brand rules, the report summary, and saved variants numbered 001 and
 * 002. Projects get Guid suffixes so that repeated runs stay separate.
 */
namespace DRABEBEX.Tests.Estimation
{
    using System;
    using System.Linq;
    using DRABEBEX.Tests.Support;
    using Newtonsoft.Json.Linq;
    using Xunit;
    using static DRABEBEX.Tests.Support.CalcApi;

    /// <summary>
    /// The estimation jobs on brand devices loaded by the admin flow and the shipped
    /// PanelSuggestionRules.json (rules for Notifier UL, none for Honeywell UL).
    /// </summary>
    public class EstimationJobsTests
    {
        /// <summary>
        /// Loads the brand workbook once, then asks for that brand's grouped device lists. Every
        /// test reads this cached token.
        /// </summary>
        private static readonly Lazy<JToken> Devices = new(() =>
            Get($"estimationcalculation/estimationdevices?brandId={BrandData.Load("Notifier UL", Workbooks.Estimation("Notifier UL"))}"));

        // 200 detectors, 50 modules, 30 horn strobes, 60 speakers, 2 annunciators; 50 W amplifiers.
        private static JObject Config(string brand)
        {
            // Flattens sensors, then notifications, then annunciators. DeepClone keeps the
            // quantity edits below out of the shared cached token.
            var devices = new[] { "ListSensors", "ListNotifications", "ListAnnunciators" }.SelectMany(list => Devices.Value[list]).Select(d => d.DeepClone()).ToList();
            // Quantities are assigned by position, so the brand must supply exactly two sensors,
            // two notifications and one annunciator in this order. A sixth device would index past
            // the array.
            int[] quantities = { 200, 50, 30, 60, 2 };
            for (int i = 0; i < devices.Count; i++)
            {
                devices[i]["totalQuantity"] = quantities[i];
            }

            // BrandId is always 1, and only BrandName changes between calls. That name alone
            // decides which panel rules apply. The positional split mirrors the counts above.
            return new JObject
            {
                ["EstimationName"] = "Lobby", ["BrandId"] = 1, ["BrandName"] = brand, ["AMPSize"] = 50,
                ["Sensors"] = new JArray(devices.Take(2)), ["Notifications"] = new JArray(devices.Skip(2).Take(2)), ["Annunciators"] = new JArray(devices.Skip(4)),
            };
        }

        [Fact]
        public void DevicesAreGroupedFromTheBrandWorkbook()
        {
            // The loop capacity of 159 is read from the brand workbook.
            Assert.Equal(159, (int)Devices.Value["LoopCapacity"]);
            Assert.Equal(new[] { "Horn Strobe", "Ceiling Speaker" }, Devices.Value["ListNotifications"].Select(d => (string)d["deviceType"]));
        }

        [Theory]
        [InlineData("Notifier UL", "Inspire N16")]
        [InlineData("Honeywell UL", null)]
        public void CalculationCountsCircuitsAndSuggestsAPanelByTheBrandsRules(string brand, string panel)
        {
            var result = Post("estimationcalculation/calculate", Config(brand));

            // 200 detectors plus 50 modules make 250 loop devices. Over a capacity of 159 that
            // needs ceil(250 / 159) = 2 SLC loops.
            Assert.Equal(new[] { 2, 2, 3, 2 }, new[] { "slc", "nacCircuits", "speakerCircuits", "totalAmplifier" }.Select(f => (int)result[f]));
            // The first brand has rules and gets exactly one suggestion. The second has none, so
            // SingleOrDefault yields null.
            Assert.Equal(panel, (string)result["suggestedPanel"].SingleOrDefault());
        }

        [Fact]
        public void ReportSummarisesTheCalculation()
        {
            var report = Post("estimationcalculation/report", Config("Notifier UL"));

            Assert.Equal("Inspire N16", (string)report["panelInformationForEstimation"]["PanelType"].Single());
            // The speaker total in the report matches the 60 given to the speakers in Config.
            Assert.Equal(60, (int)report["notificationSummary"]["TotalSpeakers"]);
        }

        [Fact]
        public void SavedCalculationsGetSerialsAndAreReadImportedAndDeleted()
        {
            string project = "calc10-est-" + Guid.NewGuid();
            // This route returns the calculation id as a bare string. Saving twice into the same
            // project adds serial 002 to that same calculation.
            string id = (string)Post("estimationcalculation/savecalculationconfig", new { ProjectId = project, ExportInputConfig = Config("Notifier UL") });
            Post("estimationcalculation/savecalculationconfig", new { ProjectId = project, ExportInputConfig = Config("Notifier UL") });
            Assert.Equal(new[] { "001", "002" }, Variants(project).Select(v => (string)v["serialNo"]));

            var stored = Get($"estimationcalculation/getcalculationconfig?CalculationID={id}&serialNo=001");
            Assert.Equal("Lobby", (string)stored["estimationName"]);
            Delete($"estimationcalculation/deletecalculation?calculationid={id}&serialno=001");
            Assert.Equal("002", (string)Variants(project).Single()["serialNo"]);

            string other = "calc10-est-" + Guid.NewGuid();
            // The import route takes an array, so the single stored config is wrapped in a JArray.
            // The new variant is named after EstimationName.
            Post("estimationcalculation/importestimationinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = new JArray(stored) });
            Assert.Equal("Lobby", (string)Variants(other).Single()["variantName"]);
        }

        private static JToken Variants(string project) => Get($"estimationcalculation/getsavedcalculationslist?projectId={project}").Single()["calculationVariants"];
    }
}
