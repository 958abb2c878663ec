/*
 * One validation entry: when it ran, its status, a message and the component it concerns, such as
 * "Panel" as set by PanelCalculationResult.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class ValidationDetails
    {
        public DateTime TimeOfValidation { get; set; }
        public CalculatorValidationStatus Status { get; set; }
        public String Message { get; set; }
        public String Component { get; set; }
    }
}
