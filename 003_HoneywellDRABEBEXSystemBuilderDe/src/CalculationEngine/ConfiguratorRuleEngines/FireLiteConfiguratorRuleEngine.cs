/*
 * Works out quantities for one brand's custom-rule parts. The listed part numbers map onto
 * annunciator module types and take their counts from GetAnnunciatorCount, while any other part
 * keeps the Quantity value stored in its row of the table passed at construction.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System.Data;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines
{
    internal class FireLiteConfiguratorRuleEngine : ConfiguratorRuleEngine
    {
        public FireLiteConfiguratorRuleEngine(
            DataTable configuratorPartsData,
            ConfiguratorCalculationConfig calculationConfig) : base(configuratorPartsData, calculationConfig) { }

        public override int GetQuantityForPartNumber(string partNumber)
        {
            int quantity = 0;
            // Runs before the switch for every part number, whichever branch follows.
            UpdateDependentQuantityPartNumber(partNumber);
            switch (partNumber)
            {
                // The two variants of each display annunciator share one count constant, so both
                // resolve to the same quantity.
                case "ANN-80W":
                case "ANN-80":
                    quantity = GetAnnunciatorCount(Constants.CharacterAnnunciator80);
                    break;
                case "ANN-100R":
                case "ANN-100":
                    quantity = GetAnnunciatorCount(Constants.CharacterAnnunciator100);
                    break;
                case "ANN-I/O":
                    quantity = GetAnnunciatorCount(Constants.LEDDriverModule);
                    break;
                case "ANN-RLY":
                    quantity = GetAnnunciatorCount(Constants.RelayModule);
                    break;
                case "ANN-S/PG":
                    quantity = GetAnnunciatorCount(Constants.SerialParallelPrinterModule);
                    break;
                default:
                    // The stored string is converted with CommonHelper.ToInt32, so the row's value
                    // passes through unchanged as an integer.
                    quantity = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
                    break;
            }

            return quantity;
        }

    }
}
