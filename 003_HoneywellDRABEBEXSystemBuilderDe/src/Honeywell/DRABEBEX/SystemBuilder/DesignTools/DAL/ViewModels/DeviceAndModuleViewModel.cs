/*
 * Groups the maximum detector and module counts, an alarm load limit, a list of panel details and
 * one panel detail for simple calculation, with no logic of its own.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels
{
    public class DeviceAndModuleViewModel
    {
        public int MaxDetectorCount { get; set; }

        public int MaxModuleCount { get; set; }
        public List<PanelDetails> DevicesModules { get; set; }
        public PanelDetails SimpleCalculationData { get; set; }
        public int AlarmLoadLimit { get; set; }
    }
}
