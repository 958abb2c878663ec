/*
 * Groups the parts of a battery calculator report: panel information, battery requirement,
 * per-loop device details, panel module data, and a list of auxiliary circuit arrays.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class BatteryCalculatorReportResponse
    {
        public PanelInformation panelInformation { get; set; }

        public BatteryRequirement batteryRequirement { get; set; }

        public LoopAndDeviceDetails[] loopDetails { get; set; }

        public PanelData panelData { get; set; }

        public List<AuxiliaryCircuit[]> auxCircuitsAttached { get; set; }
    }
}
