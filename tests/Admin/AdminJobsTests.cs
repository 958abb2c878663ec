/*
 * Exercises the admin jobs over HTTP against the host from Hosts.DesignTools. Brand workbooks go
 * in through BrandData or a multipart upload, and each test then reads back what the calculator
 * lookups, upload listings, update check, usage log and version downgrade return. Every call
 * blocks on its task, and routes are given without the api/v1/ prefix that Get and Post add. The
 * usability test also reads two files directly, the local ToolUsability.json and the
 * UsabilityMatrix.json under Hosts.Home, to see where logged entries land.
 */
namespace DRABEBEX.Tests.Admin
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The admin jobs (upload, update check, update, usability log, downgrade) through the API with the cloud stand-in.
    /// </summary>
    public class AdminJobsTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own client from
        /// the same Hosts.DesignTools entry.
        /// </summary>
        private readonly HttpClient client = Hosts.DesignTools.CreateClient();

        /// <summary>
        /// GetStringAsync throws on a non-success status, so a failing route fails the test here
        /// rather than at an assertion.
        /// </summary>
        private JToken Get(string route) => JToken.Parse(this.client.GetStringAsync("api/v1/" + route).GetAwaiter().GetResult());

        private HttpResponseMessage Post(string route, string json) =>
            this.client.PostAsync("api/v1/" + route, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();

        private string[] Panels(int brandId) => this.Get($"batterycalculation/paneloptions?brandId={brandId}").Select(p => (string)p["Panel Variant"]["Value"]).ToArray();

        [Fact]
        public void UploadedBatteryWorkbookBecomesThePanelOptions()
        {
            int brandId = BrandData.Load("Xtralis", Workbooks.Battery("Xtralis"));

            Assert.Equal(new[] { "Panel 2L", "Panel 8L", "Inspire 10" }, this.Panels(brandId));
            Assert.Contains(this.Get("admin/getuploadedfiles?Brand=Xtralis&dbType=Battery"), f => (string)f["dbTypeName"] == "Battery");
            // Right after the load, the update check must not name the brand, and UpdateDB with
            // nothing pending still answers 200.
            Assert.DoesNotContain(this.Post("admin/isdbupdate", "[\"XTRALIS\"]").Content.ReadAsStringAsync().Result, "Xtralis");
            var nothingToDo = this.Post("admin/UpdateDB", "[\"XTRALIS\"]");
            Assert.Equal(HttpStatusCode.OK, nothingToDo.StatusCode);
        }

        [Fact]
        public void UploadedDeviceSettingsReachTheCalculators()
        {
            BrandData.LoadDeviceSetting(CalculatorType.VoltageDrop, Workbooks.VoltageDropDeviceSettings());
            BrandData.LoadDeviceSetting(CalculatorType.dBLoss, Workbooks.DBLossDeviceSettings());

            Assert.Equal(new[] { "Horn Strobe", "Speaker Strobe" }, this.Get("voltagedropcalculation/getDeviceSetting").Select(d => (string)d["DeviceType"]["Value"]));
            Assert.Equal(new[] { "Speaker", "Horn Speaker" }, this.Get("dblosscalculation/getdevices").Select(d => (string)d["DeviceType"]["Value"]));
            // Every row of a listing filtered by dBLoss alone must be dBLoss; Assert.All also
            // passes on an empty listing.
            Assert.All(this.Get("admin/getuploadedfiles?dbType=dBLoss"), f => Assert.Equal("dBLoss", (string)f["dbTypeName"]));
        }

        [Fact]
        public void WorkbookOfAnotherBrandIsRefused()
        {
            var upload = new MultipartFormDataContent { { new ByteArrayContent(Workbooks.ToBytes(Workbooks.Battery("Morley"))), "file", "morley.xlsx" } };
            var response = this.client.PostAsync("api/v1/admin/CloudFileUpload?Selectedbrand=Triga", upload).GetAwaiter().GetResult();

            // A workbook built for one brand but uploaded under another gives 400, and nothing is
            // stored for the workbook's own brand either.
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Empty(this.Get("admin/getuploadedfiles?Brand=Morley&dbType=Battery"));
        }

        [Fact]
        public void UsageLoggedOfflineIsKeptAndSentWithTheNextOnlineLog()
        {
            // SpecialFolderOption.Create makes the local application data folder if it is missing,
            // so the path can be read.
            string local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DesignTools", "ToolUsability.json");

            // Several rounds on one API: a warm API reads and writes the file within one tick of the file clock.
            for (int round = 0; round < 5; round++)
            {
                // A fresh project name per round keeps entries from earlier rounds and other tests
                // out of the assertions.
                string project = "Usage-" + Guid.NewGuid();
                string Entry(string mode) => $"{{\"ProjectName\":\"{project}\",\"ToolName\":\"Battery\",\"dateUpdated\":\"2024-05-10T09:00:00\",\"Mode\":\"{mode}\"}}";

                this.Post("admin/logToolUsability", Entry("Offline")).EnsureSuccessStatusCode();
                Assert.Contains(project, File.ReadAllText(local));

                // The Online entry flushes the file, which is left as an empty JSON array; the
                // last batch in UsabilityMatrix.json must hold both entries, the Offline one
                // first.
                this.Post("admin/logToolUsability", Entry("Online")).EnsureSuccessStatusCode();
                Assert.Equal("[]", File.ReadAllText(local));
                var sent = JArray.Parse(File.ReadAllText(Path.Combine(Hosts.Home, "cloud", "UsabilityMatrix.json"))).Last;
                Assert.Equal(new[] { "Offline", "Online" }, sent.Where(e => (string)e["ProjectName"] == project).Select(e => (string)e["Mode"]));
            }
        }

        [Fact]
        public void BrandDataGoesBackToAnEarlierVersion()
        {
            var older = Workbooks.Battery("Triga");
            // The older workbook lacks the Inspire 10 sheet, so the full load shows three panels
            // and the downgrade should bring back two.
            older.Worksheets.Delete("Inspire 10");
            int brandId = BrandData.Load("Triga", older);
            BrandData.Load("Triga", Workbooks.Battery("Triga"));
            Assert.Equal(3, this.Panels(brandId).Length);

            var versions = this.Get("downgrade/getAllDBVersions/Triga/battery");
            // The lowest dataSheetVersion is the earliest one.
            int first = versions.Min(v => (int)v["dataSheetVersion"]);
            Assert.True(versions.Count() >= 2);
            var result = this.Post("downgrade/downgradeToDBVersion", $"[{{\"brandName\":\"Triga\",\"dbTypeName\":\"Battery\",\"dataSheetVersion\":{first},\"dateUpdated\":\"2024-05-10|09:00:00\"}}]");

            // The reply is an array with one entry for the one requested brand, and its
            // updateStatus must be 200.
            Assert.Equal(200, (int)JToken.Parse(result.Content.ReadAsStringAsync().Result).Single()["updateStatus"]);
            Assert.Equal(new[] { "Panel 2L", "Panel 8L" }, this.Panels(brandId));
        }
    }
}
