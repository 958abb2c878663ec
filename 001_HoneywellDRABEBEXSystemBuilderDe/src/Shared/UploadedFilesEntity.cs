using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model to store FIle detail info.
    /// </summary>
    public class UploadedFilesEntity
    {
        /// <summary>
        ///  Brand Id
        /// </summary>
        public string brandId{ get; set; }

        /// <summary>
        /// Brand name
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        ///  Db type name
        /// </summary>
        public string dbTypeName { get; set; }

        /// <summary>
        /// DB Type Id
        /// </summary>
        public string toolDbTypeId { get; set; }

        /// <summary>
        /// Uploaded date
        /// </summary>
        public DateTime dateUpdated { get; set; }

        /// <summary>
        ///  Uploaed by user name
        /// </summary>
        public string updatedByUser { get; set; }

        /// <summary>
        /// Blob filename
        /// </summary>
        public string blobFileName { get; set; }

        /// <summary>
        /// Data sheet version
        /// </summary>
        public string dataSheetVersion { get; set; }

        /// <summary>
        /// Blob uri
        /// </summary>
        public string blobUri { get; set; }

        /// <summary>
        /// Tool version
        /// </summary>
        public string toolVersion { get; set; }

        /// <summary>
        /// File Type
        /// </summary>
        public string FileType { get; set; }

    }
}
