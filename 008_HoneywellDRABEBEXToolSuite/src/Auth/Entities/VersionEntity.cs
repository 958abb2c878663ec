/*
 * Pairs a tool name with its version number, both kept as strings.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Auth.Entities
{
    public class VersionEntity
    {
        public string toolName { get; set; }
        public string versionNumber { get; set; }
    }
}
