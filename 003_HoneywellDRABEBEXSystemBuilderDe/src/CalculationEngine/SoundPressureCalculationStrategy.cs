/*
 * Estimates the A-weighted sound level at a distance from a level known at a base distance, using
 * a falloff of 20 times log10 of the distance ratio.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    public class SoundPressureCalculationStrategy : IBaseCalculationStrategy
    {        
        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {            
            var config = inputConfig as SoundPressureCalculationConfig;
            var result = new SoundPressureCalculationResult();
            double fraction = config.distance / config.BaseDistance;            
            // Doubling the distance drops about 6 dB: 90 dBA at the base distance becomes 83.98,
            // rounded to 84. Both distances must be positive for the logarithm.
            double calculateddB =  config.dBAForBaseDistance - 20 * (Math.Log10(fraction));
            result.resultdBA = Math.Round(calculateddB);

            return result;
        }
    }
}
