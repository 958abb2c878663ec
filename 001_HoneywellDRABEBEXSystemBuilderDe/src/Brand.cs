using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// A brand as used by one calculator type.
    /// </summary>
    public class Brand
    {
        /// <summary>
        /// Gets or sets the brand name.
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Gets or sets the brand identifier.
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// Gets or sets the type of the calculator.
        /// </summary>
        public CalculatorType CalculatorType { get; set; }

        /// <summary>
        /// Gets or sets the FAT Brand names.
        /// </summary>
        public string FATBrandNames { get; set; }
    }
}
