/*
 * Gamewell FCI rule engine that maps part numbers to quantities. Some parts are sized from the
 * user's input counts, and the cabinet parts depend on the cabinet-row count. The 3-pack filler
 * fills the remaining slots of the cabinet found in the table, and every other part keeps the
 * Quantity already stored in its row. Every call first recomputes and stores the quantities of the
 * part's dependents, so calls recurse through the dependent-parts lists in the shared table.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines
{
    [ExcludeFromCodeCoverage]
    public class GamewellFCIConfiguratorRuleEngine : ConfiguratorRuleEngine
    {
        public GamewellFCIConfiguratorRuleEngine(DataTable configuratorPartsData, ConfiguratorCalculationConfig calculationConfig) : base(configuratorPartsData, calculationConfig)
        {            
        }

        public override int GetQuantityForPartNumber(string partNumber)
        {
            int quantity = 0;
            // Runs before the switch so that rules reading the dependents' stored quantities see
            // current values.
            UpdateDependentQuantityPartNumber(partNumber);
            switch (partNumber)
            {
                case "1100-0455":
                    // Rounds up to whole units of 16: for example, 20 buttons gives ceiling(1.25)
                    // = 2.
                    quantity = (int)Math.Ceiling(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfACMButtons).Value.ToInt32() / 16.0);
                    break;

                case "1100-0503":
                    quantity = (int)Math.Ceiling(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfLEDs).Value.ToInt32() / 16.0);
                    break;

                case "1100-0456":
                case "AM-50-70":
                    quantity = (int)Math.Ceiling(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfWatts).Value.ToInt32() / 50.0);
                    // The result is capped at 3: for example, 170 watts gives ceiling(3.4) = 4,
                    // which is clamped to 3.
                    quantity = quantity > 3 ? 3 : quantity;
                    break;

                case "E3BB-BB":
                case "E3BB-RB":
                    // These parts get 1 only when exactly one cabinet row is counted; the next
                    // pair needs exactly two.
                    quantity = CheckForCabinetRule(partNumber) == 1 ? 1 : 0;
                    break;

                case "E3ID2-C":
                case "E3ID3-C":
                    quantity = CheckForCabinetRule(partNumber) == 2 ? 1 : 0;
                    break;

                case "1100-0450":
                    quantity = Check3pkFiller(partNumber);
                    break;


                default:
                    quantity = this.GetFieldValue<string>(partNumber, Constants.Quantity).ToInt32();
                    break;
            }
            return quantity;
        }

        private int Check3pkFiller(string partNumber)
        {
            var dependentParts = GetDependentParts(partNumber);
            int dependentQty = 0;
            // Takes the first row whose part number starts with E3ID. Because the table is
            // case-insensitive, lower-case part numbers match too.
            string filterExpression = $"({Constants.PARTNO} like '{"E3ID%"}')";
            var cabinetData = _configuratorPartsData.Select(filterExpression).FirstOrDefault();

            var lookupQty = 0;
            if (cabinetData == null)
            {
                return lookupQty;
            }

            // Gives the slot count of the cabinet found; any part number not listed here gives 0.
            switch (cabinetData.Field<string>(Constants.partNoColumn))
            {
                case "E3ID2-B":
                    lookupQty = 1;
                    break;
                case "E3ID2-C":
                    lookupQty = 5;
                    break;
                case "E3ID2-D":
                    lookupQty = 11;
                    break;
                case "E3ID3-C":
                    lookupQty = 7;
                    break;
                case "E3ID3-D":
                    lookupQty = 13;
                    break;
                default:
                    lookupQty = 0;
                    break;
            }

            if (dependentParts.Any())
            {
                foreach (var part in dependentParts)
                {
                    // Dependents' quantities are summed as slots already filled, and each one is
                    // also written back to the table.
                    var depQty = GetQuantityForPartNumber(part);
                    dependentQty = dependentQty + depQty;
                    UpdateQuantity(part, depQty);
                }
            }

            // Remaining slots are packed three at a time, rounding up. For example, E3ID2-C gives
            // 5, and dependents totalling 1 leave 4 slots, so the result is ceiling(1.33) = 2.
            var filler3PkQty = (int)Math.Ceiling((lookupQty - dependentQty) / 3.0);
            return filler3PkQty;
        }
    }
}
