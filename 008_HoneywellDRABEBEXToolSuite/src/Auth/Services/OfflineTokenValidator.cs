/*
 * Decides whether an offline token is a JWT signed by the key published at a configured URL and
 * issued for the configured issuer and audience. ValidateOfflineTokenAsync downloads the base64
 * public key synchronously on every call. IsValidOfflineToken builds an ECDsa key from that text
 * and has JwtSecurityTokenHandler check signature, issuer, audience and lifetime.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services
{
    public class OfflineTokenValidator: IOfflineTokenValidator
    {
        private readonly ILogger _logger;
        private readonly IConfiguration _configuration;
        public OfflineTokenValidator(
            ILogger logger,
            IConfiguration configuration)
        {
            _logger = logger;
            _configuration = configuration;
        }

        public bool ValidateOfflineTokenAsync(string offlineToken)
        {
            // Get the EC signature verification key from an API.
            var httpClient = new HttpClient();
            // Blocks on the download with a new HttpClient each time. A failed fetch throws rather
            // than returning false.
            var publicKey = httpClient.GetStringAsync(_configuration["connectionstrings:OfflineTokenPublicKeyUrl"]).GetAwaiter().GetResult();
            // If the offline token is invalid return false.
            if (!IsValidOfflineToken(offlineToken, publicKey))
            {
                return false;
            }
            return true;
        }

        public bool IsValidOfflineToken(string offlineToken, string publicKey)
        {
            var ecdsa = GetECDsaCng(publicKey);
            var tokenHandler = new JwtSecurityTokenHandler();
            var validationParameters = new TokenValidationParameters
            {
                ValidIssuer = _configuration["connectionstrings:validissuer"],
                ValidAudience = _configuration["connectionstrings:validaudience"],
                IssuerSigningKey = new ECDsaSecurityKey(ecdsa),
            };
            try
            {
                // Any validation failure is logged and reported as false. Building the key happens
                // before the try, so malformed key text throws instead.
                tokenHandler.ValidateToken(offlineToken, validationParameters, out _);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("Error while validating offlineToken:{0} " + ex.Message);
                return false;
            }
        }

        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        private ECDsaCng GetECDsaCng(string publicKey)
        {
            var byteArray = Convert.FromBase64String(publicKey);
            byte[] ecs1Header = { 0x45, 0x43, 0x53, 0x31 };
            byte[] keyLengthNumbers = { 32, 0, 0, 0 };
            // Puts the fixed header bytes and length bytes in front of the decoded key so that
            // CngKey.Import accepts it as an EccPublicBlob.
            var pubKeyString = ecs1Header.Concat(keyLengthNumbers).Concat(byteArray).ToArray();
            var key = CngKey.Import(pubKeyString, CngKeyBlobFormat.EccPublicBlob);
            return new ECDsaCng(key);
        }
    }
}
