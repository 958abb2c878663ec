/*
 * Describes one panel or module row for display: identifiers and type strings, a quantity with its
 * minimum and maximum, normal and alarm currents as text, and feature flags. Currents and system
 * voltage are strings, so numeric use requires parsing.
 */
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PanelAndModuleViewModel
    {
        public String Id { get; set; }
        public String Modules { get; set; }
        public int Quantity { get; set; }
        public String Quiescent { get; set; }
        public String Alarms { get; set; }
        public bool IsConfigurable { get; set; }
        public String HardwareType { get; set; }
        public string ModuleType { get; set; }
        public bool IsDataSharingEnabled { get; set; }
        public string SystemVoltage { get; set; }
        public bool EnableAlarmLoadLimit { get; set; }
        public int MinQuantity { get; set; }
        public int MaxQuantity { get; set; }
    }
}
