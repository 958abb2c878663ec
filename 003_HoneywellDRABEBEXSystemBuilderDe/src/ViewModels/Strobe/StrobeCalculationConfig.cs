namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

    /// <summary>
    /// Inputs for the strobe coverage calculation. Angle is an int, while the dimensions and
    /// candela are doubles.
    /// </summary>
    public class StrobeCalculationConfig : CalculationConfig
    {
        /// <summary>
        /// Gets or sets the height of the ceiling.
        /// </summary>
        /// <value>
        /// The height of the ceiling.
        /// </value>
        public double CeilingHeight { get; set; }

        /// <summary>
        /// Gets or sets the size of the square room.
        /// </summary>
        /// <value>
        /// The size of the square room.
        /// </value>
        public double SquareRoomSize { get; set; }

        /// <summary>
        /// Gets or sets the candela.
        /// </summary>
        /// <value>
        /// The candela.
        /// </value>
        public double Candela { get; set; }

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <value>
        /// The angle.
        /// </value>
        public int Angle { get; set; }
    }
}
