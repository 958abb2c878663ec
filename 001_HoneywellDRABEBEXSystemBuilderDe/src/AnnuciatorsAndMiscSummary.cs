/*
 * Holds three settable integer counts, for annunciators, peripherals and microphones. Code
 * coverage tools skip this class.
 */
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    [ExcludeFromCodeCoverage]
    public class AnnuciatorsAndMiscSummary
    {
        public int TotalAnnuciators { get; set; }
        public int TotalPeripherals { get; set; }
        public int TotalMicrophones { get; set; }
    }
}
