/*
 * Checks the SBUS bandwidth calculator through Api, on a brand workbook that the static
 * constructor loads before any test in the class runs. Loops turns (annunciators, relays) pairs
 * into loop configs for device ids 1 and 2 on panel variant 1. The expected figures follow from
 * that panel's 20 % buffer. The tests cover panel and device lookups, pass and fail per loop, a
 * single device's share, bad input, and saved calculations. The last of these saves twice, reads,
 * imports an XML file and deletes.
 */
namespace DRABEBEX.Tests.Sbus
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>SBUS bandwidth through the API on brand data loaded by the admin flow (Notifier UL, id 1).</summary>
    public class SbusBandwidthTests
    {
        /// <summary>
        /// Route prefix shared by every call in this class.
        /// </summary>
        private const string R = "sbusbandwidthcalculation/";

        /// <summary>
        /// A static constructor runs once per test run, so the brand is loaded only once, and it
        /// gets id 1.
        /// </summary>
        static SbusBandwidthTests() => BrandData.Load("Notifier UL", Workbooks.Sbus("Notifier UL"));

        // Panel A keeps a 20 % buffer, so every load counts 1 / 0.8 times.
        private static SbusCalculatorInputConfig Loops(params (int Annunciators, int Relays)[] loops) => new()
        {
            BrandId = 1, PanelVariantId = 1, PanelName = "Panel A",
            DeviceCalculationConfigs = loops.Select((l, i) => new SbusDeviceConfig
            {
                SbusId = i + 1, Devices = new() { new() { DeviceId = 1, DeviceQuantity = l.Annunciators }, new() { DeviceId = 2, DeviceQuantity = l.Relays } },
            }).ToList(),
        };

        [Fact]
        public void PanelsAndTheirDevicesComeFromTheBrandData()
        {
            Assert.Equal(new[] { "SBUS Panel A", "SBUS Panel B" }, Api.Get(R + "paneloptions?brandId=1").Select(p => (string)p["PanelVariantName"]));
            var panel = Api.Get(R + "getdevices?brandId=1&panelVariantId=1");
            Assert.Equal(new[] { "ANN-80", "RLY-8" }, panel["DeviceDetails"].Select(d => (string)d["Device"]));
        }

        [Fact]
        public void CalculateFailsTheLoopThatGoesOverItsBandwidth()
        {
            // The first loop carries 3 annunciators and 4 relays, the second 8 and 16.
            var results = Api.Json(HttpMethod.Post, R + "calculate", Loops((3, 4), (8, 16)));

            // (10 + 2 x 5) % and (8 + 4 + 2 x 2) %, over 0.8: 0.25 + 0.2.
            Assert.Equal(("Pass", 4), ((string)results[0]["status"], (int)results[0]["noOfModules"]));
            // 0.45 is compared to four decimal places.
            Assert.Equal(0.45, (double)results[0]["bandWidthUsed"], 4);

            // 0.5625 + 0.5; eight annunciators also reach their maximum.
            Assert.Equal(("Fail", 1.0625), ((string)results[1]["status"], (double)results[1]["bandWidthUsed"]));
            Assert.False((bool)results[1]["deviceResults"][0]["isValid"]);
        }

        [Fact]
        public void CalculateBandwidthGivesOneDevicesShare()
        {
            // Three annunciators alone take 0.25, the same share they take inside the first loop
            // of the calculate test.
            Assert.Equal(0.25, (double)Api.Get(R + "calculatebandwidth?brandId=1&panelVariantId=1&DeviceId=1&DeviceQuantity=3"));

            // A device the panel does not have gives an empty answer, a loop list that does not read a 400.
            Assert.Equal(string.Empty, Api.Send(HttpMethod.Get, R + "calculatebandwidth?brandId=1&panelVariantId=1&DeviceId=9&DeviceQuantity=3").Body);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, R + "calculate", "{\"BrandId\":\"one\"}").Status);
        }

        [Fact]
        public void SavedCalculationsAreListedReadImportedAndDeleted()
        {
            // The "N" format keeps the project name free of hyphens, and the Guid keeps it unique
            // per run.
            string project = "sbus-" + System.Guid.NewGuid().ToString("N");
            var save = new { ProjectId = project, ExportInputConfig = Loops((3, 4)) };
            string id = (string)Api.Json(HttpMethod.Post, R + "savecalculationconfig", save)["CalculationId"];

            // A second save in the project finds the same calculation and takes the next number.
            var again = Api.Json(HttpMethod.Post, R + "savecalculationconfig", save);
            Assert.Equal(id, (string)again["CalculationId"]);
            Assert.Equal("002", (string)again["Ids"][0]["NewSerialNo"]);
            // Variant 002 stores the same input, so its first device still has a quantity of 3.
            Assert.Equal(3, (int)Api.Get(R + $"getcalculationconfig?calculationId={id}&serialNo=002")["ExportInputConfig"]["DeviceCalculationConfigs"][0]["Devices"][0]["DeviceQuantity"]);

            var file = new SbusCalculatorDbConfig { ProjectId = project + "i", sbusCalculatorInputConfigs = new() { Loops((1, 1)) } };
            // The import body is the config object passed through SerializeObject and sent as
            // "text/xml". The response body is the new calculation's id as a JSON string.
            var imported = JToken.Parse(Api.Send(HttpMethod.Post, R + "importcalculationconfig", file.SerializeObject(), "text/xml").Body);
            // The import lands in its own project, the name with "i" appended, which then lists
            // exactly that one calculation.
            Assert.Equal((string)imported, (string)Api.Get(R + "getsavedcalculationslist?projectId=" + project + "i").Single()["CalculationId"]);

            Api.Send(HttpMethod.Delete, R + $"deletecalculation?calculationid={id}&serialno=001");
            var list = Api.Get(R + "getsavedcalculationslist?projectId=" + project).Single();
            // Deleting variant 001 leaves only 002 under the calculation.
            Assert.Equal(new[] { "002" }, list["CalculationVariants"].Select(v => (string)v["SerialNo"]));
        }
    }
}
