/*
 * Holds static, mostly settable paths to the JSON data files. There are two kinds. Absolute paths
 * are built from the application base directory plus "JsonDataFiles/..." and point at files
 * shipped beside the program. Relative paths start with "/DesignTools" and are meant to be passed
 * to JsonOperations.GetAppDataFilePath, which places them under the local application data folder.
 * Some values are format strings with {0} or {1} placeholders that callers fill in. Because the
 * settable properties write shared static fields, a change made through any setter is seen by
 * every later caller in the process.
 */
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    public static class FilePathConstants
    {
        #region Battery
        /// <summary>
        /// Static field initializers run in textual order, so v must stay above
        /// batteryRequirementsFilePath. If it were moved below, that field would be initialized to
        /// null.
        /// </summary>
        private static readonly string v = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/BatteryRequirementData.json";
        private static string batteryRequirementsFilePath = v;

        public static string BatteryRequirementsFilePath
        {
            get { return batteryRequirementsFilePath; }
            set { batteryRequirementsFilePath = value; }
        }

        /// <summary>
        /// This is plain concatenation, so it relies on BaseDirectory ending with a directory
        /// separator to form a valid full path.
        /// </summary>
        private static string batteryDetailsFilePath = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/Battery/BatteryDetail.json";

        public static string BatteryDetailsFilePath
        {
            get { return batteryDetailsFilePath; }
            set { batteryDetailsFilePath = value; }
        }

        /// <summary>
        /// This shares the backing field of BatteryDetailsFilePath, so setting either property
        /// changes both.
        /// </summary>
        public static string BatteryDetailsFilePath1
        {
            get { return batteryDetailsFilePath; }
            set { batteryDetailsFilePath = value; }
        }

        #endregion
        #region dB loss calculator
        private static string masterDetails_JsonFileName = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/MasterData.json";
        public static string MasterDetails_JsonFileName
        {
            get { return masterDetails_JsonFileName; }
            set { masterDetails_JsonFileName = value; }
        }
        
        private static string dBLossDeviceSettingResourceFile = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/dBLoss/dBLossDeviceSetting.json";
        public static string DBLossDeviceSettingResourceFile
        {
            get { return dBLossDeviceSettingResourceFile; }
            set { dBLossDeviceSettingResourceFile = value; }
        }
        #endregion
        private static string panelSuugestionsFilePath = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/PanelSuggestionRules.json";

        public static string PanelSuugestionsFilePath
        {
            get { return panelSuugestionsFilePath; }
            set { panelSuugestionsFilePath = value; }
        }
        
        private static string panelAndDeviceDataJson = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/Battery/PanelAndDeviceData.json";

        public static string PanelAndDeviceDataJson
        {
            get { return panelAndDeviceDataJson; }
            set { panelAndDeviceDataJson = value; }
        }
        /// <summary>
        /// Paths starting with a slash are relative and are appended to the
        /// LocalApplicationData folder through GetAppDataFilePath.
        /// </summary>
        public static readonly string DBModificationfilePath = "/DesignTools/DBModificationDates.json";
        public static readonly string BrandIndexResourceFilePath = "/DesignTools/BrandIndexData.json";

        /// <summary>
        /// {0} is a placeholder the caller fills, for example with string.Format, before the path
        /// can be opened.
        /// </summary>
        private static string configuratorParamResourceFile = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/Configurator/Params_{0}.json";
        public static string ConfiguratorParamResourceFile
        {
            get { return configuratorParamResourceFile; }
            set { configuratorParamResourceFile = value; }
        }

        public static readonly string ToolUsabilityfilePath = "/DesignTools/ToolUsability.json";
        public static readonly string ToolUsabilityMilestonefilePath = "/DesignTools/ToolUsabilityMilestone.json";

        /// <summary>
        /// This is relative like the other /DesignTools paths and takes two placeholders, {0} for a
        /// folder level and {1} in the file name.
        /// </summary>
        public static readonly string BrandInfoResourceFilePath = "/DesignTools/{0}/BrandDetails_{1}.json";

        public static readonly string DeviceSettingFolderPath = "/DesignTools/DeviceSetting";

#nullable enable
        /// <summary>
        /// This path is absolute, and BrandRepository passes it straight to GetJsonData without
        /// going through GetAppDataFilePath.
        /// </summary>
        public static string? BrandNameMasterIndexFilePath { get; set; } = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/BrandNameMaster.json";
        /// <summary>
        /// The initializer reads DeviceSettingFolderPath, which is declared above, so the textual
        /// initialization order gives it a value here.
        /// </summary>
        public static string? DeviceSettingUpdateInfoFilePath { get; set; } = DeviceSettingFolderPath + "/DeviceSettingUpdateInfo.json";
#nullable disable
        /// <summary>
        /// The result is relative to the app-data root, like its folder, and {0} must be filled
        /// before use.
        /// </summary>
        private static string deviceSettingResourceFile = FilePathConstants.DeviceSettingFolderPath + "/DeviceSetting_{0}.json";
        public static string DeviceSettingResourceFile
        {
            get { return deviceSettingResourceFile; }
            set { deviceSettingResourceFile = value; }
        }

        private static string batteryStandardsFilePath = AppDomain.CurrentDomain.BaseDirectory + "JsonDataFiles/Battery/BatteryStandards.json";
        public static string BatteryStandardsFilePath
        {
            get { return batteryStandardsFilePath; }
            set { batteryStandardsFilePath = value; }
        }
    }
}
