/*
 * Only a contract. AdminService implements it and Program registers it as scoped, so each request
 * gets its own instance. Uploads take ASP.NET Core IFormFile input directly, so this layer depends
 * on the web stack. Upload results come back as string-and-int pairs rather than a typed result.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Data-sheet and device-setting uploads, updates and tool usability, as the admin controller calls them.
    /// </summary>
    public interface IAdminService
    {
        List<UploadedFilesEntity> GetUploadedFiles(string Brand, CalculatorType dbType);
        /// <summary>
        /// The calculator type selects which kind of device-setting data the upload applies to.
        /// </summary>
        List<KeyValuePair<string, int>> UploadDeviceSettingFiles(IFormFile uploadedFile, CalculatorType calculatorType);
        List<DBUpdateStatus> UpdateDBAndDeviceSetting(List<string> FATBrandNames);
        List<DeviceSettingUpdateInfo> CheckDeviceFileUpdate();
        List<UpdateInfo> CheckfordbAndDeviceSettingUpdate(List<string> FATBrandNames);
        /// <summary>
        /// Several files arrive as one IFormFileCollection for a single selected brand.
        /// </summary>
        List<KeyValuePair<string, int>> UploadDataBaseFilesToCloud(IFormFileCollection uploadedFiles, string Selectedbrand);
        /// <summary>
        /// The lower-case first letter is kept as it stands; callers must use that exact name.
        /// </summary>
        void logToolUsability(ToolUsabilityEntity toolUsabilityEntity);
    }
}
