/*
 * Result of a version check: whether an update exists, a message, and a redirect address.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Auth.Entities
{
    public class UpdateVersionEntity
    {
        public bool isVersionUpdateAbailable { get; set; }
        public string Message { get; set; }
        public string RedirectUrl { get; set; }
    }
}
