/*
 * Reads the brand index and each brand's calculator data from JSON files, and writes calculator
 * data back. A brand file's path is built by formatting BrandInfoResourceFilePath with the
 * calculator type and brand name. GetBrandCalculatorData first turns a brand id into its name
 * through the index, while UpdateBrandCalculatorData takes the name directly, so both reach the
 * same file for the same name and type.
 */
using System.Collections.Generic;
using Couchbase.Lite;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    public class DataSheetRepository : IDataSheetRepository
    {
        private readonly string brandIndexFilePath;
        private readonly IJsonOperations _jsonOperations;
        private readonly string brandDetailsTestFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSheetRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">jsonOperations.</param>
        public DataSheetRepository(IJsonOperations jsonOperations)
        {
            _jsonOperations = jsonOperations;
            // Only the index path is resolved here; brand file paths are built on each call.
            this.brandIndexFilePath = jsonOperations.GetAppDataFilePath(FilePathConstants.BrandIndexResourceFilePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSheetRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">jsonOperations.</param>
        /// <param name="path">path.</param>
        /// <param name="brandIndexPath">brandIndexPath.</param>
        public DataSheetRepository(IJsonOperations jsonOperations, string path, string brandIndexPath)
        {
            _jsonOperations = jsonOperations;
            // Used as given, without going through GetAppDataFilePath.
            this.brandIndexFilePath = brandIndexPath;
            this.brandDetailsTestFilePath = path;
        }

        /// <inheritdoc/>
        public List<Brand> GetAllBrands()
        {
            // Reads and parses the index file on every call; nothing is cached.
            return JsonConvert.DeserializeObject<List<Brand>>(_jsonOperations.GetJsonData(this.brandIndexFilePath));
        }

        /// <inheritdoc/>
        public T GetBrandCalculatorData<T>(int brandId, CalculatorType calcType)
            where T : BaseCalculator
        {
            // Takes the first brand whose id and calculator type both match. If none does,
            // brandName is null and string.Format puts an empty string in its place.
            var brandName = this.GetAllBrands().Find(x => x.BrandId == brandId && x.CalculatorType == calcType)?.BrandName;
            var brandInfoPath = _jsonOperations.GetAppDataFilePath(
                string.Format(FilePathConstants.BrandInfoResourceFilePath, calcType, brandName));

            // Parsed straight into the caller's T, which must derive from BaseCalculator.
            return JsonConvert.DeserializeObject<T>(_jsonOperations.GetJsonData(brandInfoPath));
        }

        /// <inheritdoc/>
        public void UpdateBrandCalculatorData(string brandName, CalculatorType calculatorType, BaseCalculator updateData)
        {
            var brandInfoPath = _jsonOperations.GetAppDataFilePath(
                string.Format(FilePathConstants.BrandInfoResourceFilePath, calculatorType, brandName));

            // Replaces the brand file's whole content with updateData.
            _jsonOperations.WriteJsonDataToFile(brandInfoPath, updateData);
        }
    }
}
