/*
 * Beacon kinds with implicit values; Beacon is 0, the default.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator
{
    public enum BeaconType
    {
        Beacon,
        SounderBeacon
    }
}
