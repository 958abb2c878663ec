/*
 * Keeps local databases and device setting files in step with a cloud service, and sends uploaded
 * files and tool usage records to it. Update checks read the tool version, fetch modification data
 * from the cloud through the cloud operations object and local data through the admin CRUD object,
 * then keep only entries that are newer in the cloud or missing locally. The update methods run
 * those checks first, then pass a downloaded file and that list to the CRUD layer. Uploads stage
 * files in a temp folder, send them as multipart form data and report a per-file code of 200, 400
 * or 500. Tool usage logging merges stored offline records with the new one, may add a milestone
 * record, and either sends the batch to the cloud or stores it locally.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Exceptions;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Validation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

using Microsoft.AspNetCore.Http;

using Newtonsoft.Json;

using Syncfusion.XlsIO;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Common
{
    /// <summary>
    /// Holds only the three injected collaborators. Each call re-reads the tool version, local data
    /// and cloud data, so results never carry over between calls.
    /// </summary>
    public class AdminService : IAdminService
    {
        private readonly IAdminCrudOperations adminCrudOperations;
        private readonly ILogger logger;
        private readonly ICloudOperations _cloudOperations;

        public AdminService(IAdminCrudOperations adminCrudOperations, IJsonOperations jsonOperations, ILogger logger, ICloudOperations cloudOperations)
        {
            this.adminCrudOperations = adminCrudOperations;
            this.logger = logger;
            _cloudOperations = cloudOperations;
        }

        /// <summary>
        /// Check the modification date of database
        /// </summary>
        /// <param name="FATBrandNames">brands which is required for FAT login</param>
        /// <returns></returns>
        public List<BrandUpdateInfo> CheckfordbUpdate(List<string> FATBrandNames)
        {
            List<BrandUpdateInfo> dataFromCloud = new List<BrandUpdateInfo>();

            // Blocks synchronously on the async tool version lookup. The value is sent as the
            // toolVersion pair after all brand pairs.
            var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();

            List<string> lstActualBrandNames = GetActualBrandNames(FATBrandNames);

            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // Each brand becomes its own "brands" pair, so that key repeats. For example, brands
            // FL and KAC give brands=FL, brands=KAC, toolVersion=v.
            foreach (string brandname in lstActualBrandNames)
            {
                parameters.Add(new KeyValuePair<string, string>("brands", brandname));
            }

            parameters.Add(new KeyValuePair<string, string>("toolVersion", toolVersion));


            // check the modification date of database in local

            var dataFromLocal = adminCrudOperations.GetLocalDBModificationData();

            dataFromCloud = _cloudOperations.GetCloudDBModificationData(parameters);

           

            // Only brands with a higher cloud data sheet version, or with no local row at all,
            // come back. An empty list means everything is current.
            return CompareDBModificationDates(dataFromCloud, dataFromLocal);
        }


        /// <summary>
        /// Update database
        /// </summary>
        /// <param name="FATBrandNames">brands which is required for FAT login</param>
        /// <returns></returns>
        public List<DBUpdateStatus> UpdateDB(List<string> FATBrandNames)
        {
            // Runs a fresh local-versus-cloud comparison. Its entries are mostly the local rows,
            // with the cloud data sheet version copied in.
            List<BrandUpdateInfo> DbUpdateInfo = CheckfordbUpdate(FATBrandNames);
            List<DBUpdateStatus> result = new List<DBUpdateStatus>();

            // Only brand, database type and the target data sheet version are passed to the
            // download call.
            List<DownloadBrandModel> downloadBrandModels = DbUpdateInfo.Select(a => new DownloadBrandModel() { BrandName = a.BrandName, DbTypeName = a.DbTypeName, DataSheetVersion = a.DataSheetVersion }).ToList();
            // With nothing to update, no download happens and an empty status list is returned.
            if (DbUpdateInfo.Count != 0)
            {

                var cloudDbFile = _cloudOperations.GetDBFileFromCloud(downloadBrandModels);

                // A null or zero-length download is treated as missing data and raises
                // DataNotFoundServiceException instead of returning an empty result.
                if (cloudDbFile != null && cloudDbFile.Length > 0)
                {
                    result = adminCrudOperations.UpdateDB(cloudDbFile, DbUpdateInfo);
                }
                else
                {
                    throw new DataNotFoundServiceException("Files not Found");
                }
            }

            return result;
        }

        /// <summary>
        /// Get the uploaded files of database and device setting for a particular brand
        /// </summary>
        /// <param name="Brand"></param>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public List<UploadedFilesEntity> GetUploadedFiles(string Brand, CalculatorType dbType)
        {
            List<UploadedFilesEntity> FilesFromCloud = new List<UploadedFilesEntity>();
            try
            {
                // A non-empty brand lists that brand's database files. A null or empty brand
                // switches to device setting files, filtered by calculator type.
                if (!string.IsNullOrEmpty(Brand))
                {
                    FilesFromCloud = _cloudOperations.GetUploadedFilesFromCloud(Brand);

                    // More than ten files are cut to the ten most recently updated. Ten or fewer
                    // keep the order the cloud returned, and a null result stays null.
                    FilesFromCloud = FilesFromCloud?.Count > 10 ? FilesFromCloud.OrderByDescending(a => a.dateUpdated).Take(10).ToList() : FilesFromCloud;
                }
                else
                {
                    var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();

                    List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

                    parameters.Add(new KeyValuePair<string, string>("toolVersion", toolVersion));

                    FilesFromCloud = _cloudOperations.GetDeviceSettingFileUpdateDataFromCloud(parameters);

                    // Device setting dates are converted from UTC to local time. The brand branch
                    // leaves its dates as returned.
                    FilesFromCloud?.ForEach(a => a.dateUpdated = TimeZoneInfo.ConvertTimeFromUtc(a.dateUpdated, TimeZoneInfo.Local));
                    // Matches dbTypeName against the enum member's name string, so the cloud value
                    // must equal that name exactly, case included.
                    FilesFromCloud = FilesFromCloud?.AsEnumerable().Where(x => x.dbTypeName == dbType.ToString()).ToList();
                }

            }
            catch (Exception)
            {
                throw;
            }

            return FilesFromCloud;
        }


        /// <summary>
        /// Upload device setting file from local to cloud
        /// </summary>
        /// <param name="uploadedFile"></param>
        /// <param name="calculatorType"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, int>> UploadDeviceSettingFiles(IFormFile uploadedFile, CalculatorType calculatorType)
        {


            List<KeyValuePair<string, int>> Result = new List<KeyValuePair<string, int>>();


            // Runs outside the try block, so any exception it throws reaches the caller instead of
            // becoming a status entry.
            ValidateDeviceSettingFile(uploadedFile, calculatorType);

            // Saves the upload under its content-disposition file name in the shared temp folder,
            // replacing any file with that name.
            string filePath = GetLocalFilePath(uploadedFile);

            try
            {
                // StreamContent reads from this file stream only when the request is sent, so the
                // upload call must run inside this using block.
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    var multiForm = new MultipartFormDataContent();
                    multiForm.Add(new StreamContent(fs), "file", uploadedFile.FileName);

                    var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();

                    List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

                    parameters.Add(new KeyValuePair<string, string>("dbType", calculatorType.ToString()));
                    parameters.Add(new KeyValuePair<string, string>("toolVersion", toolVersion));

                    _cloudOperations.UploadFileToCloud(Constants.FileUploadDeviceSetting, multiForm, parameters.ToArray());

                    // Once the method gets past validation, the list holds exactly one entry: 200
                    // after the upload call returns, 400 for InvalidDataException, or 500 for
                    // anything else.
                    Result.Add(new KeyValuePair<string, int>(uploadedFile.FileName, 200));
                }
            }
            catch (InvalidDataException idex)  // data is not in predefined layout format
            {
                logger.Error($"{uploadedFile.FileName} is not a valid device setting file - {idex.Message}- {idex.StackTrace}");
                Result.Add(new KeyValuePair<string, int>(uploadedFile.FileName, 400));
            }
            catch (Exception ex)
            {
                logger.Error($"Error occured while Uploading file {uploadedFile.FileName}- {ex.Message}- {ex.StackTrace}");
                Result.Add(new KeyValuePair<string, int>(uploadedFile.FileName, 500));
            }

            return Result;

        }

        /// <summary>
        /// Update both database and device setting files
        /// </summary>
        /// <param name="FATBrandNames"></param>
        /// <returns></returns>
        public List<DBUpdateStatus> UpdateDBAndDeviceSetting(List<string> FATBrandNames)
        {
            // The database update runs first. If it throws, for example because no file was
            // downloaded, device settings are not updated.
            List<DBUpdateStatus> resultDb = UpdateDB(FATBrandNames);
            List<DBUpdateStatus> resultDeviceSetting = UpdateDeviceSettings();

            List<DBUpdateStatus> DbAndDeviceSettingResult = new List<DBUpdateStatus>();

            DbAndDeviceSettingResult.AddRange(resultDb);
            // Database statuses come before device setting statuses in the combined list.
            DbAndDeviceSettingResult.AddRange(resultDeviceSetting);

            return DbAndDeviceSettingResult;

        }


        /// <summary>
        /// Update device setting files
        /// </summary>
        /// <returns></returns>
        public List<DBUpdateStatus> UpdateDeviceSettings()
        {
            var deviceSettingUpdateInfo = CheckDeviceFileUpdate();

            List<DBUpdateStatus> result = new List<DBUpdateStatus>();


            // CheckDeviceFileUpdate returns an empty list when nothing is newer in the cloud. In
            // that case no download is requested and an empty list is returned.
            if (deviceSettingUpdateInfo != null && deviceSettingUpdateInfo.Count != 0)
            {


                // Only the calculator type names of the outdated entries are requested. The tool
                // version travels as a separate parameter.
                var lstCalculatorTypes = deviceSettingUpdateInfo.Select(a => a.DbTypeName).ToList();
                var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();

                List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

                parameters.Add(new KeyValuePair<string, string>("toolVersion", toolVersion));

                var cloudFile = _cloudOperations.GetDeviceSettingFromCloud(lstCalculatorTypes, parameters.ToArray());

                // Applies the same missing-file rule as UpdateDB: a null or empty download throws
                // instead of returning an empty status list.
                if (cloudFile != null && cloudFile.Length > 0)
                {
                    result = adminCrudOperations.UpdateDeviceSetting(cloudFile, deviceSettingUpdateInfo);
                }
                else
                {
                    throw new DataNotFoundServiceException("Files not Found");
                }
            }

            return result;
        }



        /// <summary>
        /// Cheeck if device setting is updated in local files
        /// </summary>
        /// <returns></returns>
        public List<DeviceSettingUpdateInfo> CheckDeviceFileUpdate()
        {
            List<DeviceSettingUpdateInfo> cloudList = new List<DeviceSettingUpdateInfo>();

            List<DeviceSettingUpdateInfo> dataFromCloud = null;

            var toolVersion = adminCrudOperations.GetToolVersion().GetAwaiter().GetResult();

            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("toolVersion", toolVersion));


            // Local device setting info is read before the cloud call. It is the second argument
            // to the comparison.
            var dataFromLocal = adminCrudOperations.GetLocalDeviceSettingUpdateInfo();

            var cloudresult = _cloudOperations.GetDeviceSettingFileUpdateDataFromCloud(parameters);

            // An empty or null cloud result leaves dataFromCloud null, which the comparison treats
            // as no updates.
            if (cloudresult != null && cloudresult.Any())
            {
                // Cloud records are mapped to the local entity shape, each labelled FileType
                // "Device Settings". Their dates are kept as returned, unlike in GetUploadedFiles.
                dataFromCloud = cloudresult.Select(a => new DeviceSettingUpdateInfo()
                {
                    FileType = "Device Settings",
                    DbTypeName = a.dbTypeName,
                    DateUpdated = a.dateUpdated,
                    DataSheetVersion = a.dataSheetVersion

                }).ToList();
            }



            // Returns an empty list, never null, when the cloud gave nothing.
            return CompareDeviceSettingUpdateInfo(dataFromCloud, dataFromLocal);
        }


        /// <summary>
        /// Get the updated database and device setting files
        /// </summary>
        /// <param name="FATBrandNames"></param>
        /// <returns></returns>
        public List<UpdateInfo> CheckfordbAndDeviceSettingUpdate(List<string> FATBrandNames)
        {
            //Get the database update information
            List<BrandUpdateInfo> updatedDatabases = CheckfordbUpdate(FATBrandNames);

            //Get the updated device setting information
            List<DeviceSettingUpdateInfo> updatedDeviceSetting = CheckDeviceFileUpdate();

            // Both result lists are added to a List of UpdateInfo, so both entity types must be
            // assignable to UpdateInfo. Database entries come first.
            List<UpdateInfo> resultInfo = new List<UpdateInfo>();

            resultInfo.AddRange(updatedDatabases);
            resultInfo.AddRange(updatedDeviceSetting);

            return resultInfo;
        }


        /// <summary>
        /// Upload database files from local to cloud
        /// </summary>
        /// <param name="uploadedFiles"></param>
        /// <param name="Selectedbrand"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, int>> UploadDataBaseFilesToCloud(IFormFileCollection uploadedFiles, string Selectedbrand)
        {
            List<KeyValuePair<string, int>> Result = new List<KeyValuePair<string, int>>();

            // The connection is checked once, before any file. If it fails,
            // CloudConnectionException is thrown and GetUploadFileDetails is never called.
            if (_cloudOperations.CheckConnectionToCloud())
            {
                string folderPath = Path.Combine(Path.GetTempPath(), "CLoudFilesUpload");

                // The CRUD layer turns the form files into CloudFileInfo entries for the temp
                // folder and brand. The loop expects each valid file at folderPath joined with
                // CloudUploadFileName.
                foreach (CloudFileInfo fileInfo in adminCrudOperations.GetUploadFileDetails(uploadedFiles, folderPath, Selectedbrand))
                {
                    // Each file has its own try block, so a failure records 500 for that file and
                    // the loop moves on to the rest.
                    try
                    {
                        if (fileInfo.isValidateSuccess)
                        {
                            string filePath = Path.Combine(folderPath, fileInfo.CloudUploadFileName);

                            using (FileStream fs = new FileStream(filePath, FileMode.Open))
                            {
                                var multiForm = new MultipartFormDataContent();
                                multiForm.Add(new StreamContent(fs), "file", fileInfo.CloudUploadFileName);

                                // Unlike device setting uploads, no tool version is sent here,
                                // only the brand and database type from the file info.
                                KeyValuePair<string, string>[] parameters = new KeyValuePair<string, string>[]
                                {
                                    new KeyValuePair<string, string>("brandName", fileInfo.brandName),
                                    new KeyValuePair<string, string>("dbType", fileInfo.dbTypeName)
                                };

                                _cloudOperations.UploadFileToCloud(Constants.FileCloudUploadAPIV3, multiForm, parameters);

                                // Results are keyed by the original file name, not the name used
                                // for the cloud upload.
                                Result.Add(new KeyValuePair<string, int>(fileInfo.OriginalFileName, 200));
                            }

                            // remove the local copy once uploaded
                            adminCrudOperations.DeleteFiles(filePath);
                        }
                        else
                        {
                            // Files that failed validation get 400, and no upload is attempted for
                            // them.
                            Result.Add(new KeyValuePair<string, int>(fileInfo.OriginalFileName, 400));
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error($"Error occured while Uploading file {fileInfo.OriginalFileName}- {ex.Message}- {ex.StackTrace}");
                        Result.Add(new KeyValuePair<string, int>(fileInfo.OriginalFileName, 500));
                    }
                }
            }
            else
            {
                throw new CloudConnectionException("Not able to connect to Cloud API");
            }

            return Result;
        }


        /// <summary>
        /// Compare the database modification date and get the updated files
        /// </summary>
        /// <param name="dataFromCloud">Data from Cloud</param>
        /// <param name="dataFromLocal">Data fromLocal</param>
        /// <returns></returns>
        private List<BrandUpdateInfo> CompareDBModificationDates(List<BrandUpdateInfo> dataFromCloud, List<BrandUpdateInfo> dataFromLocal)
        {
            List<BrandUpdateInfo> resultBrands = new List<BrandUpdateInfo>();

            // Brand names match case-insensitively through ToUpper, but database types must match
            // exactly. Example: cloud ("fl", A, "5") against local ("FL", A, "3") returns the
            // local row with version 5. A local version of "5" returns nothing. No local row
            // returns the cloud item itself.
            foreach (var item in dataFromCloud)
            {
                // check if any database is missing



                if (dataFromLocal.Any(p => p.BrandName.ToUpper() == item.BrandName.ToUpper() && p.DbTypeName == item.DbTypeName))
                {
                    // Versions are compared as integers through Convert.ToInt32, where a null
                    // counts as 0. The matched local object is changed in place and returned, so
                    // callers get the local list's instances.
                    var re = dataFromLocal.FirstOrDefault(p => p.BrandName.ToUpper() == item.BrandName.ToUpper() && p.DbTypeName == item.DbTypeName && Convert.ToInt32(item.DataSheetVersion) > Convert.ToInt32(p.DataSheetVersion));
                    if (re != null)
                    {
                        re.DataSheetVersion = item.DataSheetVersion;
                        resultBrands.Add(re);
                    }
                }
                else
                {
                    resultBrands.Add(item);
                }

            }

            return resultBrands;
        }

        /// <summary>
        /// Get the Actual Brand name when the brand is added from OneFACTS
        /// </summary>
        /// <param name="FATBrandNames"></param>
        /// <returns></returns>
        private List<string> GetActualBrandNames(List<string> FATBrandNames)
        {
            List<string> brandNames = new List<string>();

            // get all brand master from db
            List<BrandMasterData> allBrands = adminCrudOperations.GetBrandMasterData();

            // Keeps brand masters whose FAT brand name was requested, plus those whose upper-cased
            // name equals one of the four default brand constants. The defaults are therefore
            // included even when FATBrandNames is empty. The final Distinct removes repeated
            // names.
            brandNames = allBrands.FindAll(x => FATBrandNames.Contains(x.FATBrandName) || x.BrandMasterName.ToUpper() == Constants.FLDefaultBrandName || x.BrandMasterName.ToUpper() == Constants.SKDefaultBrandName || x.BrandMasterName.ToUpper() == Constants.HPPDefaultBrandName || x.BrandMasterName.ToUpper() == Constants.MorleyDefaultName).Distinct().Select(a => a.BrandMasterName).Distinct().ToList();

            // Appended after de-duplication, whatever the brand master data holds.
            brandNames.Add("KAC");

            return brandNames;

        }


        /// <summary>
        /// Log the tool usability
        /// </summary>
        /// <param name="toolUsabilityEntity"></param>
        public void logToolUsability(ToolUsabilityEntity toolUsabilityEntity)
        {
            List<ToolUsabilityEntity> lstToolUsability = new List<ToolUsabilityEntity>();

            // Records stored earlier are ones that were not sent. They are resent together with
            // the new one.
            lstToolUsability = adminCrudOperations.GetLocalToolUsabilities();

            // if any offline data mark it as Offline
            if (lstToolUsability != null && lstToolUsability.Count > 0)
            {
                foreach (ToolUsabilityEntity toolUsage in lstToolUsability)
                {
                    // Every stored record is marked Offline, whatever mode it had, before it joins
                    // the batch.
                    toolUsage.Mode = "Offline";
                }
            }



            //append new tool usability to list

            lstToolUsability?.Add(toolUsabilityEntity);

            //check for milestone


            if (!toolUsabilityEntity.isMilestone)
            {
                // A non-milestone event can add one extra record: the stored milestone for the
                // same project and tool, when it was last marked on an earlier calendar day.
                ToolUsabilityEntity milestone = checkMilestone(toolUsabilityEntity);

                if (milestone != null)
                {
                    lstToolUsability.Add(milestone);
                }
            }
            else
            {
                // A milestone event only updates the stored milestones. The event itself is
                // already in the batch, so no extra record is added.
                setMilestone(toolUsabilityEntity);
            }



            // if internet is available , call the cloud API to log tool usability
            // if not store in local file
            try
            {
                // Only the new entity's Mode decides where the batch goes. A null Mode throws
                // here, and the catch below stores the batch locally.
                if (toolUsabilityEntity.Mode.ToUpper() == "ONLINE")
                {

                    // The whole batch, backlog plus new record and any milestone, is sent as one
                    // JSON array.
                    StringContent content = new StringContent(JsonConvert.SerializeObject(lstToolUsability), Encoding.UTF8, "application/json");
                    var response = _cloudOperations.LoadUsabilityMatrix(content, Constants.ToolUsabilityInsert);

                    if (!response.IsSuccessStatusCode)//error occured when logging tool usability hence save it in local dbase
                    {
                        adminCrudOperations.SetToolUsabilityLocally(lstToolUsability);
                    }
                    else // if there are tooluasage in the local, remove it after logging
                    {
                        // On success the local store is overwritten with an empty list, which
                        // clears the backlog that was just sent.
                        adminCrudOperations.SetToolUsabilityLocally(new List<ToolUsabilityEntity>());
                    }

                }
                else // if offline , store in local file
                {
                    adminCrudOperations.SetToolUsabilityLocally(lstToolUsability);

                }
            }

            catch (Exception)
            {
                // Any exception, including a failed request, stores the whole batch locally, so a
                // later call can resend it.
                adminCrudOperations.SetToolUsabilityLocally(lstToolUsability);
            }

        }


        /// <summary>
        /// Get the Matching milestone
        /// </summary>
        /// <param name="toolUsabilityEntity"></param>
        private ToolUsabilityEntity checkMilestone(ToolUsabilityEntity toolUsabilityEntity)
        {
            ToolUsabilityEntity milestone = null;
            //get all local milestones
            List<ToolUsabilityEntity> milestones = adminCrudOperations.GetLocalMilestone();


            // A milestone is identified by its ProjectName and ToolName pair. Other fields are
            // ignored.
            var existedMileStone = milestones.FirstOrDefault(x => x.ProjectName == toolUsabilityEntity.ProjectName && x.ToolName == toolUsabilityEntity.ToolName);

            if (existedMileStone != null)
            {
                // Compares calendar dates only. A stored 23:00 on day 1 against a new 01:00 on day
                // 2 gives 1, so the milestone updates. The same day gives 0, and an earlier day
                // gives a negative number; both return null.
                if ((toolUsabilityEntity.dateUpdated.Date - existedMileStone.dateUpdated.Date).Days > 0)
                {
                    // First finds the same element as existedMileStone, so the stored list is
                    // saved with the new date before the milestone is returned.
                    milestones.First(x => x.ProjectName == toolUsabilityEntity.ProjectName && x.ToolName == toolUsabilityEntity.ToolName).dateUpdated = toolUsabilityEntity.dateUpdated;
                    adminCrudOperations.SetLocalMilestone(milestones);
                    existedMileStone.dateUpdated = toolUsabilityEntity.dateUpdated;
                    // The returned record is the stored milestone carrying the new date. The
                    // caller adds it to the usage batch.
                    milestone = existedMileStone;
                }
            }


            return milestone;
        }

        /// <summary>
        /// Updates the date of the stored milestone for this project and tool, or appends the
        /// entity if none exists. The whole list is saved either way. There is no date check here,
        /// unlike checkMilestone.
        /// </summary>
        private void setMilestone(ToolUsabilityEntity toolUsabilityEntity)
        {
            //get all local milestones
            List<ToolUsabilityEntity> milestones = adminCrudOperations.GetLocalMilestone();

            if (milestones.FirstOrDefault(x => x.ProjectName == toolUsabilityEntity.ProjectName && x.ToolName == toolUsabilityEntity.ToolName) != null)
            {
                milestones.First(x => x.ProjectName == toolUsabilityEntity.ProjectName && x.ToolName == toolUsabilityEntity.ToolName).dateUpdated = toolUsabilityEntity.dateUpdated;
                adminCrudOperations.SetLocalMilestone(milestones);
            }
            else
            {
                milestones.Add(toolUsabilityEntity);
                adminCrudOperations.SetLocalMilestone(milestones);
            }

        }



        /// <summary>
        /// Uses the same rule as CompareDBModificationDates but matches on DbTypeName alone,
        /// case-sensitively. A null cloud list yields an empty result. Example: cloud (T, "4")
        /// against local (T, "2") returns the local entry with version 4.
        /// </summary>
        private List<DeviceSettingUpdateInfo> CompareDeviceSettingUpdateInfo(List<DeviceSettingUpdateInfo> dataFromCloud, List<DeviceSettingUpdateInfo> dataFromLocal)
        {
            List<DeviceSettingUpdateInfo> resultDeviceSettingInfo = new List<DeviceSettingUpdateInfo>();

            if (dataFromCloud != null)
            {
                foreach (var item in dataFromCloud)
                {
                    if (dataFromLocal.Any(p => p.DbTypeName == item.DbTypeName))
                    {
                        var re = dataFromLocal.FirstOrDefault(p => p.DbTypeName == item.DbTypeName && Convert.ToInt32(item.DataSheetVersion) > Convert.ToInt32(p.DataSheetVersion));
                        if (re != null)
                        {
                            re.DataSheetVersion = item.DataSheetVersion;
                            resultDeviceSettingInfo.Add(re);
                        }
                    }
                    else
                    {
                        resultDeviceSettingInfo.Add(item);
                    }
                }
            }

            return resultDeviceSettingInfo;
        }

        /// <summary>
        /// Get the local saved file path
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private string GetLocalFilePath(IFormFile file)
        {
            // Uses the same temp folder name as the database upload path. The folder is created on
            // first use.
            string folderPath = Path.Combine(Path.GetTempPath(), "CLoudFilesUpload");

            var parsedContentDisposition = ContentDispositionHeaderValue.Parse(file.ContentDisposition);

            // Quotes are trimmed from the content-disposition file name. Path.GetFileName then
            // drops any directory part, so only the bare name is joined to the folder.
            string fileName = Path.GetFileName(parsedContentDisposition.FileName.Trim('"'));

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            var filePath = Path.Combine(folderPath, fileName);
            // FileMode.Create replaces a file with the same name left by an earlier upload.
            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                file.CopyTo(stream);
            }
            return filePath;
        }

        /// <summary>
        /// Validate the Device setting excel file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="calculatorType"></param>
        private static void ValidateDeviceSettingFile(IFormFile file, CalculatorType calculatorType)
        {
            // Opens the upload as a workbook through the Excel engine and passes it to the
            // validation helper for the given calculator type. Anything the helper throws
            // propagates, and both the engine and the stream are disposed either way.
            using (ExcelEngine excelEngine1 = new ExcelEngine())
            {
                using (Stream stream = file.OpenReadStream())
                {
                    DataValidationHelper.ValidateDeviceSettingExcel(excelEngine1.Excel.Workbooks.Open(stream), calculatorType);
                }
            }
        }

    }
}
