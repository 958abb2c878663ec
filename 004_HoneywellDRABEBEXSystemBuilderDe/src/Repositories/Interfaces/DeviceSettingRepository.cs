/*
 * Loads the design tools' reference data from JSON through IJsonOperations and writes
 * device-setting data and update-info records back. Most getters fetch a JSON string and
 * deserialize it with Newtonsoft.Json into an entity type; GetBatteryRequirements returns the raw
 * string instead. Device-setting paths are built from a resource-file format and the calculator
 * type name, and a test path given to the second constructor takes precedence for the two
 * device-setting readers. GetInputQuestions turns one brand's configurator parameters for a panel
 * into a question tree, led by a generated Loops dropdown.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using static Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Constants;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// DeviceSetting Repository.
    /// </summary>
    public class DeviceSettingRepository : IDeviceSettingRepository
    {
        /// <summary>
        /// Every read and write in this repository goes through this object, including resolving
        /// app-data paths.
        /// </summary>
        private IJsonOperations jsonOperations;

        /// <summary>
        /// The first constructor resolves this path through GetAppDataFilePath, while the second
        /// constructor uses the caller's value as given; both the create and get update-info
        /// methods use it.
        /// </summary>
        private string deviceSettingUpdateInfoFilePath;

        /// <summary>
        /// Stays null under the first constructor, so the device-setting readers use the app-data
        /// path. When it is set, it is used as a format string with the calculator type name as
        /// argument 0.
        /// </summary>
        private string devicesettingTestFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSettingRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">Json operations.</param>
        public DeviceSettingRepository(IJsonOperations jsonOperations)
        {
            this.jsonOperations = jsonOperations;

            // The test path is not assigned here, which leaves the app-data device-setting files
            // in effect.
            deviceSettingUpdateInfoFilePath = jsonOperations.GetAppDataFilePath(FilePathConstants.DeviceSettingUpdateInfoFilePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSettingRepository"/> class.
        /// </summary>
        /// <param name="jsonOperations">Json operations.</param>
        /// <param name="filePath">File path.</param>
        /// <param name="devicSettingUpdateInfoPath">Device Setting UpdateInfo Path.</param>
        public DeviceSettingRepository(IJsonOperations jsonOperations, string filePath, string devicSettingUpdateInfoPath)
        {
            this.jsonOperations = jsonOperations;
            // A non-empty value here redirects GetDBLOSSDeviceSetting and
            // GetVoltageDropDeviceSetting, but not UpdateDeviceSettingData.
            devicesettingTestFilePath = filePath;
            this.deviceSettingUpdateInfoFilePath = devicSettingUpdateInfoPath;
        }

        /// <summary>
        /// Gets the battery requirements.
        /// </summary>
        /// <returns>Battery Requirements.</returns>
        public string GetBatteryRequirements()
        {
            // Unlike the other getters, the JSON is returned unparsed, and interpreting it is left
            // to the caller.
            return jsonOperations.GetJsonData(FilePathConstants.BatteryRequirementsFilePath);
        }

        /// <summary>
        /// Gets the battery details.
        /// </summary>
        /// <returns>Battery Details.</returns>
        public BatteryDetails GetBatteryDetails()
        {
            return JsonConvert.DeserializeObject<BatteryDetails>(jsonOperations.GetJsonData(FilePathConstants.BatteryDetailsFilePath));
        }

        /// <summary>
        /// Gets the battery standards.
        /// </summary>
        /// <returns>Battery Standards.</returns>
        public List<BatteryStandard> GetBatteryStandards()
        {
            return JsonConvert.DeserializeObject<List<BatteryStandard>>(jsonOperations.GetJsonData(FilePathConstants.BatteryStandardsFilePath));
        }

        /// <summary>
        /// Get DB Loss Device Setting Details.
        /// </summary>
        /// <returns>DBLoss Device Setting Entity Details.</returns>
        public DeviceSettings<DBLossDeviceSettingDetails> GetDBLOSSDeviceSetting()
        {
            // The resource-file format gets the dBLoss enum name and is then resolved to a path
            // under app data.
            string deviceSettingFilePath = jsonOperations.GetAppDataFilePath(string.Format(FilePathConstants.DeviceSettingResourceFile, CalculatorType.dBLoss.ToString()));

            // An empty or null test path selects the app-data file. Otherwise, the test path
            // formatted with the calculator name is read, and the result is deserialized as
            // dB-loss settings.
            return JsonConvert.DeserializeObject<DeviceSettings<DBLossDeviceSettingDetails>>(string.IsNullOrEmpty(devicesettingTestFilePath) ? jsonOperations.GetJsonData(string.Format(deviceSettingFilePath, CalculatorType.dBLoss.ToString())) : jsonOperations.GetJsonData(string.Format(devicesettingTestFilePath, CalculatorType.dBLoss.ToString())));
        }

        /// <summary>
        /// Gets the panel suggestion rules.
        /// </summary>
        /// <returns>Panel suggestions Rules.</returns>
        public List<PanelSuggestionRulesEntity> GetPanelSuggestionRules()
        {
            return JsonConvert.DeserializeObject<List<PanelSuggestionRulesEntity>>(jsonOperations.GetJsonData(FilePathConstants.PanelSuugestionsFilePath));
        }

        /// <summary>
        /// Get Wire Master Details.
        /// </summary>
        /// <returns>WireMasterDetails.</returns>
        public WireDetails GetWireMasterDetails()
        {
            return JsonConvert.DeserializeObject<WireDetails>(jsonOperations.GetJsonData(FilePathConstants.MasterDetails_JsonFileName));
        }

        /// <summary>
        /// Get VoltageDrop Device Setting Details.
        /// </summary>
        /// <returns>VoltageDrop Device Setting Entity Details</returns>
        public DeviceSettings<VoltageDropDeviceSettingDetails> GetVoltageDropDeviceSetting()
        {
            // This is the same path construction as the dB-loss reader, using the VoltageDrop enum
            // name, so each calculator type has its own settings file.
            string deviceSettingFilePath = jsonOperations.GetAppDataFilePath(string.Format(FilePathConstants.DeviceSettingResourceFile, CalculatorType.VoltageDrop.ToString()));

            // The test path wins when it is set. Otherwise, this reads the app-data file that
            // UpdateDeviceSettingData writes for CalculatorType.VoltageDrop.
            return JsonConvert.DeserializeObject<DeviceSettings<VoltageDropDeviceSettingDetails>>(string.IsNullOrEmpty(devicesettingTestFilePath) ? jsonOperations.GetJsonData(string.Format(deviceSettingFilePath, CalculatorType.VoltageDrop.ToString())) : jsonOperations.GetJsonData(string.Format(devicesettingTestFilePath, CalculatorType.VoltageDrop.ToString())));
        }

        /// <summary>
        /// Get Input Questions.
        /// </summary>
        /// <param name="Brand">The Brand.</param>
        /// <param name="panel">The Panel.</param>
        /// <returns>List of Input Questions.</returns>
        public List<InputQuestion> GetInputQuestions(string Brand, string panel)
        {
            // The parameter file is chosen per brand, and its Inputs entry is matched to the panel
            // with both sides upper-cased, so "abc" matches "ABC". When there is no match, Find
            // returns null and the method returns an empty list.
            InputParams inputparams = JsonConvert.DeserializeObject<InputParameters>(jsonOperations.GetJsonData(string.Format(FilePathConstants.ConfiguratorParamResourceFile, Brand))).Inputs.Find(x => x.panel.ToUpper() == panel.ToUpper());

            List<InputQuestion> finalQuestions = new List<InputQuestion>();

            if (inputparams != null)
            {
                InputQuestion loopQuestion = new InputQuestion();
                loopQuestion.Values = new List<string>();
                loopQuestion.Label = "Loops";
                loopQuestion.ControlType = "Dropdown";
                loopQuestion.SelectedValue = "1";
                // The loop count comes from loopSupported. For example, "4" gives values "1" to
                // "4" and makes the dropdown visible, while "0" adds no values and hides it,
                // though it is still added first.
                loopQuestion.isVisible = Convert.ToInt32(inputparams.loopSupported) > 0 ? true : false;

                for (int i = 1; i <= Convert.ToInt32(inputparams.loopSupported); i++)
                {
                    loopQuestion.Values.Add(i.ToString());
                }

                finalQuestions.Add(loopQuestion);

                // Each parameter becomes a question in file order, after the Loops question.
                foreach (Parameter parameter in inputparams?.parameters)
                {
                    InputQuestion question = ConvertParametersToQuestions(parameter);

                    finalQuestions.Add(question);
                }
            }

            return finalQuestions;
        }

        /// <summary>
        /// Copies a parameter's display and range fields into a new question, and recurses into
        /// child parameters so the nesting is kept.
        /// </summary>
        private InputQuestion ConvertParametersToQuestions(Parameter item)
        {
            InputQuestion question = new InputQuestion();
            question.Label = item.Label;
            // The question starts visible only for primary parameters. A parent's ParentLabel and
            // ParentValue are copied as well.
            question.isVisible = item.IsPrimary;
            question.SectionOrdering = item.SectionOrdering;
            question.Section = item.Section;
            question.MinValue = item.MinValue;
            question.MaxValue = item.MaxValue;
            question.HasChild = item.HasChild;
            question.ParentLabel = item.ParentLabel;
            question.ParentValue = item.ParentValue;
            question.Values = item.Values;
            question.ControlType = item.ControlType;
            question.SelectedValue = item.SelectedValue;

            // ChildQuestions stays unset when HasChild is false. When it is true, every child, and
            // in turn every grandchild, is converted by the same method, so the depth follows the
            // data.
            if (item.HasChild)
            {
                question.ChildQuestions = new List<InputQuestion>();
                foreach (Parameter childParameter in item.ChildParameters)
                {
                    InputQuestion childQuestion = ConvertParametersToQuestions(childParameter);
                    question.ChildQuestions.Add(childQuestion);
                }
            }

            return question;
        }

        /// <summary>
        /// Create DeviceSetting UpdateInfo.
        /// </summary>
        /// <param name="deviceSettingUpdateInfo">DeviceSetting UpdateInfo Entity Details.</param>
        public void CreateDeviceSettingUpdateInfo(IEnumerable<DeviceSettingUpdateInfo> deviceSettingUpdateInfo)
        {
            // The whole collection is handed to WriteJsonDataToFile at the update-info path, which
            // is the same file GetDevicesettingFileUpdateInfo reads.
            jsonOperations.WriteJsonDataToFile(deviceSettingUpdateInfoFilePath, deviceSettingUpdateInfo);
        }

        /// <summary>
        /// Get DeviceSetting File UpdateInfo.
        /// </summary>
        /// <returns>DeviceSetting UpdateInfoEntity Details.</returns>
        public List<DeviceSettingUpdateInfo> GetDevicesettingFileUpdateInfo()
        {
            // Any exception from reading or deserializing, such as an unreadable file or malformed
            // JSON, is swallowed here.
            try
            {
                return JsonConvert.DeserializeObject<List<DeviceSettingUpdateInfo>>(jsonOperations.GetJsonData(deviceSettingUpdateInfoFilePath));
            }
            catch (Exception)
            {
                // Callers get an empty list instead of an exception when the update-info data
                // cannot be loaded.
                return new List<DeviceSettingUpdateInfo>();
            }
        }

        /// <summary>
        /// Update Device Setting Data.
        /// </summary>
        /// <typeparam name="T">Type of Device Data.</typeparam>
        /// <param name="calculatorType">Type of Calculator.</param>
        /// <param name="updateData">TDeviceSetting Data.</param>
        public void UpdateDeviceSettingData<T>(CalculatorType calculatorType, DeviceSettings<T> updateData)
        {
            // The test-path override is not consulted here, so writes always target the app-data
            // path derived from calculatorType.
            string deviceSettingfilepath = jsonOperations.GetAppDataFilePath(string.Format(FilePathConstants.DeviceSettingResourceFile, calculatorType.ToString()));

            // Written where GetVoltageDropDeviceSetting and GetDBLOSSDeviceSetting read it.
            string defaultdevicesettingfilePath = string.Format(deviceSettingfilepath, calculatorType.ToString());

            // Only calculatorType chooses the file, and the code does not tie T to it. Callers
            // pair them the way the readers expect, for example CalculatorType.VoltageDrop with
            // VoltageDropDeviceSettingDetails.
            jsonOperations.WriteJsonDataToFile(defaultdevicesettingfilePath, updateData);
        }
    }
}
