/*
 * Carries a tool name together with extra properties kept as one string.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Auth.Entities;

public class ToolUpdate
{
    public string ToolName { get; set; }
    public string AdditionalProperties { get; set; }
}
