// The tests share one temp HOME, one cloud stand-in and one design-tools API, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DRABEBEX.Tests.Support
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// Starts the programs for the tests: LocalApplicationData and the databases in a temp HOME,
    /// the cloud stand-in and the design-tools API each on a free localhost port.
    /// </summary>
    public static class Hosts
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "drabebex-tests-" + Guid.NewGuid().ToString("N"));

        private static readonly Lazy<string> cloudUrl = new(StartCloud);

        private static readonly Lazy<DesignToolsApi> designTools = new(() =>
        {
            var api = new DesignToolsApi();
            api.UseKestrel(FreePort());
            api.StartServer();
            return api;
        });

        /// <summary>Gets the cloud stand-in's address, without a trailing slash.</summary>
        public static string CloudUrl => cloudUrl.Value;

        /// <summary>Gets the design-tools API, started once for all tests.</summary>
        public static DesignToolsApi DesignTools => designTools.Value;

        [ModuleInitializer]
        internal static void UseTempHome()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Directory.CreateDirectory(Path.Combine(Home, "tmp"));
            Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(Home, "tmp"));
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string StartCloud()
        {
            string url = $"http://localhost:{FreePort()}";
            string[] args = { "--urls", url, "--DataFolder", Path.Combine(Home, "cloud"), "--Issuer", url, "--EsdBrands", "Notifier UL,Fike" };
            MethodInfo main = Assembly.Load("CloudServer").EntryPoint;
            new Thread(() => main.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
            using var client = new HttpClient();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    client.GetStringAsync(url + "/GetToolVersion").GetAwaiter().GetResult();
                    return url;
                }
                catch (HttpRequestException)
                {
                    Thread.Sleep(100);
                }
            }

            throw new InvalidOperationException("The cloud stand-in did not start.");
        }
    }

    /// <summary>
    /// The design-tools API as its Program builds it, with the cloud URLs pointed at the stand-in.
    /// </summary>
    public class DesignToolsApi : WebApplicationFactory<CommonController>
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            string cloud = Hosts.CloudUrl;
            builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:DrabebexConfigToolCloudAPIUrl"] = cloud + "/",
                ["ConnectionStrings:DrabebexToolUsabilityCloudAPIUrl"] = cloud + "/",
                ["DRABEBEXToolSuite:DrabebexConfigToolgetTokensUrl"] = cloud + "/GetTokens",
                ["DRABEBEXToolSuite:DrabebexConfigToolgetToolVersion"] = cloud + "/GetToolVersion",
                ["DRABEBEXToolSuite:DrabebexConfigToolGetEsdBrands"] = cloud + "/GetEsdBrands",
            }));
        }
    }
}
