/*
 * Counts sensors and modules as integers and keeps two float totals, TotalSlC and TotalILIMB. Code
 * coverage tools skip this class.
 */
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    [ExcludeFromCodeCoverage]
    public class SensorsAndModulesSummary
    {
        public int TotalSensors { get; set; }
        public int TotalModules { get; set; }
        public float TotalSlC { get; set; }
        public float TotalILIMB { get; set; }
    }
}
