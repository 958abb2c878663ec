/// <summary>
/// Calculation.
/// </summary>
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe
{
    /// <summary>
    /// Class StrobeCalculationResult that implements the <see cref="CalculationResult" />.
    /// </summary>
    public class StrobeCalculationResult : CalculationResult
    {
        /// <summary>
        /// Public fields rather than properties. Newtonsoft serializes public fields too, so their
        /// names appear as JSON keys.
        /// </summary>
        public int angle;

        public double candela;

        /// <summary>
        /// The Dist and LM pairs hold the results for the circumscribed and inscribed circles of
        /// the square room.
        /// </summary>
        public double circumscribedDist;

        public double circumscribedLM;

        public double inscribedDist;

        public double inscribedLM;

        /// <summary>
        /// The circum scribed circle radius.
        /// </summary>
        public double circumScribedCircleRadius;

        /// <summary>
        /// The inscribed circle radius.
        /// </summary>
        public double inscribedCircleRadius;

        /// <summary>
        /// The floor x.
        /// </summary>
        public double floorX;
    }
}
