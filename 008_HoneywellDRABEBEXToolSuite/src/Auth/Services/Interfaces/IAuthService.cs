using Honeywell.DRABEBEX.ToolSuite.Auth.Enumerations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces
{
    /// <summary>
    /// Sign-in and token handling of the tool suite.
    /// </summary>
    public interface IAuthService
    {
        /// <summary>
        /// Checks the OAuth token's length and characters; throws InputValidationException.
        /// </summary>
        void ValidateOAuthToken(string authToken);

        /// <summary>
        /// Checks the id token's length and characters; throws InputValidationException.
        /// </summary>
        void ValidateOidToken(string idToken);

        /// <summary>
        /// Fetches the offline token with the OAuth token, validates and stores it.
        /// </summary>
        Task<(StatusCode, string)> StoreAuthTokenAsync(string oAuthtoken);

        /// <summary>
        /// Reads the stored offline token.
        /// </summary>
        string GetOfflineToken();

        /// <summary>
        /// Gets a cloud access token with the stored refresh token; Item2 is the token.
        /// </summary>
        Task<(StatusCode, string)> GetDrabebexCloudCallToken();

        void StoreOfflineToken(string offlineToken, string filename);

        string ReadOfflineToken(string filename);

        Task<(StatusCode Statuscode, string OAuthToken)> GetTokenFromCode(Dictionary<string, string> authParams);

        void AuthTokens(Dictionary<string, string> Data, bool cloudcall);

        List<string> GetESDBrands();

        string GetUserOid();

        int CreateSessionKey(string filename);

        bool IsOfflineTokenValid(string offlineToken);
    }
}
