/*
 * Builds a strobe table over viewing angles from 0 to 90 degrees. It runs the strobe strategy once
 * per angle with the caller's ceiling height, room size and candela, then copies the result's
 * candela, circumscribed and inscribed distance and LM values into one view model row per angle.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{
    public class StrobeCalculationService : IStrobeCalculationService
    {
        private IBaseCalculationStrategy calculationStrategy;
        public StrobeCalculationService()
        {
            calculationStrategy = new StrobeCalculationStrategy();
        }
        public List<StrobeCalculatorViewModel> Calculate(StrobeCalculatorInput input)
        {
            List<StrobeCalculatorViewModel> calcViewRes = new List<StrobeCalculatorViewModel>();
            // Nineteen angles in 5-degree steps from 0 to 90 inclusive, and rows come back in this
            // ascending order.
            int[] angles = { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90 };
            foreach (int angle in angles)
            {
                // Only Angle changes between iterations, and the three input values are copied
                // into a new config each time.
                StrobeCalculationConfig strobeCalcConf = new StrobeCalculationConfig();
                strobeCalcConf.CeilingHeight = input.CeilingHeight;
                strobeCalcConf.SquareRoomSize = input.SquareRoomSize;
                strobeCalcConf.Candela = input.Candela;
                strobeCalcConf.Angle = angle;
                StrobeCalculationResult calcResult = calculationStrategy.ExecuteCalculation(strobeCalcConf) as StrobeCalculationResult;
                // Angle is taken from the loop rather than the result, so each row is labelled
                // with the angle that was requested.
                calcViewRes.Add(new StrobeCalculatorViewModel()
                {
                    Angle = angle,
                    Candela = calcResult.candela,
                    CircumscribedDist = calcResult.circumscribedDist,
                    CircumscribedLM = calcResult.circumscribedLM,
                    InscribedDist = calcResult.inscribedDist,
                    InscribedLM = calcResult.inscribedLM
                });
            }
            return calcViewRes;
        }
    }
}
