/*
 * Groups three strings for an access token: the token itself, its certificate and an intermediate
 * CA certificate.
 */
using Microsoft.AspNetCore.Http;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Models
{
    public class FireAccessTokenFiles
    {
        public string FireAccessTokenIntermediateCACertificate { get; set; }
        public string FireAccessTokenCertificate { get; set; }
        public string FireAccessToken { get; set; }

    }
}
