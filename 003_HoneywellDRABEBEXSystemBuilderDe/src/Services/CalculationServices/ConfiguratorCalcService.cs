/*
 * Runs configurator calculations and imports, saves, reads and deletes configurator input configs.
 * Each config in a batch is run through a calculation strategy that shares this service's crud
 * operations instance. Before an import, the service gives each imported item a serial number. The
 * remaining methods pass their arguments straight to the crud layer and return its results
 * unchanged.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{
    public class ConfiguratorCalcService : IConfigCalculatorService
    {
        private readonly IConfiguratorCalcCrudOperations configuratorCalcCrudOperations;
        private readonly IBaseCalculationStrategy calculationStrategy;
        private readonly ICommonCrudOperations _commonCrudOperations;
        private readonly ILogger logger;
        private readonly ICommonService commonService;

        public ConfiguratorCalcService(IConfiguratorCalcCrudOperations configuratorCalcCrudOperations, ILogger logger, ICommonCrudOperations commonCrudOperations, ICommonService commonService)
        {
            this.configuratorCalcCrudOperations = configuratorCalcCrudOperations;
            // The strategy is built here rather than injected, so it always works against the same
            // crud operations object the service uses.
            this.calculationStrategy = new ConfiguratorCalculationStrategy(this.configuratorCalcCrudOperations);
            _commonCrudOperations = commonCrudOperations;
            this.commonService = commonService;
            this.logger = logger;
        }

        /// <summary>
        /// Returns one entry per input config, in input order, so callers can pair results with
        /// inputs by position. If the strategy returns something that is not a
        /// ConfiguratorCalculationResult, the `as` cast yields null and that null is added to the
        /// list.
        /// </summary>
        public List<ConfiguratorCalculationResult> ExecuteCalculations(List<ConfiguratorCalculationConfig> configList)
        {
            List<ConfiguratorCalculationResult> result = new List<ConfiguratorCalculationResult>();
            foreach (var item in configList)
            {
                ConfiguratorCalculationResult calculationResult = null;
                try
                {
                    calculationResult = calculationStrategy.ExecuteCalculation(item) as ConfiguratorCalculationResult;
                }
                catch (Exception exp)
                {
                    // Only the stack trace is logged, not the exception message, and the batch
                    // then continues with the next config.
                    logger.Error("Error occured while Calculation. Excetion " + exp.StackTrace, 49, "ExecuteCalculations");
                    // A failed calculation still yields a result that carries only the config's
                    // Id, panel variant name and serial number. This keeps the output aligned with
                    // the input and lets the caller see which entry failed.
                    calculationResult = new ConfiguratorCalculationResult();
                    calculationResult.Id = item.Id;
                    calculationResult.PanelVariantUniqueName = item.panelVariantUniqueName;
                    calculationResult.SerialNo = item.SerialNo;
                }
                result.Add(calculationResult);
            }

            return result;
        }

        public string ImportConfiguratorInputConfig(ConfiguratorDBConfig config)
        {
            var checkserialNumberList = new List<int>();
            // A fresh GUID replaces any incoming Id, so importing the same config twice produces
            // two distinct records.
            config.Id = Guid.NewGuid().ToString();
            foreach(var item in config.configuratorImportConfigs)
            {
                // Asks for one serial number per item and passes the numbers already assigned in
                // this loop, so no two items in one import share a number. For example, with three
                // items, the second request excludes the first item's number and the third
                // excludes both.
                var checkSerialNumberResult = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.Configurator, config.ProjectId, config.Id, checkserialNumberList, 1);
                // The assigned number is converted to int here only so it can go into the
                // exclusion list used by the next iteration.
                checkserialNumberList.Add(CommonHelper.ToInt32(checkSerialNumberResult[0]));
                item.SerialNo = checkSerialNumberResult[0];
            }
            return configuratorCalcCrudOperations.ImportConfiguratorInputConfig(config);
        }

        public string SaveConfiguratorInputConfig(ExportImportProjectInfo<List<ConfiguratorInputConfig>> config)
        {
            // The crud layer's return value is serialized to a JSON string for the caller.
            var result = configuratorCalcCrudOperations.SaveConfiguratorInputConfig(config);
            return JsonConvert.SerializeObject(result);
        }

        public List<PanelOptionsViewModel> GetPanelOptions(int brandId)
        {
            return configuratorCalcCrudOperations.GetPanelOptions(brandId);
        }

        public List<InputQuestion> GetInputQuestions(int brandId, string panel)
        {
            return configuratorCalcCrudOperations.GetInputQuestions(brandId, panel);
        }

        public ExportImportProjectInfo<List<ConfiguratorInputConfig>> GetConfiguratorInputConfig(string calculationId)
        {
            return configuratorCalcCrudOperations.GetConfiguratorInputConfig(calculationId);
        }

        public List<CalculationViewModel> GetConfiguratorCalculationList(string calculationId)
        {
            return configuratorCalcCrudOperations.GetConfiguratorCalculationList(calculationId);
        }

        /// <summary>
        /// Both the calculation id and the serial number are passed on, and the crud layer decides
        /// which records are removed.
        /// </summary>
        public void DeleteCalculation(string calculationId, string serialNo)
        {
            configuratorCalcCrudOperations.DeleteCalculation(calculationId, serialNo);
        }

    }
}
