using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// This is an interface for various operations related to cloud
    /// </summary>
    public interface ICloudOperations
    {
        /// <summary>
        /// This method is used to get the ad token
        /// </summary>
        /// <returns>String as an auth token</returns>
        string GetAuthToken();

        /// <summary>
        /// This method is used to check the connection to the cloud
        /// </summary>
        /// <returns>True or False</returns>
        bool CheckConnectionToCloud();

        /// <summary>
        /// This method is used to get cloud DB modification data
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <returns>List<BrandUpdateInfo></returns>
        List<BrandUpdateInfo> GetCloudDBModificationData(List<KeyValuePair<string,string>> parameters);

        /// <summary>
        /// This method is used to get the DB file from the cloud
        /// </summary>
        /// <param name="brandsData">Brands Data</param>
        /// <returns>The path till the DB File</returns>
        FileInfo GetDBFileFromCloud(List<DownloadBrandModel> brandsData);

        /// <summary>
        /// Returns the list of files uploaded to the cloud for the given brand.
        /// </summary>
        List<UploadedFilesEntity> GetUploadedFilesFromCloud(string Brand);

        /// <summary>
        /// This method is used to upload file to the cloud
        /// </summary>
        /// <param name="api">Api</param>
        /// <param name="content">Content</param>
        /// <param name="parameters">parameters</param>
        /// <returns>HttpResponseMessage</returns>
        HttpResponseMessage UploadFileToCloud(string api, MultipartFormDataContent content, params KeyValuePair<string, string>[] parameters);

        /// <summary>
        /// This method is used to get all the db versions available in ths database
        /// </summary>
        /// <param name="parameters">parameters</param>
        /// <returns>IEnumerable<DowngradeDBEntity></returns>
        IEnumerable<DowngradeDBEntity> GetAllDBVersions(IList<KeyValuePair<string, string>> parameters);

        /// <summary>
        /// This method is used to get the downgrade database from cloud 
        /// </summary>
        /// <param name="downgradeRequest">list of downgrade request entity</param>
        /// <returns>FileInfo</returns>
        FileInfo GetDowngradeDBFileFromCloud(IList<DowngradeRequestEntity> downgradeRequest);

        /// <summary>
        /// Sends the given HTTP content to the supplied URL and returns the raw HTTP response.
        /// Checking the status code is left to the caller.
        /// </summary>
        HttpResponseMessage LoadUsabilityMatrix(HttpContent content, string Url);

        /// <summary>
        /// This method is used to get cloud DeviceSetting modification data
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <returns>List<UploadedFilesEntity></returns>
        List<UploadedFilesEntity> GetDeviceSettingFileUpdateDataFromCloud(List<KeyValuePair<string, string>> parameters);

        /// <summary>
        /// This method is used to get deviceSetting from cloud
        /// </summary>
        /// <param name="dbTypes">dbTypes</param>
        /// <param name="parameters">Parameters</param>
        /// <returns>FileInfo</returns>
        FileInfo GetDeviceSettingFromCloud(List<string> dbTypes, params KeyValuePair<string, string>[] parameters);
    }
}
