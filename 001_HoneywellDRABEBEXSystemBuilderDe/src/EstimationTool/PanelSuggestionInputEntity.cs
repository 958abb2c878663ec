using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Model to send the Panel Suggestion API Input Parameters
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PanelSuggestionInputEntity
    {
        /// <summary>
        /// Brand name
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Total Sensors Count
        /// </summary>
        public int TotalSensors { get; set; }

        /// <summary>
        /// Total Modules Count
        /// </summary>
        public int TotalModules { get; set; }

        /// <summary>
        /// Total Loop Count
        /// </summary>
        public int TotalLoopCount { get; set; }

        /// <summary>
        /// Total Amplifier Count
        /// </summary>
        public int TotalAmplifiers { get; set; }
    }
}
