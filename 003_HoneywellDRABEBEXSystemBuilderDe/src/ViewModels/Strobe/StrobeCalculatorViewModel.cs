namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe
{
    /// <summary>
    /// Strobe Calculator Input.
    /// </summary>
    public class StrobeCalculatorInput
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
    }

    /// <summary>
    /// Strobe Calculator View Model.
    /// </summary>
    public class StrobeCalculatorViewModel
    {
        /// <summary>
        /// Public fields. Here Angle is a double, while in StrobeCalculationResult angle is an int,
        /// so copying a value from here to there needs an explicit cast that drops the fraction.
        /// </summary>
        public double Angle;
        public double Candela;
        public double CircumscribedDist;
        public double CircumscribedLM;
        public double InscribedDist;
        public double InscribedLM;
    }
}
