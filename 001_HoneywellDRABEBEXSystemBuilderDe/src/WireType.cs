/*
 * Uncoated is 1 and Coated is 2, so no member has the default 0.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public enum WireType
    {
        Uncoated = 1,
        Coated = 2
    }
}
