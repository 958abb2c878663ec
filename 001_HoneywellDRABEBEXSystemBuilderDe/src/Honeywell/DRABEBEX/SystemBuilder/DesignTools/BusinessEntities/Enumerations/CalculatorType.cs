/*
 * Calculator kinds are numbered 0 to 5 implicitly, while VAD is fixed at 7, leaving 6 unnamed.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    public enum CalculatorType
    {
        Battery,
        VoltageDrop,
        dBLoss,
        Estimation,
        Configurator,
        SBUS,

        VAD = 7
    }
}
