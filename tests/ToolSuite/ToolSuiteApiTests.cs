/*
 * Runs the tool-suite API in process through ToolSuiteServicesTests.Start and checks it over HTTP.
 * The tests cover its Swagger document, its GetTools answer against the lists the design-tools API
 * returns, and how it answers a malformed language.
 */
namespace DRABEBEX.Tests.ToolSuite
{
    using System.Net;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Controllers;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Newtonsoft.Json.Linq;
    using Xunit;

    public class ToolSuiteApiTests
    {
        [Fact]
        public async Task SwaggerShowsRoutesWithVersionFilledIn()
        {
            using var factory = ToolSuiteServicesTests.Start("http://localhost:1/");
            string json = await factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json");

            var getTools = JObject.Parse(json)["paths"]["/api/v1/tool/GetTools"];
            // The version placeholder must be filled in both the path text and the parameter list,
            // so no version parameter is left for callers to supply.
            Assert.DoesNotContain("{version}", json);
            Assert.DoesNotContain(getTools["get"]["parameters"], p => (string)p["name"] == "version");
        }

        [Fact]
        public async Task GetToolsEnablesWhatTheDesignToolsApiLists()
        {
            using var factory = ToolSuiteServicesTests.Start(Hosts.DesignTools.ClientOptions.BaseAddress.ToString());
            var designTools = Hosts.DesignTools.CreateClient();
            async Task<JArray> GetTools()
            {
                var categories = JArray.Parse(await factory.CreateClient().GetStringAsync("/api/v1/tool/GetTools?language=en"));
                Assert.Equal(new[] { "Design", "Estimation" }, categories.Select(c => (string)c["categoryName"]));
                // Pairs the first category with the design list and the second with the estimation
                // list, relying on the category order asserted just above.
                foreach (var (category, route) in new[] { (categories[0], "getdesigntoolslist"), (categories[1], "getestimationtoolslist") })
                {
                    // A category shows only the tools the tool suite knows; each is on exactly when the API lists it.
                    var listed = JArray.Parse(await designTools.GetStringAsync("api/v1/common/" + route)).Select(t => (string)t)
                        .Intersect(category["tools"].Select(t => (string)t["toolId"])).Order();
                    Assert.Equal(listed, category["tools"].Where(t => (bool)t["enable"]).Select(t => (string)t["toolId"]).Order());
                    Assert.Equal(listed.Any(), (bool)category["enableCategory"]);
                }
                return categories;
            }

            // The first pass checks the state before loading. After the battery workbook is
            // applied, the Battery tool of the first category must be enabled.
            await GetTools();
            BrandData.Load("Farenhyt", Workbooks.Battery("Farenhyt"));

            Assert.True((bool)(await GetTools())[0]["tools"].Single(t => (string)t["toolId"] == "Battery")["enable"]);
        }

        [Fact]
        public async Task GetToolsWithAnInvalidLanguageFails()
        {
            using var factory = ToolSuiteServicesTests.Start("http://localhost:1/");
            var response = await factory.CreateClient().GetAsync("/api/v1/tool/GetTools?language=not-a*language");

            // A language value that is not a culture name gives a 500 here rather than a tool
            // list.
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }
    }
}
