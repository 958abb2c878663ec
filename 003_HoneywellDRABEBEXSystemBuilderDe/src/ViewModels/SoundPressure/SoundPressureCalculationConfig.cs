using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure
{
    /// <summary>
    /// Inputs for the sound pressure calculation: a reference level at BaseDistance and a target
    /// distance. A BaseDistance of zero cannot serve as a reference.
    /// </summary>
    public class SoundPressureCalculationConfig : CalculationConfig
    {
        /// <summary>
        /// Gets or sets the distance.
        /// </summary>
        /// <value>
        /// The distance.
        /// </value>
        public double distance { get; set; }

        /// <summary>
        /// Gets or sets the d ba for base distance.
        /// </summary>
        /// <value>
        /// The d ba for base distance.
        /// </value>
        public int dBAForBaseDistance { get; set; }

        /// <summary>
        /// Gets or sets the base distance.
        /// </summary>
        /// <value>
        /// The base distance.
        /// </value>
        public double BaseDistance { get; set; }
    }
}
