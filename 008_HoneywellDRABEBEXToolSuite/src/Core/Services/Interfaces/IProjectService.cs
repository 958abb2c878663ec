namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    /// <summary>
    /// Project service; only registered, no caller uses members of it.
    /// </summary>
    public interface IProjectService
    {
    }
}
