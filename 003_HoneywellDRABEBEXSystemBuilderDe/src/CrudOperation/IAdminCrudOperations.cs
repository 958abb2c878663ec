using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Administrative operations covering local database and device-setting updates from cloud zip
    /// packages, brand master data, uploaded Excel validation, tool version, and locally stored
    /// tool usability and milestone lists.
    /// </summary>
    public interface IAdminCrudOperations
    {
        /// <summary>
        /// This method is used to update DB tables
        /// </summary>
        /// <param name="zipFilesFromCloud">Zip Folder</param>
        /// <param name="brandUpdateInfos">List of BrandUpdateInfo</param>
        /// <returns>List<DBUpdateStatus></returns>
        List<DBUpdateStatus> UpdateDB(FileInfo zipFilesFromCloud, List<BrandUpdateInfo> brandUpdateInfos);

        /// <summary>
        /// This method is used to get local DB modification data
        /// </summary>
        /// <returns>List<BrandUpdateInfo></returns>
        List<BrandUpdateInfo> GetLocalDBModificationData();
        
        /// <summary>
        /// Method for getting the brand master data as a list
        /// </summary>
        /// <returns>List<BrandMasterData></returns>
        List<BrandMasterData> GetBrandMasterData();

        /// <summary>
        /// Method For Getting Uploaded Excel From Cloud for validation.
        /// </summary> 
        /// <returns>CloudFileInfo</returns>
        CloudFileInfo GetUploadedExcelSheetDataCloud(string filePath, string Selectedbrand);

        /// <summary>
        /// This method is used to deletes the files
        /// </summary>
        /// <param name="filePath">filePath</param>
        void DeleteFiles(string filePath);

        /// <summary>
        /// This method is used to get the tool version
        /// </summary>
        /// <returns>A task of string</returns>
        Task<string> GetToolVersion();

        /// <summary>
        /// Method For Getting upload file info.
        /// </summary>
        /// <param name="uploadedFiles">Uploaded files</param> 
        /// <returns>List<CloudFileInfo></returns>
        List<CloudFileInfo> GetUploadFileDetails(IFormFileCollection uploadedFiles, string pathToSave, string Selectedbrand);

        /// <summary>
        /// This method is used to get local tool usabilities
        /// </summary>
        /// <returns>List<ToolUsabilityEntity></returns>
        List<ToolUsabilityEntity> GetLocalToolUsabilities();

        /// <summary>
        /// This method is used to set tool usability locally
        /// </summary>
        /// <param name="toolUsabilityEntities">List<ToolUsabilityEntity></param>
        void SetToolUsabilityLocally(List<ToolUsabilityEntity> toolUsabilityEntities);

        /// <summary>
        /// This method is used to get local Milestone
        /// </summary>
        /// <returns>List<ToolUsabilityEntity></returns>
        List<ToolUsabilityEntity> GetLocalMilestone();

        /// <summary>
        /// This method is used to set Milestone locally
        /// </summary>
        /// <param name="toolUsabilityEntities">List<ToolUsabilityEntity></param>
        void SetLocalMilestone(List<ToolUsabilityEntity> toolUsabilityEntities);

        /// <summary>
        /// This method is used to get local deviceSetting settings
        /// </summary>
        /// <returns>List<DeviceSettingUpdateInfo></returns>
        List<DeviceSettingUpdateInfo> GetLocalDeviceSettingUpdateInfo();
        
        /// <summary>
        /// This method is used to update deviceSetting 
        /// </summary>
        /// <param name="zipFilesFromCloud">Zip Folder</param>
        /// <param name="deviceSettingUpdateInfo">List of DeviceSettingUpdateInfo</param>
        /// <returns>List<DBUpdateStatus></returns>
        List<DBUpdateStatus> UpdateDeviceSetting(FileInfo zipFilesFromCloud, List<DeviceSettingUpdateInfo> deviceSettingUpdateInfo);
    }
}
