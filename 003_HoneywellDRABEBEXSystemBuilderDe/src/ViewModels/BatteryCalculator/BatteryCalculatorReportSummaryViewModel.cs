/*
 * Summarizes one panel's battery calculation for a report: the panel Guid, the status (written to
 * JSON as its enum name) with its message, counts of validated loops, modules and devices, the
 * required battery capacity, and the name and role the report is by.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryCalculatorReportSummaryViewModel
    {
        public Guid PanelId { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public CalculatorValidationStatus ValidationStatus { get; set; }
        public string ValidationMessage { get; set; }
        public int NumberOfLoopsValidated { get; set; }
        public int NumberOfPanelModulesValidated { get; set; }
        public int TotalNumberOfDevicesValidated { get; set; }
        public float RequiredBatteryCapacity { get; set; }
        public string ReportByName { get; set; }
        public string ReportByRole { get; set; }  
    }
}
