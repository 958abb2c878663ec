/*
 * Exercises the design-tools API through Hosts.DesignTools, using only the data files shipped with
 * it: brands, master details, battery lookups, the sound-pressure calculator and the strobe
 * calculator. xUnit builds a fresh instance for each test, so each test gets its own HttpClient.
 * Get prefixes every route with "api/v1/" and parses the body as JSON. The strobe test builds its
 * own POST because Get only reads.
 */
namespace DRABEBEX.Tests.DesignTools
{
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using DRABEBEX.Tests.Support;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The design-tools jobs that need only the shipped data, through the API as Program builds it.
    /// </summary>
    public class StartupJobsTests
    {
        private readonly HttpClient client = Hosts.DesignTools.CreateClient();

        /// <summary>
        /// Blocks on the async call, so a failing status surfaces as an exception from
        /// GetStringAsync rather than as a parsed body.
        /// </summary>
        private JToken Get(string route) => JToken.Parse(this.client.GetStringAsync("api/v1/" + route).GetAwaiter().GetResult());

        [Fact]
        public void BrandsAndMasterDetailsComeFromTheShippedFiles()
        {
            var brands = this.Get("common/getAllbrands");
            // Brand ids are fixed by the shipped files, so the test checks both the name and the
            // id 13.
            Assert.Contains(brands, b => (string)b["BrandMasterName"] == "Notifier EN" && (int)b["BrandMasterId"] == 13);

            var master = this.Get("common/masterdetails");
            // "Wire Guage" is the key as the service spells it. The entry with id 1 is the
            // 12-gauge wire, the same id the dB-loss requests use.
            Assert.Equal("12", (string)master["Wire Guage"].First(w => (int)w["Id"] == 1)["Value"]);
        }

        [Fact]
        public void BatteryLookupsAnswerFromAFreshStart()
        {
            Assert.NotNull(this.Get("batterycalculation/batteryrequirements")["DeratingFactor"]);
            Assert.Contains(this.Get("batterycalculation/batterystandards"), s => (string)s["name"] == "EN 54-4");
            // Exactly one cable type may be marked as the default.
            Assert.Single(this.Get("batterycalculation/cabletypes"), c => (bool)c["IsDefault"]);
            // Assert.Equal on sequences also checks order, so these lists must come back in the
            // shipped order.
            Assert.Equal(new[] { "Notifier", "HBS" }, this.Get("batterycalculation/deviceFamily").Select(f => (string)f));
            Assert.Equal(new[] { "OPAL", "CLIP" }, this.Get("batterycalculation/loopProtocols").Select(p => (string)p));
        }

        [Fact]
        public void SoundPressureFallsSixDecibelsPerDoubledDistance()
        {
            // A rating of 90 dB at 10 ft is spread over a table of distances, and each row gives
            // the level at its distance.
            var rows = this.Get("soundpressurecalculator/calculate?dBSpecValue=90&distance=10");

            Assert.Equal(90, (double)rows.First(r => (double)r["feet"] == 10)["dBA"]);
            // Doubling the distance from 10 ft to 20 ft takes off 6 dB, so 90 becomes 84. Going in
            // to 0.5 ft, twenty times closer, reads 116.
            Assert.Equal(84, (double)rows.First(r => (double)r["feet"] == 20)["dBA"]);
            Assert.Equal(116, (double)rows.First(r => (double)r["feet"] == 0.5)["dBA"]);
        }

        [Fact]
        public void SoundPressureWithoutDistanceGivesMinusInfinity()
        {
            // A distance of zero makes every row's dBA come back as the text "-Infinity", not as a
            // number or an error.
            Assert.All(this.Get("soundpressurecalculator/calculate?dBSpecValue=90&distance=0"), r => Assert.Equal("-Infinity", (string)r["dBA"]));
        }

        [Fact]
        public void StrobeGivesLightLevelsPerAngle()
        {
            // The body is hand-written JSON for a 10 ft ceiling, a 20 ft square room and a 15 cd
            // strobe.
            var body = new StringContent("{\"CeilingHeight\":10,\"SquareRoomSize\":20,\"Candela\":15}", Encoding.UTF8, "application/json");
            var response = this.client.PostAsync("api/v1/strobecalculator/calculate", body).GetAwaiter().GetResult();
            var rows = JToken.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());

            var straightDown = rows.First(r => (double)r["angle"] == 0);
            Assert.Equal(15, (double)straightDown["candela"]);
            Assert.Equal(10, (double)straightDown["inscribedDist"]);
            // Straight down, the full 15 cd reaches the floor across the ceiling height of 10 ft,
            // and 15 / 10² = 0.15 is the light level.
            Assert.Equal(0.15, (double)straightDown["inscribedLM"]);
        }
    }
}
