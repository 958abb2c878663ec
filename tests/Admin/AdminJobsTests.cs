namespace DRABEBEX.Tests.Admin
{
    using System.Linq;
    using System.Net.Http;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The admin jobs (upload, update check, update, usability log, downgrade) through the API with the cloud stand-in.
    /// </summary>
    public class AdminJobsTests
    {
        private readonly HttpClient client = Hosts.DesignTools.CreateClient();

        private JToken Get(string route) => JToken.Parse(this.client.GetStringAsync("api/v1/" + route).GetAwaiter().GetResult());

        [Fact]
        public void UploadedBatteryWorkbookBecomesThePanelOptions()
        {
            int brandId = BrandData.Load("Fike", Workbooks.Battery("Fike"));

            var panels = this.Get($"batterycalculation/paneloptions?brandId={brandId}");
            Assert.Equal(new[] { "Panel 2L", "Panel 8L", "Inspire 10" }, panels.Select(p => (string)p["Panel Variant"]["Value"]));
        }

        [Fact]
        public void UploadedDeviceSettingsReachTheCalculators()
        {
            BrandData.LoadDeviceSetting(CalculatorType.VoltageDrop, Workbooks.VoltageDropDeviceSettings());
            BrandData.LoadDeviceSetting(CalculatorType.dBLoss, Workbooks.DBLossDeviceSettings());

            Assert.Equal(new[] { "Horn Strobe", "Speaker Strobe" }, this.Get("voltagedropcalculation/getDeviceSetting").Select(d => (string)d["DeviceType"]["Value"]));
            Assert.Equal(new[] { "Speaker", "Horn Speaker" }, this.Get("dblosscalculation/getdevices").Select(d => (string)d["DeviceType"]["Value"]));
        }
    }
}
