/*
 * Keeps the list of BrandUpdateInfo records in one JSON file, found either under the app-data
 * folder or at a path passed in. Every read goes through GetBrandFileUpdateInfo, which parses the
 * whole file. Every write replaces the whole file with a full list, so Add and UpdateData read the
 * list, change it in memory and write all of it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    public class BrandUpdateInfoRepository : IBrandUpdateInfoRepository
    {
        /// <summary>
        /// Target file for every read and write; set once when the object is built.
        /// </summary>
        private string localDBModificationfilePath;

        private IJsonOperations jsonOperations;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandUpdateInfoRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">jsonOperations.</param>
        public BrandUpdateInfoRepository(IJsonOperations jsonOperations)
        {
            this.jsonOperations = jsonOperations;
            // Resolved once here and then reused by every method of this instance.
            localDBModificationfilePath = jsonOperations.GetAppDataFilePath(FilePathConstants.DBModificationfilePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandUpdateInfoRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">jsonOperations.</param>
        /// <param name="path">path.</param>
        public BrandUpdateInfoRepository(IJsonOperations jsonOperations, string path)
        {
            this.jsonOperations = jsonOperations;
            localDBModificationfilePath = path;
        }

        /// <inheritdoc/>
        public void CreateBrandUpdateInfo(IEnumerable<BrandUpdateInfo> brandFileUpdateInfo)
        {
            // Overwrites the file with exactly the given records; any earlier content is lost.
            this.jsonOperations.WriteJsonDataToFile(this.localDBModificationfilePath, brandFileUpdateInfo);
        }

        /// <inheritdoc/>
        public IEnumerable<BrandUpdateInfo> FindBy(Func<BrandUpdateInfo, bool> filter)
        {
            // Loads the whole file on each call, then filters in memory; the filter runs when the
            // result is enumerated.
            return this.GetBrandFileUpdateInfo().Where(filter);
        }

        /// <inheritdoc/>
        public List<BrandUpdateInfo> GetBrandFileUpdateInfo()
        {
            try
            {
                return JsonConvert.DeserializeObject<List<BrandUpdateInfo>>(this.jsonOperations.GetJsonData(this.localDBModificationfilePath));
            }
            catch (Exception ex)
            {
                // Any read or parse failure is rethrown as DataAccessException, with the original
                // kept as the inner exception.
                throw new DataAccessException("Not Able to Access LocalDBModification Data", ex);
            }
        }

        /// <inheritdoc/>
        public void Add(BrandUpdateInfo item)
        {
            var brandFileUpdateInfos = this.GetBrandFileUpdateInfo();
            brandFileUpdateInfos.Add(item);

            this.jsonOperations.WriteJsonDataToFile(this.localDBModificationfilePath, brandFileUpdateInfos);
        }

        /// <inheritdoc/>
        public void UpdateData(Func<BrandUpdateInfo, bool> filter, BrandUpdateInfo updateInfo)
        {
            // Only the first match is used, and its BrandName and DbTypeName pair then picks the
            // records to change. If the filter hits brand X with type T, every record with X and T
            // is updated, not only that one.
            var info = this.FindBy(filter).FirstOrDefault();
            // Reads the file a second time to get a fresh list to edit and write back.
            var updateBrand = this.GetBrandFileUpdateInfo();

            foreach (var item in updateBrand)
            {
                if (item.BrandName == info?.BrandName && item.DbTypeName == info.DbTypeName && updateInfo != null)
                {
                    // Only these two fields are copied; every other field of updateInfo is
                    // ignored.
                    item.DateUpdated = updateInfo.DateUpdated;
                    item.DataSheetVersion = updateInfo.DataSheetVersion;
                }
            }

            // Written back even when no record matched, so the file is rewritten on every call.
            this.jsonOperations.WriteJsonDataToFile(this.localDBModificationfilePath, updateBrand);
        }
    }
}
