/*
 * Reports the panel-module check: a status written as its enum name, a message, the module count
 * and the module dictionary, alarm and normal current totals, a usage percentage, and auxiliary
 * currents. The auxiliary currents are integers while the other currents are floats.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PanelModulesValidationViewModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public CalculatorValidationStatus ValidationStatus { get; set; }

        public String ValidationMessage { get; set; }

        public int TotalNumberOfModules { get; set; }
        
        public Dictionary<int, int> Modules { get; set; }
        
        public float TotalCurrentInAlarmMode { get; set; }
        
        public float TotalCurrentInNormalOperation { get; set; }
        
        public float CurrentPowerUsagePercentage { get; set; }

        public int AUXCurrentInAlaramMode { get; set; }

        public int AUXCurrentInNormalMode { get; set; }
    }
}
