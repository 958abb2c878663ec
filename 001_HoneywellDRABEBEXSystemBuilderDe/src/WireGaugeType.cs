/*
 * Stranded is 1 and Solid is 2, so a default 0 matches neither.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public enum WireGaugeType
    {
        Stranded = 1,
        Solid = 2
    }
}
