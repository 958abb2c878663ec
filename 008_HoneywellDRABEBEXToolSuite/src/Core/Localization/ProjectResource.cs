namespace Honeywell.DRABEBEX.ToolSuite.Core.Localization
{
    /// <summary>
    /// Marker type of the tool-suite strings (ProjectResource.resx, embedded under this type's full
    /// name, so AddLocalization without a ResourcesPath finds it).
    /// </summary>
    public class ProjectResource
    {
    }
}
