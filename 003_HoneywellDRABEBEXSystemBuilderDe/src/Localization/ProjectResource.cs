/*
 * An empty public class with no members, fields or behavior.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Localization
{
    public class ProjectResource
    {
    }
}
