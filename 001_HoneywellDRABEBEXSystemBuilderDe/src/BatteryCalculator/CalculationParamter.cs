using System;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// One device entry in a loop: its 1-based position and how many devices sit there.
    /// </summary>
    [Serializable]
    public class CalculationParamter
    {
        /// <summary>
        /// Position of the Device In Loop starting From 1
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Quantity of device present in the position
        /// </summary>
        public int Quantity { get; set; }
    }
}
