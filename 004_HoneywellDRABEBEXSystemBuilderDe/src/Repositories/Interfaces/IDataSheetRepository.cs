using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// Provides access to all the BaseCalculator data available
    /// </summary>
    public interface IDataSheetRepository
    {
        /// <summary>
        /// Fetches Brand Cablibration data of <c>T</c> type from the underlying source.
        /// </summary>
        /// <typeparam name="T">Calculator Type required</typeparam>
        /// <param name="brandId">Brand Id for which the data is required</param>
        /// <param name="calcType"></param>
        /// <returns>Returns the Brand Calibraton data associated with the <paramref name="brandId"/></returns>
        T GetBrandCalculatorData<T>(int brandId, CalculatorType calcType) where T: BaseCalculator;

        /// <summary>
        /// Update brand calculator data
        /// </summary>
        /// <param name="brandName">Absoulte brand name</param>
        /// <param name="calculatorType">Calulator Type.</param>
        /// <param name="updateData">Updated Calculator data</param>
        void UpdateBrandCalculatorData(string brandName, CalculatorType calculatorType, BaseCalculator updateData);

        /// <summary>
        /// Get all brand name information.
        /// </summary>
        /// <returns>List of BrandName added in system.</returns>
        List<Brand> GetAllBrands();
    }
}
