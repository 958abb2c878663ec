/*
 * Exercises the common endpoints over HTTP on battery calculations saved through the battery
 * routes. It reuses BatteryCalcTests.Config, Loop and Brand, so the battery brand is loaded before
 * these tests run. SaveTwoPanels stores two panels as variants 001 and 002 of one calculation. The
 * tests check brand and tool lists, serial numbers, name checks, dashboards, XML exports and
 * deletion. Get and Post prepend api/v1/common/, and Post also fails on a non-success status.
 */
namespace DRABEBEX.Tests.Common
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using DRABEBEX.Tests.Battery;
    using DRABEBEX.Tests.Support;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The common jobs through the API, over battery calculations saved on the FireLite battery workbook.
    /// </summary>
    public class CommonJobsTests
    {
        private readonly HttpClient client = Hosts.DesignTools.CreateClient();

        [Fact]
        public void BrandsVersionAndToolListsFollowTheBrandData()
        {
            // The brand id from the battery load, as text to compare with each brand's Id.
            string brand = BatteryCalcTests.Brand.ToString();
            // The brand is asked for in upper case and must be listed in mixed case.
            Assert.Contains(this.Get("getbrands?CalculatorType=battery&FatBrandName=FIRELITE"), b => (string)b["Id"] == brand && (string)b["Value"] == "FireLite");
            Assert.NotEqual(string.Empty, this.client.GetStringAsync("api/v1/common/getdatasheetversion?brand=FireLite&dbtype=battery").GetAwaiter().GetResult());
            // Battery must be a design tool and not an estimation tool; an unknown calculator type
            // gives 500.
            Assert.Contains("Battery", this.Get("getdesigntoolslist").Select(t => (string)t));
            Assert.DoesNotContain("Battery", this.Get("getestimationtoolslist").Select(t => (string)t));
            Assert.Equal(HttpStatusCode.InternalServerError, this.client.GetAsync("api/v1/common/getbrands?CalculatorType=toaster").GetAwaiter().GetResult().StatusCode);
        }

        [Fact]
        public void BookkeepingSeesTheSavedBatteryCalculation()
        {
            string id = this.SaveTwoPanels("calc8-common-books");
            // Variants 001 and 002 exist, so the next unused serial is 003.
            var serials = this.Post($"getuniqueserialnumber?projectId=calc8-common-books&CalculationId={id}&calculator=Battery&uniqueIdCount=1", new JArray());
            Assert.Equal("003", (string)serials[0]);
            // A name already used in the project is refused (false), and an unused one is
            // accepted.
            Assert.False((bool)this.Get("validateCalculationName?projectId=calc8-common-books&calculator=Battery&name=calc8 first"));
            Assert.True((bool)this.Get("validateCalculationName?projectId=calc8-common-books&calculator=Battery&name=calc8 third"));
            Assert.Equal(id, (string)this.Get($"getcalculationId?projectId=calc8-common-books&brandId={BatteryCalcTests.Brand}&calculatorType=Battery"));
        }

        [Fact]
        public void DashboardsAndXmlExportShowEachSavedConfig()
        {
            const string project = "calc8-common-dashboard";
            this.SaveTwoPanels(project);
            var estimation = new { ProjectId = project, ExportInputConfig = new { BrandId = BatteryCalcTests.Brand, EstimationName = "calc8 estimate" } };
            // An estimation saved in the same project through the estimationcalculation route
            // feeds the estimation dashboard and export.
            this.client.PostAsync("api/v1/estimationcalculation/savecalculationconfig", Json(JObject.FromObject(estimation))).GetAwaiter().GetResult().EnsureSuccessStatusCode();

            var rows = this.Get($"getdesigntoolsdashboarddata?projectId={project}");
            // One dashboard row per saved panel; the rows are sorted because their order is not
            // part of the check.
            Assert.Equal(new[] { "Panel 2L", "Panel 8L" }, rows.Select(r => (string)r["Parameters"][0]["Value"]).OrderBy(v => v));
            Assert.Equal("calc8 estimate", (string)this.Get($"getestimationtoolsdashboarddata?projectId={project}").Single()["Parameters"][0]["Value"]);
            Assert.Contains("<ToolName>Battery</ToolName>", this.client.GetStringAsync($"api/v1/common/getdesigntoolsprojectdata?projectId={project}").GetAwaiter().GetResult());
            Assert.Contains("calc8 estimate", this.client.GetStringAsync($"api/v1/common/getestimationtoolsprojectdata?projectId={project}").GetAwaiter().GetResult());
        }

        [Fact]
        public void CalculationsAndProjectsAreDeleted()
        {
            string single = this.SaveTwoPanels("calc8-common-delete");
            // Deleting by calculation id removes both panels; deleting the project after saving
            // again must do the same.
            this.client.DeleteAsync($"api/v1/common/deletecalculation?calculationId={single}").GetAwaiter().GetResult().EnsureSuccessStatusCode();
            Assert.Empty(this.Get("getdesigntoolsdashboarddata?projectId=calc8-common-delete"));

            this.SaveTwoPanels("calc8-common-delete");
            this.client.DeleteAsync("api/v1/common/deleteproject?projectId=calc8-common-delete").GetAwaiter().GetResult().EnsureSuccessStatusCode();
            Assert.Empty(this.Get("getdesigntoolsdashboarddata?projectId=calc8-common-delete"));
        }

        private static StringContent Json(JToken body) => new StringContent(body.ToString(), Encoding.UTF8, "application/json");

        /// <summary>Saves one battery calculation holding two panels; returns its id.</summary>
        private string SaveTwoPanels(string project)
        {
            // The first save goes without a CalculationId; later saves pass the returned id, so
            // each panel becomes the next variant of that calculation.
            string id = null;
            foreach (var (panelId, panel, name) in new[] { (1, "Panel 2L", "calc8 first"), (2, "Panel 8L", "calc8 second") })
            {
                var config = BatteryCalcTests.Config(panelId, panel, BatteryCalcTests.Loop(1, 1, 10));
                config["PanelName"] = name;
                var saved = JObject.FromObject(new { ProjectId = project, CalculationId = id, ExportInputConfig = config });
                var response = this.client.PostAsync("api/v1/batterycalculation/savecalculationconfig", Json(saved)).GetAwaiter().GetResult();
                // EnsureSuccessStatusCode returns the response, so a failed save throws before the
                // body is parsed.
                id = (string)JToken.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().GetAwaiter().GetResult())["calculationId"];
            }

            return id;
        }

        private JToken Get(string route) => JToken.Parse(this.client.GetStringAsync("api/v1/common/" + route).GetAwaiter().GetResult());

        private JToken Post(string route, JToken body) =>
            JToken.Parse(this.client.PostAsync("api/v1/common/" + route, Json(body)).GetAwaiter().GetResult().EnsureSuccessStatusCode().Content.ReadAsStringAsync().GetAwaiter().GetResult());
    }
}
