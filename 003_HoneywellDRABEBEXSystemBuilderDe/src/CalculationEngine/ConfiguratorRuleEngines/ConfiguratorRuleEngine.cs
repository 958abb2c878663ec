/*
 * Base for rule engines that work out part quantities from a DataTable of configurator parts, with
 * each row looked up by part number. Subclasses supply GetQuantityForPartNumber. The helpers here
 * read fields, split a part's dependent-parts list, write quantities back into the table and count
 * cabinet rows from the selected input parameters. The table is shared mutable state:
 * UpdateQuantity writes into it and later GetFieldValue reads see the new values, so the order in
 * which quantities are computed matters.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines
{
    public abstract class ConfiguratorRuleEngine : IConfiguratorRuleEngine
    {
        protected ConfiguratorCalculationConfig _calculationConfig;
        protected DataTable _configuratorPartsData;
        /// <summary>
        /// Set as a side effect of CheckForCabinetRule and holds the last count it returned.
        /// </summary>
        protected int cabinetRows;
        public ConfiguratorRuleEngine(DataTable configuratorPartsData, ConfiguratorCalculationConfig calculationConfig)
        {            
            _calculationConfig = calculationConfig;
            _configuratorPartsData = configuratorPartsData;
            // Makes the Select filters below, including the like pattern used by subclasses,
            // compare part numbers without regard to case.
            _configuratorPartsData.CaseSensitive = false;
        }

        public abstract int GetQuantityForPartNumber(string partNumber);

        protected T GetFieldValue<T>(string partNumber, string fieldName)
        {
            var defaultValue = default(T);
            // Single quotes are doubled so that a part number containing an apostrophe stays one
            // string literal in the DataTable filter expression.
            string filterExpression = $"({Constants.PARTNO} = '{partNumber?.Replace("'", "''")}')";
            var row = _configuratorPartsData.Select(filterExpression);
            if (row.Length > 0)
            {
                // Only the first matching row is read. With no match the default of T is returned,
                // which is null for string and 0 for int.
                return row[0].Field<T>(fieldName);
            }
            return defaultValue;
        }

        protected int CheckForCabinetRule(string partNumber)
        {
            var dependentParts = GetDependentParts(partNumber);
            int quantity = 0;
            foreach (var part in dependentParts)
            {
                var depQty = GetQuantityForPartNumber(part);
                // Each dependent adds at most one, whatever its quantity. For example, dependents
                // with quantities 3, 0 and 1 count as 2, and with 1 additional cabinet row
                // requested the result is 3.
                quantity = quantity + (depQty > 0 ? 1 : 0);
            }
            int add_Rows = _calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.AdditionalCabinetRows).Value.ToInt32();
            quantity = quantity + add_Rows;

            this.cabinetRows = quantity;

            return quantity;
        }
       
        protected List<string> GetDependentParts(string partNumber)
        {
            try
            {
                string dependentPartNumbers = GetFieldValue<string>(partNumber, Constants.DependentParts);
                // Constants.NotApplicable marks a part with no dependents. The value is split on
                // commas with no trimming, so each entry must match a part number exactly.
                if (dependentPartNumbers != null && dependentPartNumbers != Constants.NotApplicable)
                {
                    return dependentPartNumbers.Split(",").ToList();
                }
                return new List<string>();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        protected void UpdateDependentQuantityPartNumber(string partNumber)
        {
            var dependentParts = GetDependentParts(partNumber);
            if (dependentParts.Any())
            {
                foreach (var part in dependentParts)
                {
                    // Computing a dependent calls back into the subclass, which first refreshes
                    // that part's own dependents. The chain is therefore walked depth first, and
                    // each result is stored in the Quantity column.
                    var depQty = GetQuantityForPartNumber(part);
                    UpdateQuantity(part, depQty);
                }
            }
        }

        protected DataRow GetPartNumberRow(string partNumber)
        {
            string filterExpression = $"({Constants.PARTNO} = '{partNumber?.Replace("'", "''")}')";
            return _configuratorPartsData.Select(filterExpression).FirstOrDefault();
        }

        protected int GetAnnunciatorCount(string inputQuestion)
        {
            // Reads the count for any input question key, not only annunciators.
            return _calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == inputQuestion).Value.ToInt32();
        }

        protected bool UpdateQuantity(string partNumber, int quantity)
        {
            try
            {
                var row = GetPartNumberRow(partNumber);
                // A part number with no row leaves row null. The resulting exception is caught and
                // false is returned, and the table is left unchanged.
                row.SetField<int>(Constants.Quantity, quantity);
                // Commits the edit so the row is no longer marked as modified.
                this._configuratorPartsData.AcceptChanges();
                return true;
            }
            catch(Exception)
            {
                return false;
            }

        }
    }
}
