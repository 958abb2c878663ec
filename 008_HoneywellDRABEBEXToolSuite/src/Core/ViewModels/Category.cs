namespace Honeywell.DRABEBEX.ToolSuite.Core.ViewModels
{
    /// <summary>
    /// Category a tool belongs to on the dashboard.
    /// </summary>
    public enum Category
    {
        Design,
        Estimation
    }
}
