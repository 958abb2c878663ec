using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides access to Data in Views
    /// </summary>
    public interface IBrandRepository
    {
        /// <summary>
        /// Read Brand data from the File.
        /// </summary>
        /// <returns>List of brandname</returns>
        List<Brand> GetAllBrands();

        /// <summary>
        /// Read Data on Brand Name
        /// </summary>
        /// <returns>List of BrandMasterData</returns>
        IEnumerable<Brand> ReadBy(System.Func<Brand, bool> filter);

        /// <summary>
        /// Read Brandmaster data
        /// </summary>
        /// <returns>List of BrandMasterData</returns>
        List<BrandMasterData> ReadBrandMasterData();

        /// <summary>
        /// Read Data on Brand Name
        /// </summary>
        /// <returns>List of BrandMasterData</returns>
        IEnumerable<BrandMasterData> ReadMasterBrandDataBy(System.Func<BrandMasterData, bool> filter);

        /// <summary>
        /// Creates Brand Index data
        /// </summary>
        /// <param name="brandData"></param>
        void CreateBrandIndexData(List<Brand> brandData);

        /// <summary>
        /// Returns the Absolute brandname 
        /// </summary>
        /// <param name="brandId"></param>
        /// <returns></returns>
        string GetBrandName(int brandId);

        /// <summary>
        /// Returns the Brand ID
        /// </summary>
        /// <param name="brandName"></param>
        /// <returns></returns>
        int GetBrandId(string brandName);
    }
}
