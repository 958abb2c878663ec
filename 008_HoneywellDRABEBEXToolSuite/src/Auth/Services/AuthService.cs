/*
 * Gets, checks and stores the tokens a desktop tool needs to call a cloud API, and reads claims
 * back out of them. StoreAuthTokenAsync trades an OAuth token for an offline token, has its
 * signature checked by the offline validator, stores it, then reports the tool to the cloud and
 * restores legacy projects. GetTokenFromCode and GetDrabebexCloudCallToken post to token endpoints
 * and pass the returned access/refresh pair to AuthTokens. Every token is encrypted and written to
 * or read from an isolated-storage file ("Offline", "Refresh", "Access-token") through the token
 * handling service. All HTTP calls share one client and overwrite its default Authorization header
 * first.
 */
using Honeywell.DRABEBEX.ToolSuite.Auth.Enumerations;
using Honeywell.DRABEBEX.ToolSuite.Auth.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Honeywell.FTS.Auth.Services.Interfaces;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using Honeywell.DRABEBEX.ToolSuite.Auth.Entities;
using System.Security.Cryptography;
using Honeywell.DRABEBEX.ToolSuite.CommonUtility;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using DryIoc;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services
{

    /// <summary>
    /// Handles authentication services for tool and cloud fucnctionalities.
    /// </summary>
    public class AuthService : IAuthService
    {
        protected readonly ILogger CommonLogger;
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Anchored at both ends, so every character must be a hyphen, space, dot, underscore,
        /// letter or digit: "abc.def-ghi" passes, while any "+", "/" or "=" fails.
        /// </summary>
        private const string tokenPattern = @"^[- ._a-zA-Z0-9]+$";
        private readonly string CloudAPIAccessManagementUrl;
        private readonly string ADTokenUrl;
        private readonly IHttpClientFactory _clientFactory;
        /// <summary>
        /// Created once and shared by every request in this class, so the bearer header in effect
        /// is whichever the most recent caller set.
        /// </summary>
        private readonly HttpClient httpClient;
        private readonly ITokenHandlingService tokenHandlingService;
        private readonly IOfflineTokenValidator offlineTokenValidator;
        private readonly IContainer _container;

        public AuthService(ILogger logger, IConfiguration configuration,
            IHttpClientFactory clientFactory,
            IOfflineTokenValidator offlineTokenValidator,
            ITokenHandlingService tokenHandlingService,
            IContainer container)
        {
            CommonLogger = logger;
            _configuration = configuration;
            // Both URLs are read once at construction, while the ToolUsabilityUpdate URL is read
            // on each call.
            CloudAPIAccessManagementUrl = _configuration.GetConnectionString("CloudAPIAccessManagementUrl");
            ADTokenUrl = _configuration.GetConnectionString("ADTokenUrl");
            _clientFactory = clientFactory;
            httpClient = _clientFactory.CreateClient();
            this.offlineTokenValidator = offlineTokenValidator;
            this.tokenHandlingService = tokenHandlingService;
            _container = container;
        }

        /// <inheritdoc/>
        public void ValidateOAuthToken(string authToken)
        {
            CommonLogger.Debug("On Validate OAuth token");
            // Bounds are inclusive: a 35-character token throws and a 36-character one goes on to
            // the character check.
            ValidateToken(authToken, 36, 4096, tokenPattern);
        }

        /// <inheritdoc/>
        public void ValidateOidToken(string idToken)
        {
            ValidateToken(idToken, 36, 4096, tokenPattern);
        }

        /// <summary>
        /// Validates the token for the requested length and type of character.
        /// </summary>
        /// <exception cref="InputValidationException"></exception>
        private void ValidateToken(string testToken,
            int minLen,
            int maxLen,
            string whiteList)
        {
            // The null test comes first so Length is never read on a null token.
            if (testToken == null || testToken.Length < minLen || testToken.Length > maxLen)
            {
                CommonLogger.Error("Inavlid Length of token");
                throw new InputValidationException("Invalid length");
            }

            //valid char check
            if (!Regex.IsMatch(testToken, whiteList))
            {
                CommonLogger.Error("Inavlid Charactor in token");
                throw new InputValidationException("Invalid Char");
            }
            CommonLogger.Info("token succesfully validated!");
        }

        /// <inheritdoc/>
        /// <summary>
        /// Calls the cloud's api to fetch the OfflineToken with the help of OAuthToken
        /// and store
        /// </summary>
        /// <param name="OAuthToken">OAuthtoken to call cloud api for offline token </param>
        public async Task<(StatusCode, string)> StoreAuthTokenAsync(string oAuthtoken)
        {
            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", oAuthtoken);
                // GetStringAsync throws HttpRequestException for a non-success status, which the
                // catch below turns into BadRequest with the exception message.
                var offlineToken = await httpClient.GetStringAsync(CloudAPIAccessManagementUrl + "/api/OfflineTokens");
                if (string.IsNullOrEmpty(offlineToken))
                {
                    return (StatusCode.BadRequest, "Null or Empty OfflineToken Contents");
                }
                if (!offlineTokenValidator.ValidateOfflineTokenAsync(offlineToken))
                {
                    return (StatusCode.BadRequest, "Invalid Token");
                }
                // Only a token that passed signature validation reaches storage, under the
                // "Offline" file that GetOfflineToken reads.
                StoreOfflineToken(offlineToken, "Offline");
                // This call catches and logs its own errors, so a failed usage report does not
                // stop the restore or the Created result. It also replaces the shared bearer
                // header.
                await UpdateToolUsabilityAsync();
                // The backup service is resolved from the container at call time, not injected.
                _container.Resolve<IProjectBackupService>().RestoreLegacyToolProjects();
                return (StatusCode.Created, offlineToken);
            }
            catch (HttpRequestException ex)
            {
                CommonLogger.Error("Read OfflineToken:" + ex.StackTrace + " ");
                return (StatusCode.BadRequest, ex.Message);
            }
        }

        /// <summary>
        /// This function is to update if the Tool is detected by the cloud.
        /// </summary>
        private async Task UpdateToolUsabilityAsync()
        {
            // Catches every exception, so callers never see a failure from this report.
            try
            {
                string toolName = _configuration.GetValue<string>("AppSettings:ToolName");
                string operatingsystemVersion = Environment.OSVersion.VersionString;
                var toolDetail = new ToolUpdate
                {
                    ToolName = toolName,
                    AdditionalProperties = operatingsystemVersion
                };
                string modelString = JsonConvert.SerializeObject(toolDetail);
                string apiUrl = _configuration.GetConnectionString("ToolUsabilityUpdate");
                var content = new StringContent(modelString, System.Text.Encoding.UTF8, "application/json");
                // The status part is discarded, and the returned string is used as the bearer
                // value whatever the status was.
                var (_, drabebexCloudApiToken) = await GetDrabebexCloudCallToken();
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", drabebexCloudApiToken);
                // The response is not inspected.
                await httpClient.PostAsync(apiUrl, content);
            }
            catch (Exception ex)
            {
                CommonLogger.Error("Error while updating Toolsuite:" + ex.StackTrace + " ");
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the stored offline token with the name filename parameter in the local system.
        /// </summary>
        /// <returns>Returns the OfflineToken</returns>
        public string GetOfflineToken()
        {
            var offlineToken = ReadOfflineToken("Offline");
            return offlineToken;
        }

        /// <inheritdoc/>
        /// <summary>
        /// Calls the cloud API to ontain the DrabebexCloudAPIToken using the Offline Token to call the cloud api's
        /// </summary>
        /// <returns>DrabebexAccessToken to call cloud api's</returns>
        public async Task<(StatusCode, string)> GetDrabebexCloudCallToken()
        {
            try
            {
                // Reads the "Refresh" file that AuthTokens writes, not the "Offline" file.
                var offlineToken = ReadOfflineToken("Refresh");
                if (string.IsNullOrEmpty(offlineToken))
                {
                    return (StatusCode.NotFound, "Token Not Found");
                }
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", offlineToken);
                var response = await httpClient.PostAsync(CloudAPIAccessManagementUrl + "/api/OnlineAcessToken/drabebex", null);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                    // Requires exactly two entries. AuthTokens then looks up the camelCase keys
                    // "accessToken" and "refreshToken".
                    if (data.Count == 2)
                    {
                        // Validates the new pair and overwrites the stored "Access-token" and
                        // "Refresh" files before the access token is returned.
                        AuthTokens(data, false);
                        CommonLogger.Debug(response);
                        return (StatusCode.OK, data["accessToken"]);
                    }
                    return (StatusCode.BadRequest, "Invalid Tokens");
                }
                else
                {
                    CommonLogger.Warn("returning 400 status manully from GLSS Cluod CallToken Method");
                    return (StatusCode.BadRequest, "Response status code does not indicate success: 400 (Bad Request).");
                }
            }
            catch (HttpRequestException ex)
            {
                CommonLogger.Debug("Read OfflineToken:{0} " + ex.StackTrace);
            }
            // Reached only after an HttpRequestException, giving BadRequest with a null message.
            return (StatusCode.BadRequest, null);
        }

        /// <summary>
        /// This Function is to store the offline token(OAuthtoken) in the system
        /// </summary>
        /// <param name="offlineToken">Token for store</param>
        /// <param name="fileName">filename for store</param>
        public void StoreOfflineToken(string offlineToken, string filename)
        {
            CommonLogger.Info("Inside Store Offline Token Method");
            // The token is never written in plain text. It is encrypted before being handed to
            // isolated storage.
            string encryptedToken = tokenHandlingService.EncryptToken(offlineToken);
            tokenHandlingService.StoreIsolated(encryptedToken, filename);
        }

        /// <summary>
        /// This Function is to extract the encrypt token from the system(isolated storage)
        /// </summary>
        /// <param name="fileName">filename to read the token</param>
        public string ReadOfflineToken(string filename)
        {
            CommonLogger.Info("Inside Read Offline Token Method");
            string encryptToken = tokenHandlingService.ReadIsolated(filename);
            string offlineToken = tokenHandlingService.DecryptToken(encryptToken);
            return offlineToken;
        }

        /// <summary>
        /// Handles the OAuth token process flow: API call to AD for token certificate, Store token
        /// </summary>
        /// <param name="authParams"></param> parameter values for call and certifcate generation
        /// <returns></returns> OAuth token
        public async Task<(StatusCode Statuscode, string OAuthToken)> GetTokenFromCode(Dictionary<string, string> authParams)
        {
            try
            {
                var postContent = new FormUrlEncodedContent(authParams);
                Uri callbackURI = new Uri(ADTokenUrl);
                var response = await httpClient.PostAsync(callbackURI, postContent);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                    // true selects the snake_case keys ("access_token", "refresh_token") expected
                    // in the token endpoint's response. InputValidationException from AuthTokens
                    // is not caught here.
                    AuthTokens(data, true);
                    CommonLogger.Debug("Tokens obtained from code");
                    // Returns the whole raw response body, not just the access token.
                    return (StatusCode.Created, content);
                }
                else
                {
                    return (StatusCode.BadRequest, "Response status code does not indicate success: 400 (Bad Request).");
                }
            }
            catch (HttpRequestException e)
            {
                CommonLogger.Debug("get token from code :{0} " + e.StackTrace);
                return (StatusCode.BadRequest, e.Message);
            }
        }

        /// <summary>
        /// Both tokens are validated before either is stored, so a bad refresh token throws and
        /// leaves both files unchanged. A null dictionary does nothing.
        /// </summary>
        public void AuthTokens(Dictionary<string, string> Data, bool cloudcall)
        {
            if (Data != null)
            {
                string accesstoken = cloudcall ? Data["access_token"] : Data["accessToken"];
                string refeshtoken = cloudcall ? Data["refresh_token"] : Data["refreshToken"];
                ValidateOAuthToken(accesstoken);
                ValidateToken(refeshtoken, 36, 4096, tokenPattern);
                StoreOfflineToken(accesstoken, "Access-token");
                StoreOfflineToken(refeshtoken, "Refresh");
            }
        }

        /// <summary>
        /// Parses the stored "Offline" token without checking its signature. The "EsdBrands" claim
        /// holds a JSON array of objects whose brandName values are returned.
        /// </summary>
        public List<string> GetESDBrands()
        {
            string offlinetoken = GetOfflineToken();
            var handler = new JwtSecurityTokenHandler();
            // If the token is not a JWT, the "as" cast yields null.
            var jsonToken = handler.ReadToken(offlinetoken) as JwtSecurityToken;
            var esdBrands = JsonConvert.DeserializeObject<List<EsdBrand>>(jsonToken.Payload["EsdBrands"].ToString());
            var esdBrandNames = esdBrands.Select(a => a.BrandName).ToList();
            return esdBrandNames;
        }
        public string GetUserOid()
        {
            string offlinetoken = GetOfflineToken();
            var handler = new JwtSecurityTokenHandler();
            var jsonToken = handler.ReadToken(offlinetoken) as JwtSecurityToken;
            // Reads the "oid" claim as text.
            string oid = jsonToken.Payload["oid"].ToString();
            return oid;
        }

        /// <summary>
        /// Four random bytes become a signed 32-bit number in the full Int32 range, negatives
        /// included. On a little-endian machine, bytes {1,0,0,0} give 1. The decimal string is
        /// encrypted and stored under filename, and the plain number is returned.
        /// </summary>
        public int CreateSessionKey(string filename)
        {
            byte[] bytes = new byte[4];
            RandomNumberGenerator.Fill(bytes);
            var number = BitConverter.ToInt32(bytes, 0);
            var numberToStr = Convert.ToString(number);
            string sessionToken = tokenHandlingService.EncryptToken(numberToStr);
            tokenHandlingService.StoreIsolated(sessionToken, filename);
            return number;
        }

        internal class EsdBrand
        {
            /// <summary>
            /// Newtonsoft.Json fills a non-public property when it carries JsonProperty, which is
            /// what lets this internal setter be populated.
            /// </summary>
            [JsonProperty("brandName")]
            internal string BrandName { get; set; }
        }
        public bool IsOfflineTokenValid(string offlineToken)
        {
            // Each call downloads the public key again, synchronously.
            return offlineTokenValidator.ValidateOfflineTokenAsync(offlineToken);
        }
    }
}
