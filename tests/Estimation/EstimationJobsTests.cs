namespace DRABEBEX.Tests.Estimation
{
    using System;
    using System.Linq;
    using DRABEBEX.Tests.Support;
    using Newtonsoft.Json.Linq;
    using Xunit;
    using static DRABEBEX.Tests.Support.CalcApi;

    /// <summary>
    /// The estimation jobs through the API, on brand devices loaded by the admin flow and the
    /// shipped PanelSuggestionRules.json (which has rules for Notifier UL, none for Honeywell UL).
    /// </summary>
    public class EstimationJobsTests
    {
        private static readonly Lazy<JToken> Devices = new(() =>
            Get($"estimationcalculation/estimationdevices?brandId={BrandData.Load("Notifier UL", Workbooks.Estimation("Notifier UL"))}"));

        // 200 detectors, 50 modules, 30 horn strobes, 60 speakers, 2 annunciators; 50 W amplifiers.
        private static JObject Config(string brand)
        {
            int[] quantities = { 200, 50, 30, 60, 2 };
            var devices = Devices.Value["ListSensors"].Concat(Devices.Value["ListNotifications"]).Concat(Devices.Value["ListAnnunciators"]).Select(d => d.DeepClone()).ToList();
            for (int i = 0; i < devices.Count; i++)
            {
                devices[i]["totalQuantity"] = quantities[i];
            }

            return new JObject
            {
                ["EstimationName"] = "Lobby", ["BrandId"] = 1, ["BrandName"] = brand, ["AMPSize"] = 50, ["PowerSupply"] = "6",
                ["Sensors"] = new JArray(devices.Take(2)), ["Notifications"] = new JArray(devices.Skip(2).Take(2)), ["Annunciators"] = new JArray(devices.Skip(4)),
            };
        }

        [Fact]
        public void DevicesAreGroupedFromTheBrandWorkbook()
        {
            Assert.Equal(159, (int)Devices.Value["LoopCapacity"]);
            Assert.Equal(new[] { "Smoke Detector", "Monitor Module" }, Devices.Value["ListSensors"].Select(d => (string)d["deviceType"]));
            Assert.Equal(new[] { "Horn Strobe", "Ceiling Speaker" }, Devices.Value["ListNotifications"].Select(d => (string)d["deviceType"]));
        }

        [Theory]
        [InlineData("Notifier UL", "Inspire N16")]
        [InlineData("Honeywell UL", null)]
        public void CalculationCountsCircuitsAndSuggestsAPanelByTheBrandsRules(string brand, string panel)
        {
            var result = Post("estimationcalculation/calculate", Config(brand));

            Assert.Equal(2, (int)result["slc"]);
            Assert.Equal(2, (int)result["nacCircuits"]);
            Assert.Equal(3, (int)result["speakerCircuits"]);
            Assert.Equal(2, (int)result["totalAmplifier"]);
            Assert.Equal(panel, (string)result["suggestedPanel"].SingleOrDefault());
        }

        [Fact]
        public void ReportSummarisesTheCalculation()
        {
            var report = Post("estimationcalculation/report", Config("Notifier UL"));

            Assert.Equal("Inspire N16", (string)report["panelInformationForEstimation"]["PanelType"].Single());
            Assert.Equal(60, (int)report["notificationSummary"]["TotalSpeakers"]);
        }

        [Fact]
        public void SavedCalculationsGetSerialsAndAreReadImportedAndDeleted()
        {
            string project = "calc10-est-" + Guid.NewGuid();
            string id = (string)Post("estimationcalculation/savecalculationconfig", new { ProjectId = project, ExportInputConfig = Config("Notifier UL") });
            Post("estimationcalculation/savecalculationconfig", new { ProjectId = project, ExportInputConfig = Config("Notifier UL") });
            var listed = Get($"estimationcalculation/getsavedcalculationslist?projectId={project}").Single();
            Assert.Equal(new[] { "001", "002" }, listed["calculationVariants"].Select(v => (string)v["serialNo"]));

            var stored = Get($"estimationcalculation/getcalculationconfig?CalculationID={id}&serialNo=001");
            Assert.Equal("Lobby", (string)stored["estimationName"]);
            Delete($"estimationcalculation/deletecalculation?calculationid={id}&serialno=001");
            Assert.Equal("002", (string)Get($"estimationcalculation/getsavedcalculationslist?projectId={project}").Single()["calculationVariants"].Single()["serialNo"]);

            string other = "calc10-est-" + Guid.NewGuid();
            string imported = (string)Post("estimationcalculation/importestimationinputconfig", new JObject { ["ProjectId"] = other, ["ToolCalcutionConfig"] = new JArray(stored) });
            Assert.Equal("001", (string)Get($"estimationcalculation/getcalculationconfig?CalculationID={imported}&serialNo=001")["serialNo"]);
        }
    }
}
