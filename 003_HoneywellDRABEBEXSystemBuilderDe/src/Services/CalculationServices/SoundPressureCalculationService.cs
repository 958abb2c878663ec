/*
 * Produces a table of sound pressure levels at fixed distances. It runs the sound pressure
 * strategy once per distance, using the same base level and base distance each time, and pairs
 * each distance with the strategy's dBA result.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{
    public class SoundPressureCalculationService : ISoundPressureCalculationService
    {
        private IBaseCalculationStrategy calculationStrategy;
        public SoundPressureCalculationService()
        {
            calculationStrategy = new SoundPressureCalculationStrategy();
        }
        public List<SoundPressureCalculationViewModel> Calculate(int dBSpecValue, double baseDistance)
        {
            List<SoundPressureCalculationViewModel> calcViewRes = new List<SoundPressureCalculationViewModel>();
            // There are twelve fixed distances in ascending order, and the returned list has one
            // row per entry in this order whatever baseDistance is.
            double[] distancesFL = { 0.5,1, 1.4, 2,2.5,  4, 5, 8, 10, 14,16,20 };
            foreach (double distance in distancesFL)
            {
                // A fresh config is built for each distance so each strategy call sees only its
                // own distance, while dBSpecValue is the level given for baseDistance.
                SoundPressureCalculationConfig soundPressureCalculationConfig = new SoundPressureCalculationConfig();
                soundPressureCalculationConfig.BaseDistance = baseDistance;
                soundPressureCalculationConfig.distance = distance;
                soundPressureCalculationConfig.dBAForBaseDistance = dBSpecValue;
                SoundPressureCalculationResult calcResult = calculationStrategy.ExecuteCalculation(soundPressureCalculationConfig) as SoundPressureCalculationResult;
                calcViewRes.Add(new SoundPressureCalculationViewModel() { Feet = distance, dBA = calcResult.resultdBA });
            }
            return calcViewRes;
        }
    }
}
