namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model for parameters required for updating data sheets
    /// </summary>
    public class DeviceSettingUpdateInfo : UpdateInfo
    {
        /// <summary>
        /// Device setting type (single file or multiple file)
        /// </summary>
        public string FileType { get; set; }
    }
}
