/*
 * Holds fixed strings: a signing-key discovery address, two route fragments that end in a query
 * prefix so callers append their own parameters, and the header name and scheme used to send
 * bearer tokens.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Auth.Configuration
{
    public static class IdServerConfig
    {
        public static readonly string Jwksuri = "https://login.microsoftonline.com/common/discovery/keys";
        public static readonly string GetVersion = "GetToolVersion?toolName=";
        public static readonly string TokenType = "Authorization";
        public static readonly string TokenName = "Bearer";
        public static readonly string UploadVersion = "UpdateToolVersion?";

    }
}
