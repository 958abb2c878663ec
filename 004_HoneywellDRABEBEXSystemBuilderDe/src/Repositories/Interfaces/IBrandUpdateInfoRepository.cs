using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// Custom is the first member, so it is the value of an unset field of this type.
    /// </summary>
    public enum BackupTimeStandard
    {
        Custom,
        Standard1,
        Standard2,
        Standard3
    }
    /// <summary>
    /// Stores records of brand file updates and lets callers find and change them by filter.
    /// </summary>
    public interface IBrandUpdateInfoRepository
    {
        /// <summary>
        ///  Add data to Repository.
        /// </summary>
        /// <param name="item">Object to add</param>
        void Add(BrandUpdateInfo item);

        /// <summary>
        /// Get Brand file update information. 
        /// </summary>
        /// <returns>List of Brand file update information</returns>
        List<BrandUpdateInfo> GetBrandFileUpdateInfo();

        /// <summary>
        /// Get Brand file update information based on Filter
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <returns>Collection of Brand file update information</returns>
        IEnumerable<BrandUpdateInfo> FindBy(System.Func<BrandUpdateInfo, bool> filter);


        /// <summary>
        /// Creating Brand file update information
        /// </summary>
        /// <param name="brandFileUpdateInfo">List of Brand file update information to create Brand file update information</param>
        void CreateBrandUpdateInfo(IEnumerable<BrandUpdateInfo> brandFileUpdateInfo);

        /// <summary>
        /// Upload the data based on Filter
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="updateInfo"></param>
        void UpdateData(System.Func<BrandUpdateInfo, bool> filter, BrandUpdateInfo updateInfo);
    }
}
