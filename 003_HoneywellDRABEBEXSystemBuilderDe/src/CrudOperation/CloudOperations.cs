/*
 * Wraps calls to two cloud services: listing uploaded database and device-setting files,
 * downloading them into a temporary folder, uploading new files, listing prior database versions,
 * checking connectivity and posting a usability matrix. Every method that calls an endpoint gets a
 * token, then points the shared REST client wrapper at a base address and sets the token and an
 * Accept header before its request. The wrapper keeps these settings between calls. Download
 * methods post a JSON body and, on success, write the response stream into a freshly emptied temp
 * folder, under a name checked by GetDownloadFilePath.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Microsoft.Extensions.Configuration;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Interfaces;
using System.Linq;
using System.Net.Http;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// All network work goes through restApiClient, and each method sets that one client up again
    /// before its request.
    /// </summary>
    public class CloudOperations : ICloudOperations
    {
        private IConfiguration configuration;
        public string? DrabebexToolSuiteTokenUrl;
        /// <summary>
        /// Base address for every endpoint here except the usability matrix. GetConnectionString
        /// returns null when the key is missing.
        /// </summary>
        public string? DRABEBEXCloudAPIUrl;
        /// <summary>
        /// Used only by LoadUsabilityMatrix.
        /// </summary>
        public string? DrabebexToolUsabilityCloudAPIUrl;
        private ILogger logger;

        /// <summary>
        /// Shared by all methods. Its base address, token and headers are whatever the last method
        /// set, so each method sets them again itself.
        /// </summary>
        public IRestApiClientWrapper? restApiClient;

       
        /// <summary>
        /// Both service addresses come from the ConnectionStrings section of the configuration,
        /// under the keys DrabebexConfigToolCloudAPIUrl and DrabebexToolUsabilityCloudAPIUrl.
        /// </summary>
        public CloudOperations(IConfiguration _configuration, ILogger logger, IRestApiClientWrapper clinentWrapper)
        {
            configuration = _configuration;
            DRABEBEXCloudAPIUrl = _configuration.GetConnectionString("DrabebexConfigToolCloudAPIUrl");
            restApiClient = clinentWrapper;
            DrabebexToolUsabilityCloudAPIUrl = _configuration.GetConnectionString("DrabebexToolUsabilityCloudAPIUrl");
            this.logger = logger;
        }

        /// <summary>
        /// this method is used to get the authenticatin token
        /// </summary>
        public string GetAuthToken()
        {
            // Passes straight through to the wrapper. Each request method gets its token through
            // this method or the wrapper directly, just before its call.
            return restApiClient.GetAuthToken();
        }

        /// <summary>
        /// this method is used to get the uploaded files from backend
        /// </summary>
        /// <param name="parameters"></param>
        public List<BrandUpdateInfo> GetCloudDBModificationData(List<KeyValuePair<string, string>> parameters)
        {
            List<BrandUpdateInfo> uploadedFileList = null;

            // The token is fetched first because it must be attached before the GET.
            var token = restApiClient.GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(token);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            IEnumerable<UploadedFilesEntity> collection = restApiClient.Get<List<UploadedFilesEntity>>(Constants.CloudGetListByBrand, parameters.ToArray());
            // A null response and an empty one both give an empty list, so callers never get null
            // from this method.
            if (collection != null && collection.Any())
            {
                // Only these four fields are copied; any other data in the response entries is
                // dropped.
                uploadedFileList = collection.Select((UploadedFilesEntity a) => new BrandUpdateInfo
                {
                    BrandName = a.brandName,
                    DbTypeName = a.dbTypeName,
                    DateUpdated = a.dateUpdated,
                    DataSheetVersion = a.dataSheetVersion
                }).ToList();
            }
            else
            {
                uploadedFileList = new List<BrandUpdateInfo>();
            }
            return uploadedFileList;
        }

        /// <summary>
        /// this method is used to get the updated device setting files from cloud
        /// </summary>
        /// <param name="parameters"></param>
        public List<UploadedFilesEntity>? GetDeviceSettingFileUpdateDataFromCloud(List<KeyValuePair<string, string>> parameters)
        {
            var token = restApiClient.GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(token);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // Unlike GetCloudDBModificationData, the raw result is returned, so it may be null and
            // its dates are not converted.
            List<UploadedFilesEntity>? uploadFiles = restApiClient.Get<List<UploadedFilesEntity>>(Constants.GetDeviceSettingUpdates, parameters.ToArray());
            return uploadFiles;
        }

        /// <summary>
        /// this method is used to get the uploaded files from backend
        /// </summary>
        /// <param name="Brand"></param>
        public List<UploadedFilesEntity>? GetUploadedFilesFromCloud(string Brand)
        {
            List<UploadedFilesEntity>? result = null;
            // The brand is sent as a single "brand" query parameter.
            KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>("brand", Brand);

            var token = restApiClient.GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(token);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            List<UploadedFilesEntity>? uploadFiles = restApiClient.Get<List<UploadedFilesEntity>>(Constants.GetCloudFiles, keyValuePair);
            result = uploadFiles;
            List<UploadedFilesEntity>? list = result;
            if (list != null)
            {
                list.ForEach(delegate (UploadedFilesEntity a)
                {
                    // Dates arrive as UTC and are changed in place to local time.
                    // ConvertTimeFromUtc throws when given a value of Local kind, so the kind is
                    // forced to Unspecified, which it treats as UTC. Example: 10:00 in a local
                    // zone of UTC+2 becomes 12:00.
                    a.dateUpdated = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(a.dateUpdated, DateTimeKind.Unspecified), TimeZoneInfo.Local);
                });
            }
            return result;
        }

        /// <summary>
        /// this method is used to Get DB File From Cloud
        /// </summary>
        /// <param name="brandsData"></param>
        public FileInfo? GetDBFileFromCloud(List<DownloadBrandModel> brandsData)
        {
            // The whole brand list goes in one JSON body, so a single response carries the file
            // for all brands.
            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(brandsData), System.Text.Encoding.UTF8, "application/json");
            FileInfo? myFile = null;
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(GetAuthToken());
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // On a non-success status nothing is written and the method returns null.
            HttpResponseMessage result2 = restApiClient.Post(Constants.CloudDownloadFiles, httpContent);
            if (result2.IsSuccessStatusCode)
            {
                // The response must carry a Content-Disposition header with a file name, because
                // that name is used for the saved file.
                string folderName = result2.Content.Headers.ContentDisposition.FileName;
                // All three download methods use this same folder.
                string tempPath = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles");
                // The name is checked before anything is deleted, so an invalid name throws and
                // leaves the folder as it was.
                string text = GetDownloadFilePath(tempPath, folderName);
                // Deleting the whole folder means only the latest download survives. After another
                // download runs, a FileInfo returned by an earlier one points at a removed file.
                // It also makes the target file new, which matters because OpenWrite does not
                // truncate an existing file.
                if (Directory.Exists(tempPath))
                {
                    //clean the folder from previously saved files
                    Directory.Delete(tempPath, recursive: true);
                }
                Directory.CreateDirectory(tempPath);
                using Stream stream = result2.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                // The file is filled by copying the response stream. Both streams are disposed at
                // the end of the block, after the copy.
                myFile = new FileInfo(text);
                using FileStream stream2 = myFile.OpenWrite();
                stream.CopyTo(stream2);
            }
            return myFile;
        }

        /// <summary>
        /// this method is used to Get DeviceSetting File From Cloud
        /// </summary>
        /// <param name="dbTypes"></param>
        /// <param name="parameters"></param>
        public FileInfo? GetDeviceSettingFromCloud(List<string> dbTypes, params KeyValuePair<string, string>[] parameters)
        {
            // Only the list of database type names is posted as JSON. Any other filters go as
            // query parameters.
            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(dbTypes), System.Text.Encoding.UTF8, "application/json");
            FileInfo? myFile = null;
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(GetAuthToken());
            restApiClient.AddRequestHeaders("Accept", "application/json");
            HttpResponseMessage result2 = restApiClient.Post(Constants.DownloadDeviceSettingFiles, httpContent, parameters);
            if (result2.IsSuccessStatusCode)
            {
                // These are the same save steps as in GetDBFileFromCloud, into the same folder, so
                // a call here also wipes earlier downloads from either method.
                string folderName = result2.Content.Headers.ContentDisposition.FileName;
                string tempPath = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles");
                string text = GetDownloadFilePath(tempPath, folderName);
                if (Directory.Exists(tempPath))
                {
                    //clean the folder from previously saved files
                    Directory.Delete(tempPath, recursive: true);
                }
                Directory.CreateDirectory(tempPath);
                using Stream stream = result2.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                myFile = new FileInfo(text);
                using FileStream stream2 = myFile.OpenWrite();
                stream.CopyTo(stream2);
            }
            return myFile;
        }

        /// <summary>
        /// this method is used to upload the new db file to cloud
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="content"></param>
        /// <param name="parameters"></param>
        public HttpResponseMessage UploadFileToCloud(string Url, MultipartFormDataContent content, params KeyValuePair<string, string>[] parameters)
        {
            // This method sets only the authentication and headers. The caller builds the
            // multipart body and chooses the endpoint.
            var result = GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(result);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // The response is returned whatever its status, so the caller must check for success.
            HttpResponseMessage result2 = restApiClient.Post(Url, content, parameters);
            return result2;
        }

        /// <summary>
        /// this method is used to check the connection with cloud
        /// </summary>
        public bool CheckConnectionToCloud()
        {
            var result = GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(result);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // The result is just whether this GET succeeded; the response body is not read.
            HttpResponseMessage result2 = restApiClient.Get(Constants.GetAllList);
            return result2.IsSuccessStatusCode;
        }

        /// <summary>
        /// this method is used to get lis tof all db prior version from cloud
        /// </summary>
        public IEnumerable<DowngradeDBEntity> GetAllDBVersions(IList<KeyValuePair<string, string>> parameters)
        {
            var result = GetAuthToken();
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            restApiClient.AddAuthorisationToken(result);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // The parameters are copied to an array because the wrapper takes them as a params
            // array.
            return restApiClient.Get<IEnumerable<DowngradeDBEntity>>(Constants.CloudGetListByDBandToolVersion, parameters.ToArray());
        }

        /// <summary>
        /// this method is used to Get  DB File From For downgrading
        /// </summary>
        /// <param name="downgradeRequest"></param>
        public FileInfo? GetDowngradeDBFileFromCloud(IList<DowngradeRequestEntity> downgradeRequest)
        {
            // The requests are posted together as one JSON array.
            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(downgradeRequest), System.Text.Encoding.UTF8, "application/json");
            FileInfo? myFile = null;
            var result = GetAuthToken();
            restApiClient.AddAuthorisationToken(result);
            restApiClient.SetBaseAddress(DRABEBEXCloudAPIUrl);
            // This method asks for a zip archive, unlike the JSON Accept header used elsewhere.
            // The saved file keeps the name the server gives.
            restApiClient.AddRequestHeaders("Accept", "application/zip");
            HttpResponseMessage result2 = restApiClient.Post(Constants.GetDowngradeFiles, httpContent);
            if (result2.IsSuccessStatusCode)
            {
                string folderName = result2.Content.Headers.ContentDisposition.FileName;
                string tempPath = Path.Combine(Path.GetTempPath(), "TemporaryExcelFiles");
                string text = GetDownloadFilePath(tempPath, folderName);
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, recursive: true);
                }
                Directory.CreateDirectory(tempPath);
                using Stream stream = result2.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                myFile = new FileInfo(text);
                using FileStream stream2 = myFile.OpenWrite();
                stream.CopyTo(stream2);
            }
            return myFile;
        }


        private static string GetDownloadFilePath(string tempPath, string fileName)
        {
            // Trailing separators are trimmed so that this folder matches what
            // Path.GetDirectoryName returns for a file inside it.
            string fullTempPath = Path.GetFullPath(tempPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // GetFileName drops any directory part of the server's name, so "sub\data.xlsx"
            // becomes "<temp>\TemporaryExcelFiles\data.xlsx". GetFullPath then resolves any dots.
            string filePath = Path.GetFullPath(Path.Combine(fullTempPath, Path.GetFileName(fileName)));
            // This rejects names that still resolve outside the folder. For example, ".." survives
            // GetFileName and resolves to the parent folder, so it fails this test. The comparison
            // ignores case.
            if (!string.Equals(Path.GetDirectoryName(filePath), fullTempPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("The downloaded file name is not valid.");
            }
            return filePath;
        }

        /// <summary>
        /// Posts caller-supplied content to the usability service, whose base address differs from
        /// all the other methods here. The response is returned without checking its status.
        /// </summary>
        public HttpResponseMessage LoadUsabilityMatrix(HttpContent content, string Url)
        {
            restApiClient.SetBaseAddress(DrabebexToolUsabilityCloudAPIUrl);
            var result = GetAuthToken();
            restApiClient.AddAuthorisationToken(result);
            restApiClient.AddRequestHeaders("Accept", "application/json");
            // No query parameters are sent with this call.
            HttpResponseMessage response = restApiClient.Post(Url, content, null);
            return response;
        }
    }
}
