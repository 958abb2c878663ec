using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services
{
    /// <summary>
    /// Project service; only registered, no caller uses members of it.
    /// </summary>
    public class ProjectService : IProjectService
    {
    }
}
