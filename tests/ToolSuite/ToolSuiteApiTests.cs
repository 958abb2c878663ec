namespace DRABEBEX.Tests.ToolSuite
{
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Controllers;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Newtonsoft.Json.Linq;
    using Xunit;

    public class ToolSuiteApiTests
    {
        private static WebApplicationFactory<ToolsController> Start(string designToolsApiUrl) =>
            new WebApplicationFactory<ToolsController>().WithWebHostBuilder(b => b
                .UseSetting("ConnectionStrings:designToolsAPIUrl", designToolsApiUrl)
                .UseSetting("ConnectionStrings:estimationToolsAPIUrl", designToolsApiUrl));

        [Fact]
        public async Task SwaggerShowsRoutesWithVersionFilledIn()
        {
            using var factory = Start("http://localhost:1/");
            string json = await factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json");

            var getTools = JObject.Parse(json)["paths"]["/api/v1/tool/GetTools"];
            Assert.DoesNotContain("{version}", json);
            Assert.DoesNotContain(getTools["get"]["parameters"], p => (string)p["name"] == "version");
        }

        [Fact]
        public async Task GetToolsEnablesWhatTheDesignToolsApiLists()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.EndsWith("getdesigntoolslist") ? "[\"Battery\",\"VAD\"]" : "[]");
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(body);
                    context.Response.Close();
                }
            });
            using var factory = Start($"http://localhost:{port}/");

            var categories = JArray.Parse(await factory.CreateClient().GetStringAsync("/api/v1/tool/GetTools?language=en"));

            Assert.Equal(new[] { "Design", "Estimation" }, categories.Select(c => (string)c["categoryName"]));
            Assert.Equal(new[] { "Battery", "VAD" }, categories[0]["tools"].Where(t => (bool)t["enable"]).Select(t => (string)t["toolId"]));
            Assert.Equal("Battery Calculator", (string)categories[0]["tools"][0]["displayName"]);
            Assert.True((bool)categories[0]["enableCategory"]);
            Assert.False((bool)categories[1]["enableCategory"]);
        }

        [Fact]
        public async Task GetToolsWithAnInvalidLanguageFails()
        {
            using var factory = Start("http://localhost:1/");
            var response = await factory.CreateClient().GetAsync("/api/v1/tool/GetTools?language=not-a*language");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }
    }
}
