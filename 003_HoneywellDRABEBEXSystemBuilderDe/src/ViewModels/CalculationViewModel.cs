/*
 * Holds a brand and calculation identifier with the calculation's variants, each named and keyed
 * by serial number.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    public  class CalculationViewModel
    {
        public string BrandId { get; set; }
        public string BrandName { get; set; }
        public string CalculationId { get; set; }
        /// <summary>
        /// Null until assigned, because no initializer creates the list.
        /// </summary>
        public List<CalculationVariant>  CalculationVariants { get; set; }

    }
    public  class CalculationVariant
    {
        public string SerialNo { get; set; }
        public string VariantName { get; set; }
    }
}
