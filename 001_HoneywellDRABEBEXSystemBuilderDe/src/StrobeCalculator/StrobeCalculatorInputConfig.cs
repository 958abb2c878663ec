namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.StrobeCalculator
{
    /// <summary>
    /// Model to hold inout to proceed the calculation, it holds the user inputs
    /// </summary>
    public class StrobeCalculatorInputConfig
    {
        /// <summary>
        /// Room height
        /// </summary>
        public double CeilingHeight { get; set; }

        /// <summary>
        /// Room square footage size
        /// </summary>
        public double SquareRoomSize { get; set; }

        /// <summary>
        /// Desired candela
        /// </summary>
        public double Candela { get; set; }
    }
}
