/*
 * Restores older calculator data from the cloud and lists the data versions available for a brand
 * and calculator type. DowngradeDB normalizes each request's type name, downloads a single zip and
 * hands it to Downgrade. Downgrade extracts the zip and pushes every extracted file through the
 * shared modification service. It then saves the brand list and update records held in that
 * service, and the service's own state therefore carries the results between the file loop and the
 * final save. FetchAllDBVersions queries the cloud using the current tool version and returns the
 * records with their timestamps in local time.
 */
using System.IO.Compression;
using DI = Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using MODS = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using HONEYENTS = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using HONEYEXCEPTION = Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.DowngradeDBService
{
    /// <summary>
    /// DowngradeDBService class.
    /// </summary>
    /// <seealso cref="Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces.IDowngradeDBService" />
    public class DowngradeDBService : MODS.IDowngradeDBService
    {
        private readonly CrudOperation.Interfaces.ICloudOperations cloudOperations;
        private readonly Logging.ILogger logger;
        private readonly CrudOperation.IAdminCrudOperations adminCrudOperations;
        private readonly MODS.IDBModifications dBModifications;
        private readonly DI.Repositories.Interfaces.IBrandUpdateInfoRepository brandUpdateInfoRepository;
        private readonly DI.IBrandRepository brandRepository;

        public DowngradeDBService(CrudOperation.Interfaces.ICloudOperations cloudOperations,
            Logging.ILogger logger, CrudOperation.IAdminCrudOperations adminCrudOperations,
            MODS.IDBModifications dBModifications, DI.IBrandRepository brandRepository, DI.Repositories.Interfaces.IBrandUpdateInfoRepository brandUpdateInfoRepository)
        {
            this.cloudOperations = cloudOperations;
            this.logger = logger;
            this.adminCrudOperations = adminCrudOperations;
            this.dBModifications = dBModifications;
            this.brandUpdateInfoRepository = brandUpdateInfoRepository;
            this.brandRepository = brandRepository;

        }

        public List<ViewModels.DBUpdateStatus> DowngradeDB(IList<HONEYENTS.Shared.DowngradeRequestEntity> downgradeDB)
        {
            var downgradeddb = new List<ViewModels.DBUpdateStatus>();
            logger.Info("About to download files from cloud");
            foreach (var dBRec in downgradeDB)
            {
                // Type names are rewritten in place to the canonical calculator type text, so both
                // the cloud request and the later update records use the same spelling.
                dBRec.DBTypeName = CommonUtility.CommonHelper.GetCalculatorType(dBRec.DBTypeName).ToString();
            }
            var zipFilesFromCloud = cloudOperations.GetDowngradeDBFileFromCloud(downgradeDB);
            logger.Info($"files downloaded: {zipFilesFromCloud?.Length}");
            // Both a null download and an empty one are treated as missing data and raise an
            // exception instead of returning an empty list.
            if (zipFilesFromCloud != null && zipFilesFromCloud.Length > 0)
            {
                downgradeddb = Downgrade(zipFilesFromCloud, downgradeDB);
            }
            else
            {
                throw new CommonUtility.DataNotFoundServiceException("Files not Found");
            }
            return downgradeddb;
        }
        public List<ViewModels.DBUpdateStatus> Downgrade(FileInfo zipFilesFromCloud, IList<HONEYENTS.Shared.DowngradeRequestEntity> downgradeDB)
        {
            var dBUpdateStatus = new List<ViewModels.DBUpdateStatus>();
            // The extraction folder is a unique name per run under the temp path and is removed
            // only after a successful run.
            string extractedFolder = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles", Guid.NewGuid().ToString("N"));
            DirectoryInfo directory = new DirectoryInfo(extractedFolder);
            // The zip is extracted first and the downloaded archive is deleted straight after,
            // before any file is processed.
            ZipFile.ExtractToDirectory(zipFilesFromCloud.FullName, extractedFolder);
            adminCrudOperations.DeleteFiles(zipFilesFromCloud.FullName);

            // Only files at the top level of the extracted folder are processed, and files inside
            // subfolders are skipped.
            foreach (FileInfo f in directory.GetFiles())
            {
                // Each file gets the same set of records, built from every request entry, and the
                // modification service takes its version from the entry whose brand and type match
                // that file.
                List<HONEYENTS.BrandUpdateInfo> brandUpdateInfos = new List<HONEYENTS.BrandUpdateInfo>();

                foreach (var dBRec in downgradeDB)
                {
                    HONEYENTS.BrandUpdateInfo brandUpdateInfo = new HONEYENTS.BrandUpdateInfo();
                    brandUpdateInfo.BrandName = dBRec.BrandName;
                    brandUpdateInfo.DbTypeName = dBRec.DBTypeName;
                    brandUpdateInfo.DataSheetVersion = dBRec.DataSheetVersion.ToString();
                    // Pipe characters are replaced by spaces before parsing, so date and time
                    // parts written with '|' between them are read as separated by a space.
                    brandUpdateInfo.DateUpdated = Convert.ToDateTime(dBRec.DateUpdated.Replace('|', ' '));
                    brandUpdateInfos.Add(brandUpdateInfo);
                }
                // A failure on one file comes back as a status entry with 500 and does not stop
                // the loop, so the remaining files are still processed.
                ViewModels.DBUpdateStatus updatedStatus = dBModifications.UpdateDBResourceFiles(f.FullName, brandUpdateInfos);
                dBUpdateStatus.Add(updatedStatus);
            }
            // The brand list and update records accumulated by the modification service across all
            // files are saved once, after the loop.
            brandRepository.CreateBrandIndexData(dBModifications.brandIndexData);
            brandUpdateInfoRepository.CreateBrandUpdateInfo(dBModifications.brandUpdateInfo);
            Directory.Delete(extractedFolder, true);
            return dBUpdateStatus;
        }

        public IEnumerable<HONEYENTS.Shared.DowngradeDBEntity> FetchAllDBVersions(string brandname, string calculatortype)
        {
            // Blocks synchronously on the asynchronous tool-version lookup before building the
            // query.
            var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();
            calculatortype = CommonUtility.CommonHelper.GetCalculatorType(calculatortype).ToString();
            List<KeyValuePair<string, string>> queryParams = new()
            {
                new KeyValuePair<string, string>("brandName", brandname),
                new KeyValuePair<string, string>("dbType", calculatortype),
                new KeyValuePair<string, string>("toolVersion", toolVersion)
            };
            logger.Info("call cloud to call get all the available db versions");
            var downgradeDBRecords = cloudOperations.GetAllDBVersions(queryParams)?.ToList();
            // Each record's UTC timestamp is converted to local time in place. If the cloud
            // returns null, the conversion is skipped and null is returned.
            downgradeDBRecords?.ForEach(record =>
            {
                record.DateUpdated = TimeZoneInfo.ConvertTimeFromUtc(record.DateUpdated, TimeZoneInfo.Local);
            });
            logger.Info("Call to get available db version was success and returning the list");
            return downgradeDBRecords;
        }
    }
}
