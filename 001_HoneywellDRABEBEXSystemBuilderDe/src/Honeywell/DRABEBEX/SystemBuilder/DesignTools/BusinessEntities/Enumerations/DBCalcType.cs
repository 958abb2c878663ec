/*
 * Two calculation modes; Lumpsum is 0 and is the default.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    public enum DBCalcType
    {
        Lumpsum,
        PointToPoint
    }
}
