/*
 * Outcome states; Inconclusive is 0, so an unset status reads Inconclusive.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    public enum CalculatorValidationStatus
    {
        Inconclusive,
        Pass,
        Warn,
        Fail
    }
}
