/*
 * Exposes admin HTTP endpoints that check for and apply database and device-setting updates, list
 * uploaded files, upload database and device-setting files, and log tool usage. Every action hands
 * its input straight to the injected IAdminService and turns the outcome into an HTTP status.
 * Update and upload actions get back a per-item list; GetDBUpdateStatus and GetUploadStatusCode
 * collapse it to one code, which is the shared code when all items agree and 207 Multi-Status when
 * they differ. Exceptions are logged with their stack trace and mapped to 400, 401, 503 or 500,
 * with the exception message or a fixed text as the body.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Exceptions;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers
{
    /// <summary>
    /// The version segment is matched by the apiVersion route constraint, so paths take the form
    /// api/v1/admin/UpdateDB.
    /// </summary>
    [Route("api/v{version:apiVersion}/admin")]

    public class AdminController : AbstractController
    {
        private readonly IAdminService adminService;
        private HttpResponseMessage accessTokens;
        private IConfiguration _configuration;
        /// <summary>
        /// Called by dependency injection. EntityName is set before the Debug call so that the log
        /// line names this controller.
        /// </summary>
        public AdminController(ILogger logger, IAdminService adminService, IConfiguration configuration) : base(logger)
        {
            EntityName = "AdminCalcController";
            this.adminService = adminService;
            CommonLogger.Debug($"{EntityName} is created");
            _configuration = configuration;

        }

        /// <summary>
        /// Returns what the service reports about pending database and device-setting updates for
        /// the given brand names. Any failure becomes 500 with the exception message as the body.
        /// </summary>
        [HttpPost("isdbupdate")]
        [DisableRequestSizeLimit]
        public IActionResult CheckfordbUpdate([FromBody] List<string> FATBrandNames)
        {
            try
            {
                var updateInfo = adminService.CheckfordbAndDeviceSettingUpdate(FATBrandNames);
                return Ok(updateInfo);
            }
            catch (Exception ex)
            {
                CommonLogger.Error(ex.Message+"StackTrace :"+ex.StackTrace);
                return StatusCode(500, ex.Message);
            }

        }

        /// <summary>
        /// Applies updates for the given brand names and answers with the status derived from the
        /// per-item results, sending those results as the body.
        /// </summary>
        [HttpPost("UpdateDB")]
        [DisableRequestSizeLimit]
        public IActionResult UpdateDB([FromBody] List<string> FATBrandNames)
        {
            try
            {
                var updateStatus = adminService.UpdateDBAndDeviceSetting(FATBrandNames);
                int statusCode = GetDBUpdateStatus(updateStatus);
                return StatusCode(statusCode, updateStatus);
            }
            catch (InvalidDataException ex)
            
            {
                // The specific catches must stay ahead of catch (Exception), which would otherwise
                // take every error. Each of them maps to 400 with a fixed text instead of the
                // exception message.
                CommonLogger.Error(ex.Message + "StackTrace :" + ex.StackTrace);
                return StatusCode(400, "FAT brandname doesn't exists");
            }
            catch (DataNotFoundServiceException ex)


            {
                CommonLogger.Error(ex.Message + "StackTrace :" + ex.StackTrace);
                return StatusCode(400, "Files not found");
            }
            catch (Exception ex)
            {
                CommonLogger.Error(ex.Message + "StackTrace :" + ex.StackTrace);
                return StatusCode(500, ex.Message);
            }

        }

        /// <summary>
        /// Reports whether device-setting files have updates. It takes no input, even though it is
        /// mapped to POST.
        /// </summary>
        [HttpPost("isdeviceSettingUpdate")]
        [DisableRequestSizeLimit]
        public IActionResult CheckforDeviceSettingUpdate()
        {
            try
            {
                var updateInfo = adminService.CheckDeviceFileUpdate();
                return Ok(updateInfo);
            }
            catch (Exception ex)
            {
                CommonLogger.Error(ex.Message + "StackTrace :" + ex.StackTrace);
                return StatusCode(500, ex.Message);
            }

        }

        /// <summary>
        /// Collapses the per-item results to one status. If every item shares the first item's
        /// UpdateStatus, that value is returned; otherwise the result is 207, so 200,200 gives 200
        /// and 200,404 gives 207. An empty list falls back to a default item with 200, and All over
        /// an empty list is true, so the result is 200.
        /// </summary>
        private int GetDBUpdateStatus(List<DBUpdateStatus> updateStatuses)
        {
            DBUpdateStatus firstItem = updateStatuses.FirstOrDefault() ?? new DBUpdateStatus { UpdateStatus = (int)HttpStatusCode.OK };
            int statuscode = 0;

            if (updateStatuses.All(a => a.UpdateStatus == firstItem.UpdateStatus))
            {
                statuscode = firstItem.UpdateStatus;
            }

            else
            {
                statuscode = (int)HttpStatusCode.MultiStatus;
            }
            return statuscode;
        }

        /// <summary>
        /// Lists uploaded files for a brand and calculator type, both read from the query string.
        /// dbType binds from either the enum member's name or its number.
        /// </summary>
        [HttpGet("getuploadedfiles")]
        [DisableRequestSizeLimit]
        public IActionResult CheckFilesfordbUpload(string Brand,CalculatorType dbType)
        {
            try
            {
                var fileList = adminService.GetUploadedFiles(Brand,dbType);

                return Ok(fileList);
            }
            catch (Exception ex)
            {
                CommonLogger.Error(ex.Message + "StackTrace :" + ex.StackTrace);
                return StatusCode(500, ex.Message);
            }

        }

        /// <summary>
        /// Uploads database files for the selected brand. The files are read from
        /// Request.Form.Files, and when none are present the action skips the service and answers
        /// 400.
        /// </summary>
        [HttpPost("CloudFileUpload")]
        [DisableRequestSizeLimit]
        public IActionResult CloudUpload(IFormFileCollection formFiles, string Selectedbrand)
        {
            IFormFileCollection files = Request.Form.Files;

            if (files != null && files.Count > 0)
            {
                try
                {
                    var fileUploadStatus = adminService.UploadDataBaseFilesToCloud(files, Selectedbrand);

                    // Throws when the service returns no results, and the catch (Exception) below
                    // turns that into 500.
                    int uploadStatus = GetUploadStatusCode(fileUploadStatus);

                    return StatusCode(uploadStatus, fileUploadStatus);

                }
                catch (CloudConnectionException ex)
                {
                    // A cloud connection failure maps to 503 and an access failure to 401. All
                    // other errors reach the last catch and become 500.
                    CommonLogger.Fatal("Exception while connecting to cloud API: - " + ex.Message+" StackTrace:" +ex.StackTrace);

                    return StatusCode((int)System.Net.HttpStatusCode.ServiceUnavailable, ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    CommonLogger.Fatal(ex.Message + " StackTrace:" + ex.StackTrace);

                    return StatusCode((int)System.Net.HttpStatusCode.Unauthorized, ex.Message);

                }
                catch (Exception ex)
                {
                    CommonLogger.Fatal("Exception while accessing the excel file: - " + ex.Message+" StackTrace:" + ex.StackTrace);

                    return StatusCode((int)System.Net.HttpStatusCode.InternalServerError, ex.Message);

                }


            }
            return StatusCode((int)System.Net.HttpStatusCode.BadRequest, "No files are uploaded");
        }




        /// <summary>
        /// Method to log Tool Usability Data.
        /// </summary>
        /// <param name="toolUsabilityEntity">Entity having ToolUsability info.</param>
        /// <returns>Task.</returns>
        [HttpPost("logToolUsability")]
        public Task logToolUsability([FromBody] ToolUsabilityEntity toolUsabilityEntity)
        {
            // The service call runs on a thread-pool task. The framework awaits the returned task,
            // so the bodiless response is sent only after logging finishes, and an exception from
            // the service is not caught here.
            var saveTask = Task.Run(() =>
            {
                adminService.logToolUsability(toolUsabilityEntity);
                return;
            });

            return saveTask; 
        }

        /// <summary>
        /// Method to upload device setting files to SQL/Postgress database.
        /// </summary>
        /// <param name="formFile">Excel file to upload.</param>
        /// <param name="dbType">DB Type. This value will decide the target DB name.</param>
        /// <returns>IActionResult.</returns>
        [HttpPost("UploadDeviceSettingFiles")]
        [DisableRequestSizeLimit]
        public IActionResult UploadDeviceSettingFiles(IFormFile formFile , CalculatorType dbType)
        {
            // Uses the bound formFile when present, otherwise the first file in the request form.
            // Only one file reaches the service per call, and with none the action returns 400.
            IFormFile file = formFile != null ? formFile : Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                try
                {
                    var fileUploadStatus = adminService.UploadDeviceSettingFiles(file, dbType);

                    // As in CloudUpload, a null or empty result makes GetUploadStatusCode throw,
                    // and the catch (Exception) below returns that as 500.
                    int uploadStatus = GetUploadStatusCode(fileUploadStatus);

                    // return result based on the Status code.
                    return StatusCode(uploadStatus, fileUploadStatus);
                }
                catch (UnauthorizedAccessException ex)
                {
                    CommonLogger.Fatal(ex.Message + " StackTrace:" + ex.StackTrace);
                    return StatusCode((int)System.Net.HttpStatusCode.Unauthorized, ex.Message);

                }
                catch (Exception ex)
                {
                    CommonLogger.Fatal("Exception while accessing the excel file: - " + ex.Message + " StackTrace:" + ex.StackTrace);
                    return StatusCode((int)System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            return StatusCode((int)System.Net.HttpStatusCode.BadRequest, "No files are uploaded");
        }

        /// <summary>
        /// Method to get overall Http StatusCode based on fileuploadstatus.
        /// </summary>
        /// <param name="fileUploadStatus">File Upload Status values.</param>
        /// <returns>Http status code.</returns>
        private int GetUploadStatusCode(List<KeyValuePair<string, int>> fileUploadStatus)
        {
            // This 200 is never returned as is: null or empty input throws, and non-empty input
            // overwrites it.
            int uploadStatus = (int)System.Net.HttpStatusCode.OK;
            if (fileUploadStatus != null && fileUploadStatus.Count > 0)
            {
                KeyValuePair<string, int> firstItem = fileUploadStatus[0];

                // If all values equal the first, that value is used, so 201,201 gives 201. Any
                // mismatch, such as 200,500, gives 207.
                if (fileUploadStatus.All(a => a.Value == firstItem.Value))
                {
                    uploadStatus = firstItem.Value;
                }

                else
                {
                    uploadStatus = (int)HttpStatusCode.MultiStatus;
                }
            }
            else
            {
                throw new Exception("Uknown Error occured during file upload");
            }

            return uploadStatus;
        }

    }
}
