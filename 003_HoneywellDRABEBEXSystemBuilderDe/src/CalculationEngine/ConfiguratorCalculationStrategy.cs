/*
 * Turns a configurator request into a numbered list of parts with quantities. The panel's parts
 * table for the brand is loaded through the CRUD operations and filtered with a DataTable
 * expression built from the selected input parameters. A brand-specific rule engine then
 * recomputes the quantity of rows flagged as custom rule. Rows left with a positive quantity
 * become part details, which ExecuteCalculation copies into result view models along with the
 * request's identifying fields. The rule engine field is replaced on every extraction.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    public class ConfiguratorCalculationStrategy : IBaseCalculationStrategy
    {
        private readonly IConfiguratorCalcCrudOperations configuratorCalcCrudOperations;
        /// <summary>
        /// Set by ExtractDataRowsForInputConfig on each call, so it only reflects the most recent
        /// calculation.
        /// </summary>
        private IConfiguratorRuleEngine RuleEngine;

        public ConfiguratorCalculationStrategy(
            IConfiguratorCalcCrudOperations configuratorCalcCrudOperations)
        {
            this.configuratorCalcCrudOperations = configuratorCalcCrudOperations;
        }

        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            ConfiguratorCalculationResult configuratorCalculationResult = new ConfiguratorCalculationResult();
            // Any other config type gets back an empty result with default field values.
            if (inputConfig is ConfiguratorCalculationConfig configuratorCalculationConfig)
            { 
                List<ConfiguratorPartDetails> inputRows = ExtractDataRowsForInputConfig(configuratorCalculationConfig);
                configuratorCalculationResult.Id = configuratorCalculationConfig.Id;
                configuratorCalculationResult.SerialNo = configuratorCalculationConfig.SerialNo;
                configuratorCalculationResult.PanelVariantUniqueName = configuratorCalculationConfig.panelVariantUniqueName;
                configuratorCalculationResult.BrandId = CommonHelper.ToInt32(configuratorCalculationConfig.BrandId);
                configuratorCalculationResult.BrandName = configuratorCalculationConfig.BrandName;
                configuratorCalculationResult.PanelVariantId = configuratorCalculationConfig.PanelVariantId;
                configuratorCalculationResult.PanelVariantName = configuratorCalculationConfig.PanelVariantName;

                List<ConfiguratorResultViewModel> partNumberResults = new List<ConfiguratorResultViewModel>();
                // Result ids are 1-based strings in the order of the extracted rows, so three
                // parts get "1", "2" and "3".
                int id = 1;
                foreach (ConfiguratorPartDetails rec in inputRows)
                {
                    partNumberResults.Add(new ConfiguratorResultViewModel()
                    {
                        Id = (id++).ToString(),
                        PartNumber = rec.PartNumber,
                        Quantity = rec.Quantity,
                        InstallSheetUrl = rec.InstallSheetUrl,
                        DataSheetUrl = rec.DataSheetUrl,
                        Description = rec.Description?.Trim().ToUpper(),
                    });
                }
                configuratorCalculationResult.PartNumberResult = partNumberResults;

            }
            return configuratorCalculationResult;
        }

        private List<ConfiguratorPartDetails> ExtractDataRowsForInputConfig(ConfiguratorCalculationConfig configuratorCalculationConfig)
        {
            List<ConfiguratorPartDetails> partDetailsList = new List<ConfiguratorPartDetails>();
            int brandId = CommonHelper.ToInt32(configuratorCalculationConfig.BrandId);
            ConfiguratorPanel configuratorPanel = configuratorCalcCrudOperations.GetPanelData(brandId, configuratorCalculationConfig.PanelVariantName);

            string filterExpression = string.Empty;
            // AND binds tighter than OR in DataTable expressions, so a row matches if it is a
            // default row, or if every parameter column equals the selected value or the
            // not-applicable marker.
            filterExpression += $"({Constants.Default} = '{Constants.YES}') OR ";
            List<KeyValuePair<string, string>> inputParameters = configuratorCalculationConfig.SelectedInputParameters;

            // Captured once so that only the last parameter's expression goes without a trailing
            // AND.
            int size = inputParameters.Count;
            for (int i = 0; i < inputParameters.Count; i++)
            {
                KeyValuePair<string,string> input = inputParameters[i];
                // For two specific brand and panel combinations, the LED count key is swapped for
                // the ACM LED column at the same position, so the filter tests that column
                // instead. The swap is made in the config's own list, so it remains after the
                // call.
                if (((configuratorCalculationConfig.BrandId == "1" && 
                        configuratorCalculationConfig.BrandName == "Notifier UL" && 
                            configuratorCalculationConfig.PanelVariantName == "Inspire N16") ||
                (configuratorCalculationConfig.BrandId == "10" &&
                            configuratorCalculationConfig.BrandName == "Honeywell UL" && 
                                    configuratorCalculationConfig.PanelVariantName == "XLS-4000")) 
                                        && input.Key == Constants.NoOfLEDs)
                {
                    inputParameters.Remove(input);
                    inputParameters.Insert(i, new KeyValuePair<string,string>(Constants.NoOfLEDsACM, input.Value));
                    input = inputParameters[i];
                }
                // Doubling single quotes keeps a value such as o'k a single literal, 'o''k',
                // inside the expression.
                string inputValue = input.Value?.Replace("'", "''");
                // For key A and value x this gives ([A] = 'x' OR [A] = '<not applicable>'), so
                // parts marked not applicable for A pass whatever was selected.
                string parameterExpression = $"([{input.Key}] = '{inputValue}' OR [{input.Key}] = '{Constants.NotApplicable}') ";
                if (i != size - 1)
                {
                    filterExpression = filterExpression + parameterExpression + " AND ";
                }
                else
                {
                    filterExpression += parameterExpression;
                }
            }

            // Makes string comparisons in the filter ignore case, so a column value of 'yes' still
            // matches the YES constant.
            configuratorPanel.ConfiguratorParts.CaseSensitive = false;
            // When no row matches the filter an empty clone of the parts table is used, because
            // CopyToDataTable rejects an empty sequence. The copy is a separate table, so quantities
            // rewritten below never touch the panel's stored parts.
            List<DataRow> matchedRows = configuratorPanel.ConfiguratorParts.Select(filterExpression).ToList();
            DataTable dataTable = matchedRows.Count > 0 ? matchedRows.CopyToDataTable() : configuratorPanel.ConfiguratorParts.Clone();
            string customCalcFilter = $"([{Constants.CustomRule}] = '{Constants.YES}' ) ";
            // Only rows in the filtered copy that are flagged for a custom rule have their
            // quantity recomputed.
            List<DataRow> customCalulatedRows = dataTable.Select(customCalcFilter).ToList();   

            // The engine is given the filtered copy, not the full parts table.
            RuleEngine = GetRuleEngineForBrand(brandId, dataTable, configuratorCalculationConfig);
            foreach (DataRow rule in customCalulatedRows)
            {
                string part = rule[Constants.partNoColumn].ToString();
                int quantity = RuleEngine.GetQuantityForPartNumber(part);
                // Written back as a string into the copied row, so the loop below reads rule-based
                // and stored quantities the same way.
                rule.SetField<string>(Constants.Quantity, quantity.ToString());
            }

            foreach (DataRow row in dataTable.AsEnumerable())
            {
                // Rows whose quantity is zero or negative, including those a rule engine set to
                // zero, are left out of the result.
                if (CommonHelper.ToInt32(row[Constants.Quantity].ToString()) > 0)
                {
                    ConfiguratorPartDetails partDetails = new ConfiguratorPartDetails();
                    partDetails.PartNumber = row[Constants.partNoColumn].ToString();
                    partDetails.Quantity = CommonHelper.ToInt32(row[Constants.Quantity].ToString());
                    partDetails.CurrentDrawn = row?[Constants.CurrentDrawn]?.ToString();
                    partDetails.DataSheetUrl = row?[Constants.DataSheet]?.ToString();
                    partDetails.InstallSheetUrl = row?[Constants.InstallSheet]?.ToString();
                    // Descriptions are trimmed and upper-cased here, and again when the view
                    // models are built.
                    partDetails.Description = row?[Constants.Description]?.ToString().Trim().ToUpper();
                    partDetailsList.Add(partDetails);
                }
            }

            return partDetailsList;
        }

        /// <summary>
        /// Maps the numeric brand id onto the Brands enumeration. Each engine wraps the given parts
        /// table and config, and an id outside the four listed brands yields null.
        /// </summary>
        private IConfiguratorRuleEngine GetRuleEngineForBrand(int brandId, DataTable configPartsTable, ConfiguratorCalculationConfig configuratorCalculationConfig)
        {
            IConfiguratorRuleEngine ruleEngine;
            switch (brandId)
            {
                case (int)Brands.Notifier:
                    ruleEngine = new NotifierConfiguratorRuleEngine(configPartsTable, configuratorCalculationConfig);
                    break;
                case (int)Brands.FireLite:
                    ruleEngine = new FireLiteConfiguratorRuleEngine(configPartsTable, configuratorCalculationConfig);
                    break;
                case (int)Brands.Gamewell:
                    ruleEngine = new GamewellFCIConfiguratorRuleEngine(configPartsTable, configuratorCalculationConfig);
                    break;
                case (int)Brands.Honeywell:
                    ruleEngine = new HoneywellConfiguratorRuleEngine(configPartsTable, configuratorCalculationConfig);
                    break;
                default:
                    ruleEngine = null;
                    break;
            }
            return ruleEngine;
        }
        
        private List<string> GetDependentParts(DataRow row)
        {
            string dependentParts = row.Field<string>(Constants.DependentParts);
            if(dependentParts != null && dependentParts != Constants.NotApplicable)
            {
                return dependentParts.Split(",").ToList();
            }
            return new List<string>();
        }

    }
}
