/*
 * Resolves tool-suite services from the DryIoc container of the in-process API and runs them
 * against the cloud host and the design-tools API. The tests cover sign-in and token storage,
 * branch caching, restoring old calculator files, project data across tools, hot-fire saving and
 * the XML helper. Each test gets its own factory, disposed afterwards. Token files sit in isolated
 * storage, and the branch cache and project backups sit under local application data, so these
 * persist from one test to the next. PlainTokenAuth swaps in a token service without the
 * Windows-only encryption, so the paths that read tokens run on any platform.
 */
namespace DRABEBEX.Tests.ToolSuite
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using DryIoc;
    using DRABEBEX.Tests.Support;
    using Honeywell.DRABEBEX.ToolSuite.Auth.Enumerations;
    using Honeywell.DRABEBEX.ToolSuite.Auth.Exceptions;
    using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
    using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
    using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
    using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
    using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
    using Honeywell.DRABEBEX.ToolSuite.Core.XMLGenerator;
    using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
    using Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Controllers;
    using Honeywell.FTS.Auth.Services;
    using Honeywell.FTS.Auth.Services.Interfaces;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.Extensions.DependencyInjection;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// The tool-suite services that have no controller, resolved from the container Program builds,
    /// against the cloud stand-in and the running design-tools API.
    /// </summary>
    public class ToolSuiteServicesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets a fresh factory whose design-tools
        /// URLs point at the running design-tools host.
        /// </summary>
        private readonly WebApplicationFactory<ToolsController> factory = Start(Hosts.DesignTools.ClientOptions.BaseAddress.ToString());

        /// <summary>
        /// Read through the factory's services on each access, so a Use made on it affects the
        /// resolutions that come after it in this test.
        /// </summary>
        private IContainer Container => this.factory.Services.GetRequiredService<IContainer>();

        /// <summary>The tool-suite API as Program builds it, its outside URLs pointed at this machine's hosts.</summary>
        internal static WebApplicationFactory<ToolsController> Start(string designTools)
        {
            string cloud = Hosts.CloudUrl;
            return new WebApplicationFactory<ToolsController>().WithWebHostBuilder(b => b
                .UseSetting("ConnectionStrings:designToolsAPIUrl", designTools)
                .UseSetting("ConnectionStrings:estimationToolsAPIUrl", designTools)
                .UseSetting("ConnectionStrings:CloudAPIAccessManagementUrl", cloud)
                .UseSetting("ConnectionStrings:ADTokenUrl", cloud + "/oauth2/token")
                .UseSetting("ConnectionStrings:OfflineTokenPublicKeyUrl", cloud + "/OfflineTokenPublicKey")
                .UseSetting("ConnectionStrings:ToolUsabilityUpdate", cloud + "/ToolUsabilityUpdate")
                .UseSetting("ConnectionStrings:validissuer", cloud)
                .UseSetting("Licensing:CmServicesBaseUrl", cloud + "/licensing/"));
        }

        public void Dispose() => this.factory.Dispose();

        [Fact]
        public async Task SignInRunsUpToTheWindowsOnlyCalls()
        {
            var auth = this.Container.Resolve<IAuthService>();
            var code = new Dictionary<string, string> { ["code"] = "c" };
            // Gets a real access token by posting an authorization code to the cloud host's token
            // endpoint, so the validation below sees a token that host issued.
            string access = JObject.Parse(await (await new HttpClient().PostAsync(Hosts.CloudUrl + "/oauth2/token", new FormUrlEncodedContent(code))).Content.ReadAsStringAsync())["access_token"].ToString();

            auth.ValidateOAuthToken(access);
            // An oid that is too short fails input validation, and the token with one extra
            // character appended is answered BadRequest before anything is stored.
            Assert.Throws<InputValidationException>(() => auth.ValidateOidToken("too-short"));
            Assert.Equal(StatusCode.BadRequest, (await auth.StoreAuthTokenAsync(access + "x")).Item1);
            // Token requests answered; storing (registry MachineGuid, DPAPI) and checking (CNG) stop here.
            await Assert.ThrowsAsync<PlatformNotSupportedException>(() => auth.GetTokenFromCode(code));
            await Assert.ThrowsAsync<PlatformNotSupportedException>(() => auth.StoreAuthTokenAsync(access));
            Assert.Throws<PlatformNotSupportedException>(() => auth.IsOfflineTokenValid(access));
            Assert.Throws<PlatformNotSupportedException>(() => auth.CreateSessionKey("Session"));
            var tokens = this.Container.Resolve<ITokenHandlingService>();
            // The isolated-storage file round trip has no Windows-only step, so it works here.
            tokens.StoreIsolated("stored", "Svc");
            Assert.Equal("stored", tokens.ReadIsolated("Svc"));
        }

        [Fact]
        public async Task StoredTokensAreReadAndUsed()
        {
            // With plain token storage the sign-in completes, and everything stored can be read
            // back. The cloud-call token must equal what is stored under Access-token, and the
            // session key must equal what is stored under Session in its string form.
            var auth = this.PlainTokenAuth();
            Assert.Equal(StatusCode.Created, (await auth.GetTokenFromCode(new Dictionary<string, string> { ["code"] = "c" })).Item1);
            var (status, cloudToken) = await auth.GetDrabebexCloudCallToken();
            string offline = this.StoreOfflineToken(auth);

            Assert.Equal(StatusCode.OK, status);
            Assert.Equal(cloudToken, auth.ReadOfflineToken("Access-token"));
            Assert.Equal(offline, auth.GetOfflineToken());
            Assert.True(Guid.TryParse(auth.GetUserOid(), out _));
            auth.ValidateOidToken(auth.GetUserOid());
            Assert.Equal(new[] { "Notifier UL", "Fike" }, auth.GetESDBrands());
            Assert.Equal(auth.CreateSessionKey("Session").ToString(), auth.ReadOfflineToken("Session"));
        }

        [Fact]
        public async Task WithoutAStoredTokenTheCloudCallFails()
        {
            // Removes Refresh.tkn from the user, domain and assembly isolated store first. The
            // cloud call below is then expected to fail with IsolatedStorageException.
            using (var store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly, null, null))
            {
                if (store.FileExists("Refresh.tkn"))
                {
                    store.DeleteFile("Refresh.tkn");
                }
            }

            await Assert.ThrowsAsync<IsolatedStorageException>(() => this.PlainTokenAuth().GetDrabebexCloudCallToken());
        }

        [Fact]
        public async Task RefusedLicensingGivesTheCachedBranches()
        {
            var auth = this.PlainTokenAuth();
            // Signs in first so that the licensing call has a token to send.
            await auth.GetTokenFromCode(new Dictionary<string, string> { ["code"] = "c" });
            var branches = this.Container.Resolve<IBranchService>();
            await branches.StoreBranchDetailsLocally(new List<OrgAssignmentDetails> { new OrgAssignmentDetails { OrgId = "b1", OrgName = "Branch 1" } });
            string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuite", "BranchInfo.json");
            // Sets the cache file's write time to a fixed past date, so a later write time shows
            // the file was rewritten.
            File.SetLastWriteTimeUtc(cache, new DateTime(2000, 1, 1));

            var details = await branches.GetBranchDetails();

            Assert.Equal("Branch 1", Assert.Single(details).OrgName);
            // Written back after the licensing service answered 403.
            Assert.True(File.GetLastWriteTimeUtc(cache).Year > 2000);
        }

        [Fact]
        public async Task LegacyProjectsAreRestored()
        {
            string projectId = this.RestoreLegacyProject("Legacy restore");

            var details = await this.Container.Resolve<IToolAggregator>().GetAllToolsCalculationDetails(projectId);

            // All four old calculator folders must have become tools of the one restored project,
            // each reporting the same brand name.
            Assert.Equal(new[] { "Battery", "VoltageDrop", "dBLoss", "Configurator" }.OrderBy(t => t), details.Select(d => d.ToolName).OrderBy(t => t));
            Assert.All(details, d => Assert.Equal("Notifier UL", d.BrandName));

            // A later file of that project which the design tools refuse leaves the project as it was.
            string refused = Path.Combine(Hosts.Home, "BatteryCalculator", "Legacy restore.xml");
            // Uses the same project name but a BrandId of x, and RestoreToolProjects is pointed at
            // that one folder only.
            File.WriteAllText(refused, "<Project><ProjectName>Legacy restore</ProjectName><ExportInputConfig><BrandId>x</BrandId></ExportInputConfig></Project>");
            await this.Container.Resolve<IProjectBackupService>().RestoreToolProjects("/BatteryCalculator");
            // Deleted right away so that later restores of this folder do not pick it up.
            File.Delete(refused);
            Assert.Contains(this.Container.Resolve<IProjectRepository>().ReadAll(this.PlainTokenAuth().GetUserOid()), p => p.Id == projectId);
        }

        [Fact]
        public async Task ProjectDataAcrossTools()
        {
            string projectId = this.RestoreLegacyProject("Legacy data");
            var tools = this.Container.Resolve<IToolAggregator>();

            var dashboard = await tools.GetToolDetailsForProject(projectId);
            // This is an ordered comparison, so the dashboard must list the four tools in exactly
            // this order.
            Assert.Equal(new[] { "Battery", "VoltageDrop", "dBLoss", "Configurator" }, dashboard.SelectMany(c => c.Tools).Where(t => t.ProjectAvailable).Select(t => t.ToolId));
            // Every calculator type except Strobe is asked for a summary; the four restored types
            // hold one calculation each and the rest none.
            foreach (CalculatorType type in Enum.GetValues<CalculatorType>().Where(t => t != CalculatorType.Strobe))
            {
                var summary = await tools.GetCalculationSummary(projectId, type);
                Assert.Equal(type is CalculatorType.Battery or CalculatorType.VoltageDrop or CalculatorType.dBLoss or CalculatorType.Configurator ? 1 : 0, summary.CalculationData.Count);
            }

            var export = await tools.GetCompleteCalculationData(projectId);
            // The export yields two elements, one with three calculations and one with one.
            // Together these are the four that reappear after import under the new id.
            Assert.Equal(new[] { 3, 1 }, export.Select(e => e.Elements("CalculationConfig").Count()));
            string copyId = Guid.NewGuid().ToString();
            // Imports the copy under a fresh GUID so it cannot clash with the restored project,
            // then deletes it to show that DeleteProject leaves no calculations behind.
            Assert.True(await tools.ImportCalculations(new XDocument(new XElement("Project", new XElement("CalculationConfigs", export))), copyId));
            Assert.Equal(4, (await tools.GetAllToolsCalculationDetails(copyId)).Count);
            await tools.DeleteProject(copyId);
            Assert.Empty(await tools.GetAllToolsCalculationDetails(copyId));
        }

        [Fact]
        public async Task HotFireIsSavedForABrandWithVoltageDropData()
        {
            var design = this.Container.Resolve<IDesignToolService>();
            var data = new HotFireProjectData { ProjectId = Guid.NewGuid().ToString(), PowerSources = new object[] { new { PowerSourceName = "PS", ModelNumber = "M", Brand = "Triga", WireClass = "B", Nominalvoltage = "24" } } };

            // The first power source has no circuits, and the second call has no power source at
            // all; both saves return false.
            Assert.False(await design.SaveHotFireCalculation(data));
            data.PowerSources = new object[0];
            Assert.False(await design.SaveHotFireCalculation(data));
            // The value is discarded, so only evaluating Brand.Value matters. It happens before
            // the save that expects voltage-drop data for the brand.
            _ = DRABEBEX.Tests.VoltageDrop.VoltageDropJobsTests.Brand.Value;
            // Names model NAC-10 with wire class CLASS B, as in the voltage-drop workbook, with
            // one circuit holding one device.
            data.PowerSources = new object[] { new { PowerSourceName = "PS1", ModelNumber = "NAC-10", Brand = "FireLite", WireClass = "CLASS B", Nominalvoltage = "24", Circuits = new[] { new { CircuitName = "NAC 1", Amps = "3", AWG = "12", devices = new[] { new { ModelID = "Horn Strobe", Candela = "15", Distance = "40" } } } } } };
            Assert.True(await design.SaveHotFireCalculation(data));
        }

        [Fact]
        public void XmlHelperRoundTrips()
        {
            string xml = XMLHelper.SerializeObject(new ProjectViewModel { ProjectName = "P", CustomerId = 7 });

            // Passes through XmlDocument and back to XDocument before deserializing, so both
            // conversion helpers take part in the round trip.
            var back = XMLHelper.Deserialize<ProjectViewModel>(XDocument.Parse(xml).ToXmlDocument().ToXDocument().Root);

            Assert.Equal(("P", 7), (back.ProjectName, back.CustomerId));
            // A null object serializes to an empty string.
            Assert.Equal(string.Empty, XMLHelper.SerializeObject<ProjectViewModel>(null));
        }

        /// <summary>
        /// AuthService as the container builds it, with the token files kept but the Windows-only
        /// encryption (registry MachineGuid, DPAPI) left out, so that what reads the tokens runs here.
        /// </summary>
        private IAuthService PlainTokenAuth()
        {
            // Use replaces the token service registered in this container, so the IAuthService
            // resolved next and any later resolution in this test get PlainTokens.
            this.Container.Use<ITokenHandlingService>(new PlainTokens());
            return this.Container.Resolve<IAuthService>();
        }

        private string StoreOfflineToken(IAuthService auth)
        {
            using var http = new HttpClient();
            // Authorizes the offline-token request with the access token the sign-in stored, and
            // stores whatever the cloud host returns under Offline.
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", auth.ReadOfflineToken("Access-token"));
            string offline = http.GetStringAsync(Hosts.CloudUrl + "/api/OfflineTokens").GetAwaiter().GetResult();
            auth.StoreOfflineToken(offline, "Offline");
            return offline;
        }

        /// <summary>Old calculator files in the user's folders, restored into a new project; returns its id.</summary>
        private string RestoreLegacyProject(string name)
        {
            var auth = this.PlainTokenAuth();
            // Blocks on the async sign-in, because this helper is synchronous.
            auth.GetTokenFromCode(new Dictionary<string, string> { ["code"] = "c" }).GetAwaiter().GetResult();
            this.StoreOfflineToken(auth);
            var files = new Dictionary<string, string>
            {
                ["BatteryCalculator"] = "<ExportInputConfig><PanelName>B</PanelName><BrandId>1</BrandId><PanelVariant>P</PanelVariant><PanelVarID>1</PanelVarID></ExportInputConfig>",
                ["VoltageCalculator"] = "<VoltageDropOverallCalculationConfig><BrandId>1</BrandId><PowerSourceName>PS 1</PowerSourceName><NominalVoltage>24</NominalVoltage></VoltageDropOverallCalculationConfig>",
                ["DblossCalculator"] = "<dBLossOverallCalculationConfig><BrandId>1</BrandId><AmplifierName>Amp 1</AmplifierName></dBLossOverallCalculationConfig>",
                ["Configurator"] = "<ExportInputConfig><ConfiguratorImportConfig><BrandId>1</BrandId><PanelVariantName>P</PanelVariantName></ConfiguratorImportConfig></ExportInputConfig>",
            }.Select(f =>
            {
                // Each old calculator folder under Hosts.Home gets one file named after the
                // project, holding the project name and that calculator's own root element.
                string path = Path.Combine(Hosts.Home, f.Key, name + ".xml");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, $"<Project><ProjectName>{name}</ProjectName>{f.Value}</Project>");
                return path;
            }).ToList();

            // The loop below waits until every source file is gone, polling at most 100 times at
            // 100 ms, about ten seconds. After that, each file must sit in ProjectsBackup under
            // its folder name.
            this.Container.Resolve<IProjectBackupService>().RestoreLegacyToolProjects();

            for (int i = 0; i < 100 && files.Any(File.Exists); i++)
            {
                Thread.Sleep(100);
            }
            string backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuite", "ProjectsBackup");
            Assert.All(files, f => Assert.True(File.Exists(Path.Combine(backup, Path.GetFileName(Path.GetDirectoryName(f)), name + ".xml"))));
            // Single fails the test if the user has two projects with this name, so each test
            // passes its own name.
            return this.Container.Resolve<IProjectRepository>().ReadAll(auth.GetUserOid()).Single(p => p.ProjectName == name).Id;
        }

        /// <summary>The real isolated-storage token files; the Windows-only encryption is left out.</summary>
        private sealed class PlainTokens : ITokenHandlingService
        {
            /// <summary>
            /// Hands the isolated-storage file operations to the real service; only the machine
            /// guid and the encryption differ from it.
            /// </summary>
            private readonly TokenHandlingService files = new TokenHandlingService();

            public void StoreIsolated(string token, string filename) => this.files.StoreIsolated(token, filename);

            public string ReadIsolated(string filename) => this.files.ReadIsolated(filename);

            public void AccessStorage(string filename, FileMode fileMode, Action<IsolatedStorageFileStream> action) => this.files.AccessStorage(filename, fileMode, action);

            /// <summary>
            /// Throws, as on a host without Windows. EncryptToken and DecryptToken return their
            /// input, so tokens are stored exactly as given.
            /// </summary>
            public string GetMachineGuid() => throw new PlatformNotSupportedException();

            public string EncryptToken(string offlineToken) => offlineToken;

            public string DecryptToken(string cryptedSessionKey) => cryptedSessionKey;
        }
    }
}
