/*
 * Small view models: an API reply with success flag, status code, messages and payload, a brand id
 * and value pair, and a brand and panel variant pair.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    public class ApiResponse
    {
        public bool IsSuccess { get; set; }
        public int StatusCode { get; set; }
        public string DisplayMessage { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Data is typed as object, so readers must cast it to the expected type.
        /// </summary>
        public object? Data { get; set; }
    }

    public class BrandViewModel
    {
        public string? Id { get; set; }
        public string? Value { get; set; }
    }

    public class CalculationResult
    {
        public int BrandId { get; set; }
        public int PanelVariantID { get; set; }

    }
}
