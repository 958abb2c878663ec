/*
 * Exercises the VAD selection endpoints on Notifier UL data, loaded once by the static constructor
 * from the VAD workbook. Room builds a white addressable ceiling request for a 30 by 20 ft room.
 * The calculate theory flattens each result into a sorted id:count string. The save test covers
 * saving twice, reading back, XML import and deleting one variant, all in a GUID-named project.
 */
namespace DRABEBEX.Tests.Vad
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
    using Xunit;

    /// <summary>VAD selection through the API on brand data loaded by the admin flow (Notifier UL, id 1).</summary>
    public class VadSelectionTests
    {
        private const string R = "vadselection/";

        static VadSelectionTests() => BrandData.Load("Notifier UL", Workbooks.Vad("Notifier UL"));

        /// <summary>
        /// An intensity of -1 means no ambient light; any value from 0 up turns ambient light on
        /// and is sent as the intensity.
        /// </summary>
        private static VADSelectionInputConfig Room(float height, int intensity = -1) => new()
        {
            BrandId = 1, PanelName = "Room 1", Height = height, Length = 30, Width = 20, Type = SystemType.Addressable, MountingType = MountingType.Ceiling,
            FlashColor = FlashColor.White, IsAmbientLight = intensity >= 0, IsDirectLight = true, Intensity = intensity,
        };

        /// <summary>
        /// The counts match rounding each side up. C2 with 8 ft coverage gives 4 by 3, so 12. With
        /// ambient light, 4 x 2.8 = 11.2 ft gives 3 by 2, so 6.
        /// </summary>
        [Theory]
        [InlineData(8, -1, "C1:40")] // 30 x 20 ft, 4 ft coverage: 8 x 5; red and wall devices are not asked for
        [InlineData(11, -1, "C1:40,C2:12")] // over C1's 10 ft but within its 12 ft override
        [InlineData(25, -1, "")] // over every ceiling device
        [InlineData(8, 0, "C1:6")] // direct ambient light on ceiling devices: coverage x 2.8
        public void CalculateGivesTheDevicesThatFitTheRoomAndTheirCounts(float height, int intensity, string expected)
        {
            var devices = Api.Json(HttpMethod.Post, R + "calculate", Room(height, intensity))["vadSelectionResultData"];
            // An empty result joins to an empty string, which is what the 25 ft case expects.
            Assert.Equal(expected, string.Join(",", devices.Select(d => d["id"] + ":" + d["deviceCount"]).OrderBy(d => d)));
        }

        [Fact]
        public void AnUnreadableRoomIsRejected()
        {
            // A string where Height needs a number fails binding and gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, R + "calculate", "{\"Height\":\"high\"}").Status);
        }

        [Fact]
        public void SavedCalculationsAreListedReadImportedAndDeleted()
        {
            string project = "vad-" + System.Guid.NewGuid().ToString("N");
            var save = new { ProjectId = project, ExportInputConfig = Room(8) };
            var saved = Api.Json(HttpMethod.Post, R + "savecalculationconfig", save);
            string id = (string)saved["calculationId"];

            // A second save in the project finds the same calculation and takes the next number.
            var again = Api.Json(HttpMethod.Post, R + "savecalculationconfig", save);
            Assert.Equal(id, (string)again["calculationId"]);
            Assert.Equal("002", (string)again["ids"][0]["newSerialNo"]);
            Assert.Equal(8, (float)Api.Get(R + $"getcalculationconfig?calculationId={id}&serialNo=002")["exportInputConfig"]["height"]);

            var file = new VADSelectionDBConfig { ProjectId = project + "i", VADSelectionInputConfigs = new() { Room(9) } };
            // This import takes the XML that SerializeObject writes, sent as text/xml, and answers
            // with the new calculation id.
            string imported = Api.Send(HttpMethod.Post, R + "importcalculationconfig", file.SerializeObject(), "text/xml").Body;
            Assert.Equal(imported, (string)Api.Get(R + "getsavedcalculationslist?projectId=" + project + "i").Single()["calculationId"]);

            // Lower-case query names still bind, since ASP.NET Core matches query keys without
            // regard to case.
            Api.Send(HttpMethod.Delete, R + $"deletecalculation?calculationid={id}&serialno=001");
            var list = Api.Get(R + "getsavedcalculationslist?projectId=" + project).Single();
            Assert.Equal(new[] { "002" }, list["calculationVariants"].Select(v => (string)v["serialNo"]));
        }
    }
}
