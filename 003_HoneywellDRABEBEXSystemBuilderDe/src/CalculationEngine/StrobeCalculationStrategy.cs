/*
 * Checks strobe coverage in a square room for a light tilted at a given angle. ExecuteCalculation
 * derates the rated candela by angle and finds where the tilted beam reaches the floor. It then
 * measures the distance to the room's inscribed circle (radius half the side) and circumscribed
 * circle (half the diagonal). Dividing the derated candela by each distance squared gives the
 * level returned for each circle.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    public class StrobeCalculationStrategy : IBaseCalculationStrategy
    {        
        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {            
            var config = inputConfig as StrobeCalculationConfig;
            double dULREQCANDELAValue = this.CalculateULREQCANDELA(config);
            double floorLimit = config.SquareRoomSize / 2;
            // Horizontal reach of the beam on the floor, using 3.14159 for pi: a ceiling of 10 at
            // 45 degrees reaches about 10.
            double floorX = config.CeilingHeight * Math.Tan(config.Angle * 3.14159 / 180);
            double cirRadius = CalculateCircumScribedCircleRadius(config);
            double circumScribedDist = CalculateCircleDist(config,cirRadius,floorX);
            double inscribedDist = CalculateCircleDist(config, floorLimit, floorX);
            // An angle missing from the derating table gives 0 candela, and the guard then returns
            // 0 without dividing.
            double cLM = dULREQCANDELAValue == 0 ? 0 : dULREQCANDELAValue / (circumScribedDist * circumScribedDist);
            double iLM = dULREQCANDELAValue == 0 ? 0 : dULREQCANDELAValue / (inscribedDist * inscribedDist);
            return new StrobeCalculationResult() { 
                                                    angle = config.Angle, 
                                                    floorX=Math.Round(floorX,2), 
                                                    circumScribedCircleRadius = Math.Round(cirRadius, 2),
                                                    inscribedCircleRadius = Math.Round(floorLimit, 2),
                                                    candela= dULREQCANDELAValue,
                                                    circumscribedDist = Math.Round(circumScribedDist, 2),
                                                    circumscribedLM = Math.Round(cLM, 4),
                                                    inscribedDist = Math.Round(inscribedDist, 2),
                                                    inscribedLM = Math.Round(iLM, 4)
            };
        }
        /// <summary>
        /// Half the side times the square root of 2: a side of 20 gives about 14.14.
        /// </summary>
        private double CalculateCircumScribedCircleRadius(StrobeCalculationConfig strobeConfig)
        {
            return Math.Sqrt((Math.Pow(strobeConfig.SquareRoomSize / 2, 2) * 2));
        }
        /// <summary>
        /// When the beam lands within the circle, the distance is the slant to the floor, height /
        /// cos(angle). Otherwise it is the slant until the beam is one radius away horizontally,
        /// radius / sin(angle). At 45 degrees and height 10, radius 20 gives 14.14 and radius 5
        /// gives 7.07.
        /// </summary>
        private double CalculateCircleDist(StrobeCalculationConfig strobeConfig,double circleRadius, double floorX)
        {            
            double cirDist = 0;
            double secAngle = Math.Cos((strobeConfig.Angle) * 3.14159 / 180);
            double secResult = strobeConfig.CeilingHeight / secAngle;

            double cosenee = Math.Cos((90 - strobeConfig.Angle) * 3.14159 / 180);
            double hypotenuse = circleRadius / cosenee;
            if (floorX <= circleRadius)
            {
                cirDist = secResult;
            }
            else
            {
                cirDist = hypotenuse;
            }
            return Math.Round(cirDist, 4);
        }
        /// <summary>
        /// Multiplies the candela by a factor for angles in 5-degree steps from 0 to 90, falling
        /// from 1 to 0.25; any other angle leaves the result at 0.
        /// </summary>
        private double CalculateULREQCANDELA(StrobeCalculationConfig strobeConfig)
        {
            double result = 0;
            int alpha = strobeConfig.Angle;
            double candela = strobeConfig.Candela;

            switch (alpha)
            {
                case 0:
                    result = candela * 1;
                    break;
                case 5:
                case 10:
                case 15:
                case 20:
                case 25:
                    result = candela * 0.9;
                    break;
                case 30:
                case 35:
                case 40:
                case 45:
                    result = candela * 0.75;
                    break;
                case 50:
                    result = candela * 0.55;
                    break;
                case 55:
                    result = candela * 0.45;
                    break;
                case 60:
                    result = candela * 0.40;
                    break;
                case 65:
                case 70:
                    result = candela * 0.35;
                    break;
                case 75:
                case 80:
                    result = candela * 0.30;
                    break;
                case 85:
                case 90:
                    result = candela * 0.25;
                    break;
            }
            return Math.Round(result,2);
        }
    }

}
