using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    /// <summary>
    /// A line of an estimation. TotalQuantity and TotalCurrent are kept separately rather than
    /// being computed from Quantity and Current.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationDeviceDetails
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the total quantity.
        /// </summary>
        /// <value>
        /// The total quantity.
        /// </value>
        public int TotalQuantity { get; set; }

        /// <summary>
        /// Gets or sets the current.
        /// </summary>
        /// <value>
        /// The current.
        /// </value>
        public double Current { get; set; }

        /// <summary>
        /// Gets or sets the total current.
        /// </summary>
        /// <value>
        /// The total current.
        /// </value>
        public double TotalCurrent { get; set; }
    }
}
