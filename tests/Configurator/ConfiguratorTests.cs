/*
 * Exercises the configuration-calculation endpoints on FireLite brand data, and also calls the
 * Honeywell and Notifier rule engines directly. The static constructor loads a two-panel workbook
 * before the tests run. Panel builds calculation request bodies and Saved builds save request
 * bodies. Parts reduces a result to a sorted part:quantity string, so assertions hold whatever
 * order the API lists parts in. The save test uses a GUID-based project id, so Single() sees only
 * what that test created.
 */
namespace DRABEBEX.Tests.Configurator
{
    using System.Data;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>The configurator through the API on brand data loaded by the admin flow (FireLite, id 3).</summary>
    public class ConfiguratorTests
    {
        private const string R = "configcalculation/";

        /// <summary>
        /// Runs once, before the class is first used, so the FL-100 and FL-200 sheets are loaded
        /// before any test asks for them.
        /// </summary>
        static ConfiguratorTests() => BrandData.Load("FireLite", Workbooks.Configurator("FireLite", "FL-100", "FL-200"));

        /// <summary>
        /// The two parameter labels match the Loops and annunciator column headers of the workbook
        /// parts table, which is what parts are matched against. The unique name appends " (1)" to
        /// the panel name.
        /// </summary>
        private static ConfiguratorCalculationConfig Panel(string panel, string loops, string annunciators) => new()
        {
            BrandId = "3", BrandName = "FireLite", PanelVariantName = panel, panelVariantUniqueName = panel + " (1)",
            SelectedInputParameters = new() { new("Loops", loops), new("80 Character Annunciator Quantity", annunciators) },
        };

        /// <summary>
        /// Gives each saved variant one mandatory Loops answer, which the save test uses to tell
        /// variants apart when it reads them back.
        /// </summary>
        private static ConfiguratorInputConfig Saved(string loops) => new()
        {
            BrandId = "3", BrandName = "FireLite", PanelVariantName = "FL-100", PanelQuestions = new(),
            PanelQuestionsMandatory = new() { new() { Label = "Loops", SelectedValue = loops } },
        };

        /// <summary>
        /// Example: LEM-100 x1, ANN-80 x2 and FL-100 x1 come out as ANN-80:2,FL-100:1,LEM-100:1 in
        /// whatever order the response lists them.
        /// </summary>
        private static string Parts(JToken result) => string.Join(",", result["partNumberResult"].Select(p => p["partNumber"] + ":" + p["quantity"]).OrderBy(p => p));

        [Fact]
        public void PanelsAndTheirQuestionsAreOffered()
        {
            Assert.Equal(new[] { "FL-100", "FL-200" }, Api.Get(R + "paneloptions?brandId=3").Select(p => (string)p["panelVariantName"]));
            var questions = Api.Get(R + "getinputquestions?brandId=3&panel=FL-100").Select(q => (string)q["label"]);
            // Take(2) checks only the first two questions, so any questions after them do not fail
            // the test.
            Assert.Equal(new[] { "Loops", "80 Character Annunciator Quantity" }, questions.Take(2));
        }

        [Fact]
        public void CalculateGivesEachPanelItsPartList()
        {
            // Results are read by index, so the response must keep the order of the three panels
            // sent; FL-999 has no sheet in the workbook.
            var results = Api.Json(HttpMethod.Post, R + "calculate", new[] { Panel("FL-100", "2", "2"), Panel("FL-200", "1", "0"), Panel("FL-999", "1", "0") });

            // The default part always, the loop expander for two loops; the CustomRule rows take their
            // quantity from the FireLite rule engine (2 annunciators; relays not asked, so 0 and left out).
            Assert.Equal("ANN-80:2,FL-100:1,LEM-100:1", Parts(results[0]));
            // With one loop, the LEM-100 row (which needs 2 loops) does not match, and 0
            // annunciators leaves ANN-80 out, so only the main panel remains.
            Assert.Equal("FL-200:1", Parts(results[1]));

            // A panel the brand lacks gives an entry without parts; a body that does not read a 400.
            Assert.Equal(JTokenType.Null, results[2]["partNumberResult"].Type);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, R + "calculate", "{\"Id\":").Status);
        }

        [Fact]
        public void FiftyZoneBundlesCoverTheZonesTheFullBundlesLeave()
        {
            // 420 general zones on two loops: 100 come with the panel, one 250 bundle and two 50
            // bundles cover the other 320.
            var parts = new DataTable();
            // The table has columns but no rows, so the bundle counts asserted below come from the
            // selected parameters.
            parts.Columns.AddRange(new[] { new DataColumn("Part No"), new DataColumn("Quantity"), new DataColumn("Current Drawn") });
            var config = new ConfiguratorCalculationConfig { SelectedInputParameters = new() { new("Loops", "2"), new("Number of General Zones", "420") } };

            var honeywell = new HoneywellConfiguratorRuleEngine(parts, config);
            Assert.Equal(new[] { 1, 2 }, new[] { honeywell.GetQuantityForPartNumber("XLS4K-GZ"), honeywell.GetQuantityForPartNumber("XLS4K-GZ50") });
            var notifier = new NotifierConfiguratorRuleEngine(parts, config);
            Assert.Equal(new[] { 1, 2 }, new[] { notifier.GetQuantityForPartNumber("N16-GZN"), notifier.GetQuantityForPartNumber("N16-GZ50") });
        }

        [Fact]
        public void ChassisCountsTheNetworkCardsFitted()
        {
            // Nine loops and one network card fill the base's two slots and one chassis; a network
            // part that is not fitted (quantity 0) takes no slot.
            var parts = new DataTable();
            // The extra Network Type column tags each card row as wire or fiber.
            parts.Columns.AddRange(new[] { new DataColumn("Part No"), new DataColumn("Quantity"), new DataColumn("Current Drawn"), new DataColumn("Network Type") });
            parts.Rows.Add("NCM-W", "1", "0", "Wire");
            parts.Rows.Add("NCM-F", "0", "0", "Fiber");
            var config = new ConfiguratorCalculationConfig { SelectedInputParameters = new() { new("Loops", "9") } };

            Assert.Equal(1, new HoneywellConfiguratorRuleEngine(parts, config).GetQuantityForPartNumber("CHS-4L"));
            Assert.Equal(1, new NotifierConfiguratorRuleEngine(parts, config).GetQuantityForPartNumber("CHS-4L"));
        }

        [Fact]
        public void SavedCalculationsAreListedReadImportedAndDeleted()
        {
            string project = "config-" + System.Guid.NewGuid().ToString("N");
            // Two variants saved in one call are numbered 001 and 002 in the order sent, under the
            // one calculation id returned.
            var saved = Api.Json(HttpMethod.Post, R + "saveconfiguratorinputconfig", new { ProjectId = project, ExportInputConfig = new[] { Saved("1"), Saved("2") } });
            string id = (string)saved["CalculationId"];
            Assert.Equal(new[] { "001", "002" }, saved["Ids"].Select(i => (string)i["NewSerialNo"]));
            Assert.Equal("FireLite", (string)Api.Get(R + "getsavedcalculations?projectId=" + project).Single()["brandName"]);
            // Variants come back in serial order, so index 1 is the one saved with 2 loops.
            var read = Api.Get(R + "getconfiguratorinputconfig?calculationId=" + id)["exportInputConfig"];
            Assert.Equal("2", (string)read[1]["panelQuestionsMandatory"][0]["selectedValue"]);

            // The i suffix gives the import its own project, so that listing holds only the
            // imported calculation.
            var file = new { ProjectId = project + "i", ToolCalcutionConfig = new[] { Saved("1"), Saved("2") } };
            // The import response body is the new calculation id, which is checked against the
            // listing below.
            string imported = Api.Send(HttpMethod.Post, R + "importconfiguratorinputconfig", file).Body;
            var importedList = Api.Get(R + "getsavedcalculations?projectId=" + project + "i").Single();
            Assert.Equal(imported, (string)importedList["calculationId"]);
            Assert.Equal(new[] { "001", "002" }, importedList["calculationVariants"].Select(v => (string)v["serialNo"]));

            // Deleting serial 001 removes only that variant; the calculation stays listed with
            // 002.
            Api.Send(HttpMethod.Delete, R + $"deletecalculation?calculationId={id}&serialNo=001");
            var list = Api.Get(R + "getsavedcalculations?projectId=" + project).Single();
            Assert.Equal(new[] { "002" }, list["calculationVariants"].Select(v => (string)v["serialNo"]));
        }
    }
}
