/*
 * Exercises the battery calculation HTTP API end to end through a client for the DesignTools host.
 * A brand id is loaded once from a FireLite battery workbook, with a few rows added first, and
 * every test sends it with its requests. Config and Loop build the JSON request bodies. Get, Send
 * and Post wrap the routes under api/v1/batterycalculation/. The tests cover the workbook lookups,
 * calculations and their pass, warn and fail statuses, PDF and spreadsheet reports, saved
 * calculations and their variants, XML import, and refusal of unknown ids.
 */
namespace DRABEBEX.Tests.Battery
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using DRABEBEX.Tests.Support;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>The battery calculator's jobs through the API, on a FireLite battery workbook loaded by the admin flow.</summary>
    public class BatteryCalcTests
    {
        /// <summary>
        /// Runs LoadBrand once, the first time the class's statics are used, so every test in this
        /// class shares one loaded brand.
        /// </summary>
        internal static readonly int Brand = LoadBrand();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own client.
        /// </summary>
        private readonly HttpClient client = Hosts.DesignTools.CreateClient();

        [Fact]
        public void PanelLookupsAnswerFromTheBrandWorkbook()
        {
            // The variant ids used in this file count from 1 in this order: 1 is "Panel 2L", 2 is
            // "Panel 8L" and 3 is "Inspire 10". Config calls must pair these ids and names the
            // same way.
            Assert.Equal(new[] { "Panel 2L", "Panel 8L", "Inspire 10" }, this.Get($"paneloptions?brandId={Brand}").Select(p => (string)p["Panel Variant"]["Value"]));
            Assert.Equal("Panel 8L Main Board", (string)this.Get($"getpanelmodules?brandId={Brand}&panelVariantId=2")[0]["Modules"]);
            Assert.Equal(4, this.Get($"getmodulesanddevices?brandId={Brand}&panelVariantId=1")[0]["DevicesModules"].Count());
            Assert.Equal(318, (int)this.Get($"getmodulesanddevices?brandId={Brand}&panelVariantId=1&protocol=OPAL&deviceFamily=Notifier")[0]["MaxDetectorCount"]);
            Assert.Equal(new[] { "Door Holder", "Relay Output" }, this.Get($"getauxiliarydevices?brandId={Brand}&panelVariantId=3&protocol=OPAL&deviceFamily=Notifier")[0]["DevicesModules"].Select(d => (string)d["DisplayName"]));
            // With the rows LoadBrand adds (a main panel and loop cards that each support 2
            // loops), 8 selected loops come to (8 − 2) / 2 = 3 loop cards.
            Assert.Equal(3, (int)this.Get($"getloopcard?brandId={Brand}&panelVariantId=2&NoOfLoopSelected=8")["quantity"]);
            Assert.Equal(1.25, (double)this.Get($"batterydetails?brandId={Brand}&panelVariantId=1")["DeratingFactor"]);
        }

        [Fact]
        public void CalculateGivesBatteryLoopResultsAndStatus()
        {
            // The smallest configuration: panel 1, with a single loop holding 10 devices of type
            // 1.
            var result = JObject.Parse(this.Post("calculate", Config(1, "Panel 2L", Loop(1, 1, 10))));
            Assert.Equal("Pass", (string)result["overallResult"]);
            Assert.Equal("Pass", (string)result["loops"][0]["validationStatus"]);
            Assert.Equal(500, (double)result["modules"]["totalCurrentInAlarmMode"]);
            Assert.Equal("BAT-7", (string)result["battery"]["suggestedBatteryName"]);
        }

        [Fact]
        public void AnOverloadedLoopFailsWhereALightOnePasses()
        {
            // Both calls use the same panel and the same first loop. Only loop 2's count of type 4
            // devices changes, 150 against 90, which separates the Fail and Warn outcomes.
            var loops = JObject.Parse(this.Post("calculate", Config(2, "Panel 8L", Loop(1, 1, 10), Loop(2, 4, 150))))["loops"];
            Assert.Equal(new[] { "Pass", "Fail" }, loops.Select(l => (string)l["validationStatus"]));
            // A loop between its warning threshold and its limit makes the whole result a warning.
            var warned = JObject.Parse(this.Post("calculate", Config(2, "Panel 8L", Loop(1, 1, 10), Loop(2, 4, 90))));
            Assert.Equal(new[] { "Warn", "Warn" }, new[] { (string)warned["loops"][1]["validationStatus"], (string)warned["overallResult"] });
            // calculateLooplimits takes a single loop rather than a whole config. The loop
            // therefore carries its own panel id and name, which Loop leaves at 0 and null when
            // the loop sits inside a Config.
            var limits = JObject.Parse(this.Post("calculateLooplimits", Loop(2, 4, 150, 2, "Panel 8L")));
            Assert.Equal(750, (double)limits["loopPeakAlarmCurrent"]);
            Assert.Equal(3, (int)limits["validationStatus"]["status"]);
        }

        [Fact]
        public void PmbAuxCircuitsAddToThePanelLoad()
        {
            var config = Config(3, "Inspire 10", Loop(1, 1, 10));
            var plain = JObject.Parse(this.Post("calculate", config));
            // The body keeps the request's field names as written, including "alaram". The aux
            // devices come to 10 × "30" = 300, which matches the circuit's alaram of 300 and the
            // difference asserted below. The circuits are nested one array deep, and pmbCount is
            // set to 1 to match.
            config["AuxCircuitsAttached"] = JArray.FromObject(new[] { new[] { new { name = "Aux 1", alaram = 300f, quiescent = 40f, auxConfiguration = new[] { new { id = 1, quantity = 10, alarm = "30", quiescent = "0", configData = new { } } } } } });
            config["AuxCircuitDetails"] = JObject.FromObject(new { pmbCount = 1 });
            var withAux = JObject.Parse(this.Post("calculate", config));
            // The two configs differ only in their aux fields. Subtracting the two totals
            // therefore leaves only the aux circuit's share of the alarm current.
            Assert.Equal(300, (double)withAux["modules"]["totalCurrentInAlarmMode"] - (double)plain["modules"]["totalCurrentInAlarmMode"]);
            Assert.Equal(300, (double)withAux["auxCircuitDetails"]["totalAlaram"]);
        }

        [Fact]
        public void ReportComesAsPdfOrSpreadsheet()
        {
            var config = Config(1, "Panel 2L", Loop(1, 1, 10));
            var pdf = this.Send("report", config);
            Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
            // A PDF file begins with "%PDF".
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult()));
            // This changes the same config object in place, so the second request differs from the
            // first only in the report format.
            config["ReportHelper"]["IsPdf"] = false;
            var xlsx = this.Send("report", config).Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            // An xlsx file is a zip archive, and a zip archive begins with "PK".
            Assert.Equal("PK", Encoding.ASCII.GetString(xlsx, 0, 2));
        }

        [Fact]
        public void SavedCalculationListsReadsBackAndDeletes()
        {
            const string project = "calc8-battery-saved";
            var saved = JObject.FromObject(new { ProjectId = project, ExportInputConfig = Config(1, "Panel 2L", Loop(1, 1, 10)) });
            // A save with no CalculationId creates a new calculation and returns its id. Saving
            // again with that id adds a second variant to the same calculation, not a new one.
            string id = (string)JToken.Parse(this.Post("savecalculationconfig", saved))["calculationId"];
            saved["CalculationId"] = id;
            saved["ExportInputConfig"]["PanelName"] = "calc8 second";
            this.Post("savecalculationconfig", saved);

            // The lookup picks this test's calculation out by id, because other saved calculations
            // may share the project.
            var variants = this.Get($"getsavedcalculationslist?projectId={project}").Single(c => (string)c["calculationId"] == id)["calculationVariants"];
            Assert.Equal(new[] { "001", "002" }, variants.Select(v => (string)v["serialNo"]));
            // The response comes back in camelCase (exportInputConfig, panelName) even though the
            // request was sent in PascalCase.
            var read = this.Get($"getcalculationconfig?calculationId={id}&serialNo=002")["exportInputConfig"];
            Assert.Equal("calc8 second", (string)read["panelName"]);
            // JSON object keys are strings, so device type 1 in DeviceTypesAndCounts is read back
            // under the key "1".
            Assert.Equal(10, (int)read["loopsAttached"][0]["deviceTypesAndCounts"]["1"]);

            // Only variant 002 is deleted, so the list check below expects variant 001 to remain.
            this.client.DeleteAsync($"api/v1/batterycalculation/deletecalculation?calculationid={id}&serialno=002").GetAwaiter().GetResult().EnsureSuccessStatusCode();
            Assert.Equal(new[] { "001" }, this.Get($"getsavedcalculationslist?projectId={project}").Single(c => (string)c["calculationId"] == id)["calculationVariants"].Select(v => (string)v["serialNo"]));
        }

        [Fact]
        public void ImportedXmlConfigReadsBack()
        {
            // The input config sits in its own XML namespace inside the BatteryCalculationConfig
            // element. It has an empty LoopsAttached, so it carries no loops.
            string xml = "<BatteryCalculationConfig><ProjectId>calc8-battery-import</ProjectId><batteryCalculatorInputConfigs xmlns=\"BatteryCalculatorInputConfigs\">"
                + $"<PanelName>imported</PanelName><BrandId>{Brand}</BrandId><PanelVariant>Panel 2L</PanelVariant><PanelVarID>1</PanelVarID><LoopsAttached /></batteryCalculatorInputConfigs></BatteryCalculationConfig>";
            var response = this.client.PostAsync("api/v1/batterycalculation/importcalculationconfig", new StringContent(xml, Encoding.UTF8, "text/xml")).GetAwaiter().GetResult();
            // The import route returns the new calculation id as the plain response text, not as
            // JSON. The import is stored as serial 001.
            string id = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            Assert.Equal("imported", (string)this.Get($"getcalculationconfig?calculationId={id}&serialNo=001")["exportInputConfig"]["panelName"]);
        }

        [Fact]
        public void UnknownPanelOrBrandIsRefused()
        {
            // An unknown brand, panel variant or configuration all come back as status 500, not
            // 404.
            Assert.Equal(HttpStatusCode.InternalServerError, this.client.GetAsync("api/v1/batterycalculation/paneloptions?brandId=99").GetAwaiter().GetResult().StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, this.client.GetAsync($"api/v1/batterycalculation/getmodulesanddevices?brandId={Brand}&panelVariantId=99").GetAwaiter().GetResult().StatusCode);
            // This uses Send, not Post, because Post fails the test on any status that is not a
            // success.
            Assert.Equal(HttpStatusCode.InternalServerError, this.Send("calculate", Config(99, "No Panel", Loop(1, 1, 10))).StatusCode);
        }

        /// <summary>
        /// LoadBrand writes a header row and two data rows into the "Panel 8L" sheet before
        /// BrandData.Load reads the workbook. Rows written after the load would not reach the
        /// brand.
        /// </summary>
        internal static int LoadBrand()
        {
            var workbook = Workbooks.Battery("FireLite");
            var sheet = workbook.Worksheet("Panel 8L");
            // getloopcard needs a main panel and a loop card with their loop support.
            Workbooks.Row(sheet, 4, 11, "Panel Type", "Max Loop Support");
            Workbooks.Row(sheet, 5, 11, "Main Panel", 2);
            Workbooks.Row(sheet, 6, 11, "LoopCard", 2);
            return BrandData.Load("FireLite", workbook);
        }

        /// <summary>
        /// Backup times, derating factor, spare capacity, one NAC circuit, one battery sharing
        /// circuit and one panel module (id 1, quantity 1) are the same in every config. The panel
        /// name gets the "calc8 " prefix so test data can be told apart. ReportHelper.IsPdf selects
        /// the report format.
        /// </summary>
        internal static JObject Config(int panelId, string panel, params JObject[] loops) => JObject.FromObject(new
        {
            PanelName = "calc8 " + panel, BrandId = Brand, PanelVariant = panel, PanelVarID = panelId, BackupTimeNormalOperation = 24, BackupTimeAlarmOperation = 30,
            DeratingFactor = 1.25, SpareCapacity = 20, DefaultBatterySize = 12, PanelModules = new Dictionary<int, int> { [1] = 1 },
            LoopsAttached = loops,
            NACCircuitAttached = new[] { new { NACName = "NAC Circuit 1", NACAlaram = 100, NACQuiscent = 10 } },
            BatterySharingAttached = new[] { new { BatterySharingName = "Battery Sharing 1", BatterySharingAlaram = 50, BatterySharingQuiscent = 5 } },
            CustomDeviceAttached = new object[0], ReportHelper = new { IsPdf = true },
        });

        /// <summary>
        /// Each loop holds a single device type with the given count, on the OPAL protocol with a
        /// 500 cable length.
        /// </summary>
        internal static JObject Loop(int number, int device, int count, int panelId = 0, string panel = null) => JObject.FromObject(new
        {
            BrandId = Brand, PanelVariantId = panelId, PanelVariant = panel, LoopNumber = number, LoopLabel = "Loop " + number, Protocol = "OPAL", CableLength = 500,
            DeviceTypesAndCounts = new Dictionary<int, int> { [device] = count },
        });

        /// <summary>
        /// GetStringAsync throws when the status is not a success. Routes that are expected to fail
        /// go through client calls that return the response instead.
        /// </summary>
        private JToken Get(string route) => JToken.Parse(this.client.GetStringAsync("api/v1/batterycalculation/" + route).GetAwaiter().GetResult());

        private HttpResponseMessage Send(string route, JToken body) =>
            this.client.PostAsync("api/v1/batterycalculation/" + route, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).GetAwaiter().GetResult();

        private string Post(string route, JToken body)
        {
            var response = this.Send(route, body);
            string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // The failure message names the route, the status code and the response body.
            Assert.True(response.IsSuccessStatusCode, route + ": " + (int)response.StatusCode + " " + text);
            return text;
        }
    }
}
