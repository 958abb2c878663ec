namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces
{
    /// <summary>
    /// Tool update service; only registered, no caller uses members of it.
    /// </summary>
    public interface IUpdateService
    {
    }
}
