/*
 * Pairs a calculator type with BaseCalculator brand information, which itself also carries a
 * calculator type.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class UploadedExcelSheetData
    {
        public CalculatorType CalcType { get; set; }

        public BaseCalculator BrandInfo { get; set; }
    }
}
