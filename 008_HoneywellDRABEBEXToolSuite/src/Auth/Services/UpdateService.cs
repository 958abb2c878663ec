using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services
{
    /// <summary>
    /// Tool update service; only registered, no caller uses members of it.
    /// </summary>
    public class UpdateService : IUpdateService
    {
    }
}
