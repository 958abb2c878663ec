namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model to hold device settings for any cacluation tools
    /// </summary>
    public class ToolDeviceSettings
    {
    }
}
