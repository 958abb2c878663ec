/*
 * Describes a panel's module count, current consumed and power usage percentage, plus a list of
 * PanelModules rows. Each row keeps its quiescent and alarm currents as strings, alongside a
 * quantity, an alarm load limit flag and a description.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class PanelData
    {
        public int NumberOfModule { get; set; }
        public float CurrentConsumed { get; set; }
        public float CurrentPowerUsagePercentage { get; set; }
        public List<PanelModules> PanelModules { get; set; }
    }
    public class PanelModules
    {
        public string PanelModuleName { get; set; }

        public int Quantity { get; set; }

        public string QuiescentCurrent { get; set; }

        public string AlarmCurrent { get; set; }

        public bool EnableAlarmLoadLimit { get; set; }

        public string Description { get; set; }
    }
}
