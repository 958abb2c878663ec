/*
 * System kinds are numbered 1 and 2, so the default 0 names neither.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator
{
    public enum SystemType
    {
        Conventional = 1,
        Addressable = 2
    }
}
