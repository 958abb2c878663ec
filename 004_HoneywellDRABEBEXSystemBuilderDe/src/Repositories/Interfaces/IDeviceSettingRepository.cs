using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// IDeviceSettingRepository
    /// </summary>
    public interface IDeviceSettingRepository
    {
        /// <summary>
        /// Batteries the requirements
        /// </summary>
        /// <returns></returns>
        string GetBatteryRequirements();

        /// <summary>
        /// Gets the battery details.
        /// </summary>
        /// <returns>BatteryDetails.</returns>
        BatteryDetails GetBatteryDetails();

        /// <summary>
        /// Gets the DB loss device setting.
        /// </summary>
        /// <returns>DeviceSettings&lt;DBLossDeviceSettingDetails&gt;.</returns>
        DeviceSettings<DBLossDeviceSettingDetails> GetDBLOSSDeviceSetting();

        /// <summary>
        /// Gets the panel suggestion rules.
        /// </summary>
        /// <returns>List&lt;PanelSuggestionRulesEntity&gt;.</returns>
        List<PanelSuggestionRulesEntity> GetPanelSuggestionRules();

        /// <summary>
        /// Gets the Voltage drop device setting.
        /// </summary>
        /// <returns>DeviceSettings&lt;VoltageDropDeviceSettingDetails&gt;.</returns>
        DeviceSettings<VoltageDropDeviceSettingDetails> GetVoltageDropDeviceSetting();

        /// <summary>
        /// Gets the wires details.
        /// </summary>
        /// <returns>WireDetails.</returns>
        WireDetails GetWireMasterDetails();

        /// <summary>
        /// Gets the input questions.
        /// </summary>
        /// <param name="Brand">The brand.</param>
        /// <param name="panel">The panel.</param>
        /// <returns>List&lt;InputQuestion&gt;.</returns>
        List<InputQuestion> GetInputQuestions(string Brand, string panel);

        /// <summary>
        /// Creating DeviceSettingUpdateInfo
        /// </summary>
        /// <param name="deviceSettingUpdateInfo">The device setting update information.</param>
        void CreateDeviceSettingUpdateInfo(IEnumerable<DeviceSettingUpdateInfo> deviceSettingUpdateInfo);

        /// <summary>
        /// Reads the local device setting file update information.
        /// </summary>
        /// <returns>List&lt;DeviceSettingUpdateInfo&gt;.</returns>
        List<DeviceSettingUpdateInfo> GetDevicesettingFileUpdateInfo();

        /// <summary>
        /// update LiteDB Update
        /// </summary>
        /// <param name="calculatorType"></param>
        /// <param name="updateData"></param>
        void UpdateDeviceSettingData<T>(CalculatorType calculatorType, DeviceSettings<T> updateData);

        /// <summary>
        /// Gets the battery standards used by the battery calculator. This is the only member of
        /// this interface that has no documentation comment, so callers have nothing else to go on.
        /// Nothing shown states the order of the returned list or whether it can be empty. An
        /// implementation therefore needs its own checks before depending on either. The
        /// CalculatorType passed to UpdateDeviceSettingData decides which stored setting gets
        /// replaced. The type argument T has to match the details type read back for that
        /// calculator, such as DBLossDeviceSettingDetails or VoltageDropDeviceSettingDetails.
        /// </summary>
        List<BatteryStandard> GetBatteryStandards();
    }
}
