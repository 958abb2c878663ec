/*
 * Shapes a battery calculation outcome for the client: an overall status and message, per-loop and
 * module views, a battery view, and the list of individual validation entries, plus the load limit
 * and auxiliary circuit data.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryCalculationResultViewModel
    {
        /// <summary>
        /// StringEnumConverter writes the status into JSON as its enum member name instead of its
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CalculatorValidationStatus OverallResult { get; set; }
        public string ValidationMessage { get; set; }

        public LoopCalculatorViewModel[] Loops { get; set; }
        public PanelModulesValidationViewModel Modules { get; set; }
        public BatteryValidationViewModel Battery { get; set; }
        public List<ValidationDetails> ListOfValidationDetails { get; set; }
        /// <summary>
        /// The internal setter limits assignment to code in this assembly.
        /// </summary>
        public int MaxCurrentLoadLimit { get; internal set; }
        public List<AuxiliaryCircuit[]> AuxCircuitsAttached { get; set; }
        public AuxCircuitDetails AuxCircuitDetails { get; set; }
    }
}
