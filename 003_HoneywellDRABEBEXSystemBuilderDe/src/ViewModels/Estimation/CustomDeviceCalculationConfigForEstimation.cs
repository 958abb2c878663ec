using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

using System;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    /// <summary>
    /// CustomDeviceCalculationConfigForEstimation
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CustomDeviceCalculationConfigForEstimation
    {
        /// <summary>
        /// Device Type
        /// </summary>
        public string CustomDeviceType { get; set; }

        /// <summary>
        /// Device Name
        /// </summary>
        public string CustomDeviceName { get; set; }

        /// <summary>
        /// Category
        /// </summary>
        public string CustomDeviceCategory { get; set; }

        /// <summary>
        /// Total Quantity
        /// </summary>
        public int CustomDeviceQuantity { get; set; }

        /// <summary>
        /// Gets or sets the custom device total quantity.
        /// </summary>
        public int CustomDeviceTotalQuantity { get; set; } = 0;

        /// <summary>
        /// Current
        /// </summary>
        public float CustomDeviceTotalCurrent { get; set; } = 0;
    }
}
