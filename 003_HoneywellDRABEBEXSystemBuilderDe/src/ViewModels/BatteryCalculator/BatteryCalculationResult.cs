/*
 * Output of a battery calculation on the CalculationResult base: one result per loop, a single
 * panel result, the chosen battery size, a current load limit, and auxiliary circuit data in the
 * same shapes the config uses.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryCalculationResult: CalculationResult
    {
        public LoopCalculationResult[] LoopResults { get; set; }
        public PanelCalculationResult PanelResult { get; set; }
        public float BatterySizeSelected { get; set; }
        public int CurrentLoadLimit { get; set; }
        public List<AuxiliaryCircuit[]> AuxCircuitsAttached { get; set; }
        public AuxCircuitDetails AuxCircuitDetails { get; set; }
        
    }
}
