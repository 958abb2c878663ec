/*
 * Applies administrative data updates and uploads for the tool. Zip archives of Excel workbooks
 * are unpacked into a fixed folder under the system temp path, each workbook is handed to the
 * IDBModifications service, and the lists that service builds up are then written through the
 * brand and device-setting repositories, so those lists are read only after every file has been
 * processed. Uploaded form files are saved to a given folder, read by the data extraction factory
 * to check their brand, and saved again under a name built from calculator type and brand. The
 * remaining methods pass reads and writes through to repositories or fetch a version string over
 * HTTP.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ExcelDataExtraction;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Net;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Syncfusion.XlsIO;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    public class AdminCrudOperations : IAdminCrudOperations
    {
        private readonly IBrandRepository brandRepository;
        private readonly IToolUsability toolUsabilityRepository;
        private readonly IDataExtractionFactory dataExtractionFactory;
        private readonly IBrandUpdateInfoRepository brandUpdateInfoRepository;
        private readonly IDeviceSettingRepository deviceSettingRepository;
        private readonly ILogger logger;
        readonly IConfiguration _configuration;
        /// <summary>
        /// Besides doing the per-file updates, this service exposes brandIndexData, brandUpdateInfo
        /// and DeviceSettingUpdateInfos, which the update methods read after their loops and
        /// persist.
        /// </summary>
        private readonly IDBModifications dBModifications;
        public AdminCrudOperations(IBrandRepository brandRepository,
            IDataExtractionFactory calculatorDataFactory,
            IBrandUpdateInfoRepository brandUpdateInfoRepository,
            IDeviceSettingRepository deviceSettingRepository,
            ILogger logger,
            IConfiguration configuration,
            IDBModifications dBModifications,
            IToolUsability toolUsability
            )
        {
            this.brandRepository = brandRepository;
            // The constructor parameter named calculatorDataFactory is the factory used by
            // GetUploadedExcelSheetDataCloud to read brand and calculator type from a workbook.
            this.dataExtractionFactory = calculatorDataFactory;
            this.brandUpdateInfoRepository = brandUpdateInfoRepository;
            this.deviceSettingRepository = deviceSettingRepository;
            this.logger = logger;
            this._configuration = configuration;
            this.dBModifications = dBModifications;
            this.toolUsabilityRepository = toolUsability;
        }

        /// <summary>
        /// Update Brand and Calculator Data in the Local machine
        /// </summary>
        /// <param name="brandUpdateInfos">List of File details that has been modified and to be copied to Cloud</param>
        public List<DBUpdateStatus> UpdateDB(FileInfo zipFilesFromCloud, List<BrandUpdateInfo> brandUpdateInfos)
        {
            List<DBUpdateStatus> dbupdateStatus = new List<DBUpdateStatus>();
            // UpdateDB and UpdateDeviceSetting share this same folder name, and each deletes it
            // recursively in its finally block, so extracted workbooks are removed whether the
            // update succeeds or throws.
            var unzippingpath = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles");
            DirectoryInfo directoryInfo = new DirectoryInfo(unzippingpath);
            try
            {
                // The two-argument ExtractToDirectory overload throws if a target file already
                // exists, so the folder must be empty or absent when this runs.
                ZipFile.ExtractToDirectory(zipFilesFromCloud.FullName, unzippingpath);
                // The source zip is deleted as soon as it is extracted, before any workbook is
                // processed, so it is gone even if a later step fails.
                DeleteFiles(zipFilesFromCloud.FullName);
                // GetFiles without arguments lists only the top level of the folder, so workbooks
                // inside subfolders of the archive are not processed.
                foreach (FileInfo file in directoryInfo.GetFiles())
                {
                    DBUpdateStatus dbstatus = dBModifications.UpdateDBResourceFiles(file.FullName, brandUpdateInfos);
                    dbupdateStatus.Add(dbstatus);
                }

                // Runs only after every file succeeded; if any UpdateDBResourceFiles call throws,
                // nothing is written here and the exception propagates after the temp folder is
                // deleted.
                brandRepository.CreateBrandIndexData(dBModifications.brandIndexData);
                brandUpdateInfoRepository.CreateBrandUpdateInfo(dBModifications.brandUpdateInfo);

                return dbupdateStatus;
            }
            finally
            {
                if (Directory.Exists(unzippingpath))
                    Directory.Delete(unzippingpath, true);
            }
        }

        /// <summary>
        /// Works like UpdateDB, but opens each workbook itself to find its calculator type and
        /// passes the opened workbook, not a path, to the modification service.
        /// </summary>
        public List<DBUpdateStatus> UpdateDeviceSetting(FileInfo zipFilesFromCloud, List<DeviceSettingUpdateInfo> deviceSettingUpdateInfo)
        {
            var unzippingpath = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles");
            DirectoryInfo directoryInfo = new DirectoryInfo(unzippingpath);
            try
            {
                ZipFile.ExtractToDirectory(zipFilesFromCloud.FullName, unzippingpath);
                DeleteFiles(zipFilesFromCloud.FullName);
                List<DBUpdateStatus> dbupdateStatus = new List<DBUpdateStatus>();
                foreach (FileInfo file in directoryInfo.GetFiles())
                {
                    CalculatorType calcType;
                    using (var excelEngine = new ExcelEngine())
                    {
                        // Disposing the stream and engine per file releases the file lock before
                        // the finally block deletes the folder.
                        using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open))
                        {
                            IWorkbook workbook = excelEngine.Excel.Workbooks.Open(fileStream, ExcelOpenType.Automatic, ExcelVersion.Excel2013);
                            // The calculator type is read from a fixed cell on the first
                            // worksheet, located by the ExcelCalcTypeRow and ExcelCalcTypeColumn
                            // constants.
                            calcType = CommonHelper.GetCalculatorType(workbook.Worksheets[0].Rows[Constants.ExcelCalcTypeRow].Columns[Constants.ExcelCalcTypeColumn].Text);
                            var status = dBModifications.UpdateDeviceSettingData(workbook, deviceSettingUpdateInfo, calcType);
                            dbupdateStatus.Add(status);
                        }
                    }
                }
                deviceSettingRepository.CreateDeviceSettingUpdateInfo(dBModifications.DeviceSettingUpdateInfos);
                return dbupdateStatus;
            }
            finally
            {
                if (Directory.Exists(unzippingpath))
                    Directory.Delete(unzippingpath, true);
            }
        }
        /// <summary>
        /// Fetches Brand and Calculator Modified info. 
        /// </summary>
        public List<BrandUpdateInfo> GetLocalDBModificationData()
        {
            return this.brandUpdateInfoRepository.GetBrandFileUpdateInfo();
        }
        public List<DeviceSettingUpdateInfo> GetLocalDeviceSettingUpdateInfo()
        {
            return this.deviceSettingRepository.GetDevicesettingFileUpdateInfo();
        }
        /// <summary>
        ///  Get Brand Data Indexing
        /// </summary>
        public List<BrandMasterData> GetBrandMasterData()
        {
            return brandRepository.ReadBrandMasterData();
        }

        /// <summary>
        /// Never throws for read or validation errors: any exception, including a null
        /// Selectedbrand or brand name, is logged and returned as isValidateSuccess false.
        /// OriginalFileName is set before the try, so it is filled in even on failure.
        /// </summary>
        public CloudFileInfo GetUploadedExcelSheetDataCloud(string filePath, string Selectedbrand)
        {
            var fileInfo = new CloudFileInfo();
            FileInfo file = new FileInfo(filePath);
            string extension = file.Extension;
            fileInfo.OriginalFileName = file.Name;
            try
            {
                var calculatorData = dataExtractionFactory.GetBaseCalculatorData(filePath);
                var type = calculatorData.CalculatorType.ToString();
                var brand = calculatorData.BrandName.ToString();
                // The comparison is case-insensitive through ToUpper, so a workbook brand "brandA"
                // matches a selected "BRANDA".
                if (!string.IsNullOrEmpty(brand) && brand.ToUpper() == Selectedbrand.ToUpper())
                {
                    // For example, calculator type Foo, brand BrandA and extension ".xlsx" give
                    // the upload name "Foo_BrandA.xlsx".
                    fileInfo.CloudUploadFileName = type + '_' + brand + extension;
                    fileInfo.isValidateSuccess = true;
                    fileInfo.brandName = brand;
                    fileInfo.dbTypeName = type;
                }
                else
                {
                    logger.Error("Brand name doesn't match for the file-" + file.FullName);
                    fileInfo.isValidateSuccess = false;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Validation failed for the uploaded file -" + ex.Message + ' ' + ex.StackTrace);
                fileInfo.isValidateSuccess = false;
            }
            return fileInfo;
        }
        /// <summary>
        /// Creates pathToSave if needed, then validates each uploaded file in turn; failures are
        /// logged and recorded in the returned list instead of being thrown.
        /// </summary>
        public List<CloudFileInfo> GetUploadFileDetails(IFormFileCollection uploadedFiles, string pathToSave, string Selectedbrand)
        {
            List<CloudFileInfo> cloudFileInfos = new List<CloudFileInfo>();

            if (!System.IO.Directory.Exists(pathToSave))
            {
                System.IO.Directory.CreateDirectory(pathToSave);
            }

            foreach (var file in uploadedFiles)
            {
                CloudFileInfo fileinfo = new CloudFileInfo();
                try
                {
                    // The name comes from the Content-Disposition header with quotes trimmed, and
                    // GetFileName drops any directory part, so "dir\\a.xlsx" becomes "a.xlsx".
                    var fileName = System.IO.Path.GetFileName(ContentDispositionHeaderValue.Parse(file.ContentDisposition).FileName.Trim('"'));
                    string fullPath = System.IO.Path.Combine(pathToSave, fileName);

                    //Copy to temp location
                    using (var stream = new FileStream(fullPath, FileMode.Create))
                    {
                        // The upload is first saved under its own name so the extraction factory
                        // can read it from disk.
                        file.CopyTo(stream);
                    }
                    //Get details and check whether the uploaded file has valid data
                    fileinfo = GetUploadedExcelSheetDataCloud(fullPath, Selectedbrand);
                    // The derived name is built from text inside the workbook, so the combined
                    // path is checked to stay within pathToSave; a brand such as "..\\x" resolves
                    // outside the folder and the file is marked invalid.
                    if (fileinfo.isValidateSuccess && !IsInsideFolder(pathToSave, System.IO.Path.Combine(pathToSave, fileinfo.CloudUploadFileName)))
                    {
                        logger.Error($"Upload file name derived from {file.FileName} is not a valid file name");
                        fileinfo.isValidateSuccess = false;
                    }
                    cloudFileInfos.Add(fileinfo);

                    //Copy file to temp location based on brand and db
                    if (fileinfo.isValidateSuccess)
                    {
                        // On success, the form file content is written a second time under the
                        // brand-and-type name.
                        var filepath = System.IO.Path.Combine(pathToSave, fileinfo.CloudUploadFileName);
                        using (var stream = new FileStream(filepath, FileMode.Create))
                        {
                            file.CopyTo(stream);

                        }
                    }

                    // When the derived name equals the original, the single saved file is kept;
                    // otherwise the copy under the original name is deleted, including when
                    // validation failed.
                    if (fileinfo.CloudUploadFileName != fileName) //remove the original file if new file name is different 
                    {
                        DeleteFiles(fullPath);
                    }
                }
                catch (InvalidDataException e)
                {
                    logger.Error($"Uploaded file {file.FileName} is not valid: {e.Message}  {e.StackTrace}");
                    fileinfo.isValidateSuccess = false;
                    cloudFileInfos.Add(fileinfo);
                }
                catch (Exception e)
                {
                    logger.Error($"Exception occured while processing the file {file.FileName}: {e.Message}  {e.StackTrace}");
                    fileinfo.isValidateSuccess = false;
                    cloudFileInfos.Add(fileinfo);
                }
            }
            return cloudFileInfos;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            var basePath = System.IO.Path.GetFullPath(folder);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                basePath += System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Deletes the file from the path passed
        /// </summary>
        public void DeleteFiles(string filepath)
        {
            // A missing file is skipped, so callers can delete without checking first.
            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);
        }
        /// <summary>
        ///  REST service calls to get the tool version
        /// </summary>
        public async Task<string> GetToolVersion()
        {
            // The endpoint comes from the DRABEBEXToolSuite section under the key
            // DrabebexConfigToolgetToolVersion.
            string getMetadataAPI = _configuration.GetSection("DRABEBEXToolSuite").GetValue<string>("DrabebexConfigToolgetToolVersion");

            // Stays empty when the request throws or the status is not 200, so callers receive an
            // empty string instead of an exception.
            string toolVersion = string.Empty;
            try
            {
                HttpResponseMessage httpResponse;
                using (HttpClient httpClient = new HttpClient())
                {
                    // GetAsync with the default completion option buffers the body, so the content
                    // can still be read after the client is disposed.
                    httpResponse = httpClient.GetAsync(getMetadataAPI).GetAwaiter().GetResult();
                }
                // Only 200 OK is accepted; any other status, including other success codes, leaves
                // the result empty.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                    toolVersion = await httpResponse.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {
                // Only a fixed message is logged; the exception detail is discarded.
                logger.Error("Error while fetching Tool Version");
            }
            return toolVersion;
        }
        /// <summary>
        /// Functions to read the data from local machine. Tool Usability and Tool Usability Milestone.
        /// </summary>
        public List<ToolUsabilityEntity> GetLocalToolUsabilities()
        {
            return toolUsabilityRepository.ReadLocalToolUsability();
        }
        /// <summary>
        /// Functions to write cloud data locally.
        /// </summary>
        public void SetToolUsabilityLocally(List<ToolUsabilityEntity> toolUsabilityEntities)
        {
            toolUsabilityRepository.WriteToolUsabilityLocally(toolUsabilityEntities);
        }
        /// <summary>
        /// Functions to read the data from local machine. Tool Usability and Tool Usability Milestone.
        /// </summary>
        public List<ToolUsabilityEntity> GetLocalMilestone()
        {
            // Milestones use the same ToolUsabilityEntity type as usability entries, but they are
            // read and written through separate repository methods, so the two lists stay apart.
            return toolUsabilityRepository.ReadLocalToolUsabilityMilestone();
        }
        /// <summary>
        /// Functions to write cloud data locally.
        /// </summary>
        public void SetLocalMilestone(List<ToolUsabilityEntity> toolUsabilityEntities)
        {
            toolUsabilityRepository.WriteToolUsabilityMilestoneLocally(toolUsabilityEntities);
        }
    }
}
