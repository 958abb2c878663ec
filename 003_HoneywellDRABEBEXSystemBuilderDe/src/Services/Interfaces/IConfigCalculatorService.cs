/*
 * The contract for ConfiguratorCalcService. Unlike most lookups in the battery contract, its
 * results are typed. Calculations take a list of configurations and return a list of results.
 * Saving and reading both use a list wrapped in ExportImportProjectInfo.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Configurator calculator service as the controller calls it.
    /// </summary>
    public interface IConfigCalculatorService
    {
        List<ConfiguratorCalculationResult> ExecuteCalculations(List<ConfiguratorCalculationConfig> configList);
        string ImportConfiguratorInputConfig(ConfiguratorDBConfig config);
        string SaveConfiguratorInputConfig(ExportImportProjectInfo<List<ConfiguratorInputConfig>> config);
        List<PanelOptionsViewModel> GetPanelOptions(int brandId);
        List<InputQuestion> GetInputQuestions(int brandId, string panel);
        ExportImportProjectInfo<List<ConfiguratorInputConfig>> GetConfiguratorInputConfig(string calculationId);
        /// <summary>
        /// The parameter is named calculationId, whereas the matching list methods in the other
        /// contracts take a projectId.
        /// </summary>
        List<CalculationViewModel> GetConfiguratorCalculationList(string calculationId);
        /// <summary>
        /// Deletes by the calculationId and serialNo pair that the other calculators also use.
        /// </summary>
        void DeleteCalculation(string calculationId, string serialNo);
    }
}
