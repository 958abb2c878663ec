/*
 * Reads and writes brand lists kept as JSON files. One file is the brand index, whose path is
 * either resolved under the local application data folder or passed to the constructor. The other
 * is the brand-name master list, read from the fixed FilePathConstants path. Every read goes
 * through IJsonOperations.GetJsonData, which may return cached text, and is then deserialized by
 * Json.NET into a new list. Writes go through WriteJsonDataToFile, which drops that path from the
 * cache.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    public class BrandRepository : IBrandRepository
    {
        private readonly IJsonOperations? jsonOperations;
        private readonly string? brandIndexFilePath;

        public BrandRepository(IJsonOperations jsonReader)
        {
            jsonOperations = jsonReader;
            // GetAppDataFilePath creates a missing file holding an empty JSON array, so the first
            // GetAllBrands returns an empty list instead of failing.
            brandIndexFilePath = jsonOperations!.GetAppDataFilePath(FilePathConstants.BrandIndexResourceFilePath);
        }
        public BrandRepository(IJsonOperations jsonReader, string path)
        {
            jsonOperations = jsonReader;
            brandIndexFilePath = path;
        }
        #region IBrandRepository Methods
        public List<Brand>? GetAllBrands()
        {
            return JsonConvert.DeserializeObject<List<Brand>>(jsonOperations!.GetJsonData(brandIndexFilePath!));
        }

        public IEnumerable<Brand> ReadBy(Func<Brand, bool> filter)
        {
            // A null filter returns the whole list unfiltered.
            return filter != null ? GetAllBrands()!.Where(filter) : GetAllBrands()!;
        }

        public void CreateBrandIndexData(List<Brand>? brandData)
        {
            jsonOperations!.WriteJsonDataToFile<List<Brand>>(brandIndexFilePath!, brandData!);           
        }
        public List<BrandMasterData>? ReadBrandMasterData()
        {
             return JsonConvert.DeserializeObject<List<BrandMasterData>>(jsonOperations!.GetJsonData(FilePathConstants.BrandNameMasterIndexFilePath!));                       
        }
        public IEnumerable<BrandMasterData> ReadMasterBrandDataBy(Func<BrandMasterData, bool> filter)
        {
            return ReadBrandMasterData()!.Where(filter);
        }

        public int GetBrandId(string brandName)
        {
           // The match is a case-insensitive substring test and the first hit wins, so "abc"
           // matches a master name "ABCD". An empty brandName matches the first entry, because
           // every string contains "".
           var brand= ReadBrandMasterData()!.Find(brand=> brand.BrandMasterName.ToUpper().Contains(brandName.ToUpper()));
            if (brand is null) return 0;
            return brand.BrandMasterId;
        }

        public string GetBrandName(int brandId)
        {
            // An unknown id returns an empty string, because Find returns null.
            return ReadBrandMasterData()!.Find(a => a.BrandMasterId == brandId)?.BrandMasterName?.ToString() ?? string.Empty;
        }
        #endregion
    }
}
