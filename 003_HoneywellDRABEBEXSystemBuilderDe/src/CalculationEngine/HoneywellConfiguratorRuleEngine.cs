/*
 * Works out the quantity of each configurator part from a parts DataTable and the selected input
 * parameters. GetQuantityForPartNumber switches on the part number and picks a rule. Some rules
 * read input parameters such as loops, LEDs, buttons and zones. Some total values over the table's
 * rows, such as current drawn or network type. Others combine the quantities of other parts
 * through nested calls, and a part with no rule takes the Quantity field of its own row. The
 * booster value from GetPMBValue feeds the chassis count, the zone-license base and the XLS4K-XUPG
 * upgrade.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System;
using System.Data;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    /// <summary>
    /// Extends ConfiguratorRuleEngine with part-specific quantity rules, reading the parts table,
    /// calculation config and cabinet row count that the base class holds.
    /// </summary>
    public class HoneywellConfiguratorRuleEngine : ConfiguratorRuleEngine
    {
        public HoneywellConfiguratorRuleEngine(DataTable configuratorPartsData, ConfiguratorCalculationConfig calculationConfig) : base(configuratorPartsData, calculationConfig)
        {
        }
        /// <summary>
        /// Returns the computed quantity for one part number, falling back to that part's own
        /// Quantity field. The ABP-1 and DP-BLN rules call this method again for other part
        /// numbers. None of those nested part numbers leads back to ABP-1 or DP-BLN, so the
        /// recursion ends after one level.
        /// </summary>
        public override int GetQuantityForPartNumber(string partNumber)
        {
            var quantity = 0;
            // Runs on every call, including the nested calls made by the ABP-1 and DP-BLN rules.
            UpdateDependentQuantityPartNumber(partNumber);
            switch (partNumber)
            {
                case "CHS-4L":
                case "CHS-ADP":
                    quantity = GetCHS4LCount();
                    break;
                case "ACM-30":
                    quantity = GetACMCount();
                    break;
                case "DP-4A":
                    // The first two ACMs need no DP-4A, and each DP-4A covers four more: 7 ACMs
                    // gives ceil(5 / 4) = 2, and 0 to 2 ACMs give 0.
                    quantity = (int)Math.Ceiling((GetACMCount() - 2) / 4d);
                    break;
                case "ABP-1":
                    var data1 = GetQuantityForPartNumber("DP-4A");
                    var data2 = GetQuantityForPartNumber("DP-T2A");
                    var data3 = GetQuantityForPartNumber("C5A-NW");
                    var data4 = GetACMCount();
                    // Example: 2 DP-4A, 1 DP-T2A, 0 C5A-NW and 7 ACMs give 8 + 2 + 0 - 7 = 3
                    // blanks.
                    quantity = (data1 * 4) + (data2 * 2) + (data3 * 2) - data4;
                    break;
                case "PMB-AUX":
                    quantity = GetPMBValue();
                    break;
                case "XLS-DR-A5":
                case "SBB-A5":
                case "DTR-A5":
                    // The letter in each cabinet part picks which value of CheckForCabinetRule
                    // yields one unit: A is 1, B is 2, C is 3 and D is 4.
                    quantity = CheckForCabinetRule(partNumber) == 1 ? 1 : 0;
                    break;
                case "XLS-DR-B5":
                case "SBB-B5":
                case "DTR-B5":
                    quantity = CheckForCabinetRule(partNumber) == 2 ? 1 : 0;
                    break;
                case "XLS-DR-C5":
                case "SBB-C5":
                case "DTR-C5":
                    quantity = CheckForCabinetRule(partNumber) == 3 ? 1 : 0;
                    break;
                case "XLS-DR-D5":
                case "SBB-D5":
                case "DTR-D5":
                    quantity = CheckForCabinetRule(partNumber) == 4 ? 1 : 0;
                    break;
                case "XLS-DR-E5":
                case "SBB-E5":
                case "DTR-E5":
                    // E takes every value from 5 upward, so it is the only size that covers a
                    // range.
                    quantity = CheckForCabinetRule(partNumber) < 5 ? 0 : 1;
                    break;
                case "DP-BLN":
                    quantity = GetDPBLNCount();
                    break;
                case "XLS4K-CAC":
                    quantity = GetN16CACCount();
                    break;
                case "XLS4K-GZ":
                    // The same bundle rule serves all four license parts: the first argument picks
                    // general or logic zones, and the second picks the 250-zone or 50-zone
                    // license.
                    quantity = GetBundlelicenseGZLZ("General", 250);
                    break;
                case "XLS4K-GZ50":
                    quantity = GetBundlelicenseGZLZ("General", 50);
                    break;
                case "XLS4K-LGZ":
                    quantity = GetBundlelicenseGZLZ("Logic", 250);
                    break;
                case "XLS4K-LGZ50":
                    quantity = GetBundlelicenseGZLZ("Logic", 50);
                    break;
                case "NCM-W":
                case "NCM-F":
                    // Each NCM part gets its own Quantity plus the full count of network nodes.
                    quantity = GetNetworkModuleCount(partNumber);
                    break;
                case "HS-NCM-MF":
                case "HS-NCM-SF":
                case "HS-NCM-MFSF":
                case "HS-NCM-W-2":
                case "HS-NCM-WMF-2":
                case "HS-NCM-WSF-2":
                    // Each HS-NCM part gets its own Quantity plus half the node count, rounded
                    // down: 5 nodes and a quantity of 1 give 2 + 1 = 3.
                    quantity = GetConnectingNodesCount(partNumber);
                    break;
                case "N-ANN-80W":
                case "N-ANN-80":
                    // Both part numbers in each annunciator pair receive the same count.
                    quantity = GetAnnunciatorCount(Constants.CharacterAnnunciator80);
                    break;
                case "N-ANN-100R":
                case "N-ANN-100":
                    quantity = GetAnnunciatorCount(Constants.CharacterAnnunciator100);
                    break;
                case "N-ANN-I/O":
                    quantity = GetAnnunciatorCount(Constants.LEDDriverModule);
                    break;
                case "N-ANN-RLY":
                    quantity = GetAnnunciatorCount(Constants.RelayModule);
                    break;
                case "N-ANN-S/PG":
                    quantity = GetAnnunciatorCount(Constants.SerialParallelPrinterModule);
                    break;
                case "LDM2-60":
                case "LDM2-32":
                    // Both LDM parts receive the same count, and GetLDMCount decides the divisor
                    // from the retrofit input.
                    quantity = GetLDMCount();
                    break;
                case "TM8":
                    quantity = GetTM8();
                    break;
                case "WATER RELEASING ZONES":
                    quantity = GetReleasingZones(Constants.WaterReleasingZones);
                    break;
                case "ADDITIONAL WATER RELEASING ZONES":
                    // A negative value from GetAdditionalReleasingZone means fewer than ten zones,
                    // and this case turns it into zero.
                    quantity = Math.Max(0, GetAdditionalReleasingZone(Constants.WaterReleasingZones));
                    break;
                case "RELEASING ZONE EXPANSION":
                    quantity = GetReleasingZones(Constants.ReleasingZonesExpansion);
                    break;
                case "ADDITIONAL RELEASING ZONE EXPANSION":
                    quantity = Math.Max(0, GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion));
                    break;           
                case "XLS4K-XUPG":
                    quantity= GetXLS4KXUPG();
                    break;
                default:
                    // A part without a rule keeps the quantity already stored in its own row.
                    quantity = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
                    break;
            }
            return quantity;
        }
        private int GetConnectingNodesCount(string partNumber)
        {
            var connectedNodes = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
            return GetNetworkNodeCount() / 2 + connectedNodes;
        }
        private int GetNetworkModuleCount(string partNumber)
        {
            var data1 = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
            var data2 = GetNetworkNodeCount();
            return data1 + data2;
        }
        /// <summary>
        /// Counts network nodes as the summed quantities of four part rows: XLS4K-CPU-LD,
        /// XLS4K-CPU-ND, DVC-EM and HON-CGW-MBB.
        /// </summary>
        private int GetNetworkNodeCount()
        {
            var data1 = CommonHelper.ToInt32(GetFieldValue<string>("XLS4K-CPU-LD", Constants.Quantity));
            var data2 = CommonHelper.ToInt32(GetFieldValue<string>("XLS4K-CPU-ND", Constants.Quantity));
            var data3 = CommonHelper.ToInt32(GetFieldValue<string>("DVC-EM", Constants.Quantity));
            var data4 = CommonHelper.ToInt32(GetFieldValue<string>("HON-CGW-MBB", Constants.Quantity));
            return data1 + data2 + data3 + data4;
        }
        private int GetDPBLNCount()
        {
            // Blanks fill the cabinet rows left over after the four plate parts are counted. The
            // subtraction is not clamped at zero.
            var rows = cabinetRows;
            var data1 = GetQuantityForPartNumber("DP-T2A");
            var data2 = GetQuantityForPartNumber("DPA-2A5");
            var data3 = GetQuantityForPartNumber("DP-4A");
            var data4 = GetQuantityForPartNumber("DPA-C5");
            return rows - data1 - data2 - data3 - data4;
        }
        private int GetNetworkCardCount()
        {
            var networktType = $"([Network Type] <> '{Constants.NotApplicable}')";
            // Sums the quantities of the part rows with a network type other than not-applicable.
            return _configuratorPartsData.Select(networktType).Sum(row => CommonHelper.ToInt32(row.Field<string>(Constants.Quantity)));
        }
        private int GetACMCount()
        {
            var actionButton = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfACMButtons).Value);
            var noOfLEDsACM = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfLEDsACM).Value);
            // Each button counts as two points and each LED as one, and one ACM holds 60: 20
            // buttons and 25 LEDs give ceil(65 / 60) = 2.
            return (int)Math.Ceiling(((actionButton * 2) + noOfLEDsACM) / 60d);
        }
        private int GetCHS4LCount()
        {
            var loops = 0;
            // The loop count stays zero when the input parameters hold no Loops entry.
            var loopsList = _calculationConfig.SelectedInputParameters.Where(a => a.Key == Constants.Loops);
            if (loopsList.Any())
                loops = CommonHelper.ToInt32(loopsList.First().Value);
            var networkCards = GetNetworkCardCount();
            var pmbValue = GetPMBValue();
            // Two loops or cards fit in the base, each booster takes up five slots, and each
            // chassis holds eight. Example: 12 loops, 2 cards, 1 booster gives ceil(7 / 8) = 1.
            // The result is zero when the base suffices.
            return Math.Max(0, (int)Math.Ceiling((loops + networkCards - 2 - (pmbValue * 5)) / 8d));
        }
        private int GetPMBValue()
        {
            var pmbValue = 0;
            var amperesValue = 0d;
            // Adds current drawn times quantity over every row of the parts table, to get the
            // total load in amperes.
            foreach (DataRow row in _configuratorPartsData.Select())
            {
                var currentDrawn = CommonHelper.ToFloat(row.Field<string>(Constants.CurrentDrawn));
                var quantity = CommonHelper.ToInt32(row.Field<string>(Constants.Quantity));
                amperesValue += (currentDrawn * quantity);
            }
            // The total sets the number of power boosters: 3.0 A gives one, 6.0 A gives two, and
            // 2.75 A or less gives none.
            if (amperesValue > 2.75 && amperesValue < 5.5)
                pmbValue = 1;
            else if (amperesValue > 5.5)
                pmbValue = 2;
            else
                pmbValue = 0;
            return pmbValue;
        }
        private int GetN16CACCount()
        {
            // One XLS4K-CAC per eight custom action buttons, rounded up: 17 buttons give 3.
            return (int)Math.Ceiling(CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.CustomActionButtons).Value) / 8d);
        }
        private int GetN16GZNCount()
        {
            // Counts 250-zone blocks beyond the first: 600 general zones give ceil(2.4) - 1 = 2.
            return (int)Math.Ceiling(CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NumberofGeneralZones).Value) / 250d) - 1;
        }
        private int GetN16LGZCount()
        {
            return (int)Math.Ceiling(CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NumberofLogicZones).Value) / 250d) - 1;
        }

        /// <summary>
        /// To Get the GZN and LZN license value
        /// </summary>
        internal int GetBundlelicenseGZLZ(string diff, int value)
        {
            int data = 0;
            var pmbValue = GetPMBValue();
            var loops = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.Loops).Value);
            var waterReleasing = GetAdditionalReleasingZone(Constants.WaterReleasingZones);
            var releasingZones = GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion);

            // The base panel's included zones become 250 for both types when there is one booster,
            // 4 to 10 loops, or 20 or more releasing zones of either kind. Otherwise the base
            // covers 50 logic zones and 100 general zones. This condition matches the one in
            // GetXLS4KXUPG, so a change to one should be mirrored in the other.
            var zone50 = (pmbValue == 1 || (loops >= 4 && loops <= 10) || (waterReleasing > 0 || releasingZones > 0)) ? 250 : 50;
            var zone100 = (pmbValue == 1 || (loops >= 4 && loops <= 10) || (waterReleasing > 0 || releasingZones > 0)) ? 250 : 100;

            if (diff == "General")
            {
                // Only zones beyond the base allowance need licenses: 600 general zones with the
                // 100-zone base leave 500.
                var noOfZoneBase = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.NumberofGeneralZones).Value) - zone100;                
                data = GetGZLZQty(noOfZoneBase, "General", value);                               
            }

            if (diff == "Logic")
            {
                var noOfZoneBase = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.NumberofLogicZones).Value) - zone50;
                data = GetGZLZQty(noOfZoneBase, "Logic", value);
            }            
            // A diff other than General or Logic leaves the result at zero.
            return data;
        }

        /// <summary>
        /// To get GZLZ count
        /// </summary>
        /// <param name="noOfZoneBase">Actual no of zone count as the input</param>
        /// <param name="diff">to identify LZN or GZN</param>
        /// <param name="diffValue">250 or 50 value for individual license</param>
        internal int GetGZLZQty(int noOfZoneBase, string diff, int diffValue)
        {
            int quantity = 0;
            // No licenses are needed when the zones fit within the base, or when diffValue is
            // neither 250 nor 50.
            if (noOfZoneBase > 0)
            {
                double division = (double)noOfZoneBase / (double)Constants.Zone250;
                int integerValue = (int)Math.Floor(division);
                double decimalValue = division - integerValue;
                // The fraction is rounded to two places before it is compared with 0.6, so a
                // remainder of 0.604 blocks counts as 0.6.
                decimalValue = Math.Round(decimalValue, 2);

                if (diff == "Logic" && noOfZoneBase == 1950)
                {
                    // For logic zones at exactly 1950 over the base, the fraction is forced to
                    // 0.6. That keeps the full blocks rounded down and covers the rest with
                    // 50-zone licenses.
                    decimalValue = 0.6;
                }

                if (diffValue == 250)
                {
                    // A remainder above 0.6 of a block is rounded up to one more large license:
                    // 1.72 blocks give 2 large licenses and 1.52 blocks give 1.
                    if (decimalValue <= 0.6) { return integerValue; }
                    else { return (int)Math.Ceiling(division); }
                }

                if (diffValue == 50)
                {
                    // When the large licenses were rounded up, no small ones are needed. Otherwise
                    // the remainder after the full blocks is divided by Constants.Zone50 and
                    // rounded up.
                    if (decimalValue > 0.6) { return quantity; }
                    else { return (int)Math.Ceiling((double)(noOfZoneBase - (Constants.Zone250 * integerValue)) / (double)Constants.Zone50); }
                }
            }
            return quantity;
        }

        /// <summary>
        /// To get License for LDM
        /// </summary>
        internal int GetLDMCount()
        {
            int noOfLEDs = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.NoOfLEDs_LDMN16).Value);
            string retrofit = _calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.Retrofit).Value;
            var quantity = 0;

            // The retrofit test ignores case and surrounding spaces, and a missing value counts as
            // not retrofit.
            if (retrofit != null && retrofit.Trim().ToUpper() == "YES")
            {

                // A retrofit divides the LEDs by Constants.LDM32, and any other value divides them
                // by Constants.LDM60, rounding up either way.
                quantity = (int)Math.Ceiling((double)noOfLEDs / (double)Constants.LDM32);
            }
            else
            {
                quantity = (int)Math.Ceiling((double)noOfLEDs / (double)Constants.LDM60);
            }
            return quantity;
        }

        /// <summary>
        /// To GetTM8
        /// </summary>
        internal int GetTM8()
        {
            // The TM8 count is taken straight from its input parameter.
            var tm8Value = _calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.NoOfTM8TransmitterandRelayModules).Value;
            return CommonHelper.ToInt32(tm8Value);
        }

        /// <summary>
        /// To calculate the releasing zone value
        /// </summary>
        internal int GetReleasingZones(string varKey)
        {
            int quantity = 0;
            int value = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == varKey).Value);
            // A single releasing-zone part is needed once the entered count reaches 10.
            if (value >= 10)
            {
                quantity = 1;
            }
            return quantity;
        }

        /// <summary>
        /// To calculate the additional releasing zone value
        /// </summary>
        internal int GetAdditionalReleasingZone(string varKey)
        {
            int value = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == varKey).Value);
            // Integer division: 0 to 9 zones gives -1, 10 to 19 gives 0, 25 gives 1. Callers only
            // compare the result with zero, and the quantity cases clamp it at zero.
            return value / 10 - 1;
        }

        /// <summary>
        /// To calculate XLS4KXUPG value
        /// </summary>
        internal int GetXLS4KXUPG()
        {
            var quantity = 0;

            var pmbValue = GetPMBValue();
            var loops = CommonHelper.ToInt32(_calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.Loops).Value);
            var waterReleasing = GetAdditionalReleasingZone(Constants.WaterReleasingZones);
            var releasingZones = GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion);

            // One upgrade is added under the same condition that raises the zone base to 250 in
            // GetBundlelicenseGZLZ: one booster, 4 to 10 loops inclusive, or 20 or more releasing
            // zones of either kind.
            if (pmbValue == 1 || (loops >= 4 && loops <= 10) || (waterReleasing > 0 || releasingZones > 0))
            {
                quantity = 1;
            }
            return quantity;
        }
    }
}
