/*
 * Carries one panel suggestion result: the name of a suggested panel and how many of that panel
 * are needed.
 */
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    [ExcludeFromCodeCoverage]
    public class PanelSuggestionOutputEntity
    {
        /// <summary>
        /// Panel Name
        /// </summary>
        public string PanelName { get; set; }

        /// <summary>
        /// Panel Count
        /// </summary>
        public int PanelCount { get; set; }
    }
}
