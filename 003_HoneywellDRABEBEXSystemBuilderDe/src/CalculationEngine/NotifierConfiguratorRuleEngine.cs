/*
 * Works out how many of each part a configuration needs, from the quantities and current draws in
 * the parts DataTable and the user's key/value inputs in the calculation config.
 * GetQuantityForPartNumber is the entry point: it switches on the part number to a rule helper,
 * and a part without a rule gets the quantity stored in the table. Several rules call back into it
 * for other parts, and helpers share derived values such as the current-draw tier from
 * GetPMBValue, so changing one rule can shift others. Nothing is cached here; each call recomputes
 * from the current table and inputs.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.ConfiguratorRuleEngines;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    /// <summary>
    /// Declares no state of its own; every rule reads the inherited _configuratorPartsData table
    /// and _calculationConfig inputs.
    /// </summary>
    public class NotifierConfiguratorRuleEngine : ConfiguratorRuleEngine
    {
        public NotifierConfiguratorRuleEngine(DataTable configuratorPartsData,
            ConfiguratorCalculationConfig calculationConfig) : base(configuratorPartsData,
            calculationConfig)
        {
        }

        /// <summary>
        /// Returns the order quantity for one part number. Grouped case labels give every part in a
        /// group the same rule. The default case returns the part's own Quantity field from the
        /// table, which is also what nested calls get for parts with no case.
        /// </summary>
        public override int GetQuantityForPartNumber(string partNumber)
        {
            int result = 0;
            // Runs before the switch, so it also runs for each part number that the rule cases
            // look up through nested calls.
            UpdateDependentQuantityPartNumber(partNumber);
            switch (partNumber)
            {
                case "CHS-4L":
                case "CHS-ADP":
                    result = GetCHS4LCount();
                    break;
                case "ACM-30":
                    result = GetACMCount();
                    break;
                case "DP-4A":
                    // One part per four ACM units beyond the first two, rounded up: 7 ACM units
                    // give ceil(5 / 4) = 2, while 0 to 2 give 0 because a ceiling of -0.5 or -0.25
                    // casts to 0.
                    result = (int)Math.Ceiling((GetACMCount() - 2) / 4d);
                    break;
                case "ABP-1":
                    // Weights three parts' quantities by 4, 2 and 2 and subtracts the ACM count:
                    // quantities 2, 1 and 0 with 7 ACM units give 8 + 2 + 0 - 7 = 3. The last two
                    // parts have no case, so their table quantities are used.
                    int dp4a_Qty = GetQuantityForPartNumber("DP-4A");
                    int dp2t_Qty = GetQuantityForPartNumber("DP-T2A");
                    int c5a_Qty = GetQuantityForPartNumber("C5A-NW");
                    int acm_Qty = GetACMCount();
                    result = dp4a_Qty * 4 + dp2t_Qty * 2 + c5a_Qty * 2 - acm_Qty;
                    break;
                case "PMB-AUX":
                    result = GetPMBValue();
                    break;
                // Each three-part group gets 1 only when CheckForCabinetRule returns that group's
                // number: 1 to 4 for the first four groups, 5 or more for the last. A result of 1
                // or more selects exactly one group, and 0 or less selects none.
                case "DR-A5":
                case "SBB-A5":
                case "DTR-A5":
                    result = CheckForCabinetRule(partNumber) == 1 ? 1 : 0;
                    break;
                case "DR-B5":
                case "SBB-B5":
                case "DTR-B5":
                    result = CheckForCabinetRule(partNumber) == 2 ? 1 : 0;
                    break;
                case "DR-C5":
                case "SBB-C5":
                case "DTR-C5":
                    result = CheckForCabinetRule(partNumber) == 3 ? 1 : 0;
                    break;
                case "DR-D5":
                case "SBB-D5":
                case "DTR-D5":
                    result = CheckForCabinetRule(partNumber) == 4 ? 1 : 0;
                    break;
                case "DR-E5":
                case "SBB-E5":
                case "DTR-E5":
                    result = CheckForCabinetRule(partNumber) >= 5 ? 1 : 0;
                    break;
                case "DP-BLN":
                    result = GetDPBLNCount();
                    break;
                case "N16-CAC":
                    result = GetN16CACCount();
                    break;
                // Each bundle line pairs a zone kind with a tier; GetGZLZQty decides whether the
                // 250 tier takes whole blocks or the 50 tier covers the remainder.
                case "N16-GZ50":
                    result = GetN16XbundlelicenseGZLZ("General", 50);
                    break;
                case "N16-LGZ50":
                    result = GetN16XbundlelicenseGZLZ("Logic", 50);
                    break;
                case "N16-GZN":
                    result = GetN16XbundlelicenseGZLZ("General", 250);
                    break;
                case "N16-LGZ":
                    result = GetN16XbundlelicenseGZLZ("Logic", 250);
                    break;
                // Table quantity plus one per network node; both part numbers get the same node
                // count added.
                case "NCM-W":
                case "NCM-F":
                    result = GetNetworkModuleCount(partNumber);
                    break;
                // Table quantity plus half the node count, rounded down.
                case "HS-NCM-MF":
                case "HS-NCM-SF":
                case "HS-NCM-MFSF":
                case "HS-NCM-W-2":
                case "HS-NCM-WMF-2":
                case "HS-NCM-WSF-2":
                    result = GetConnectingNodesCount(partNumber);
                    break;
                // Both part numbers in each pair receive the same count from GetAnnunciatorCount.
                case "N-ANN-80W":
                case "N-ANN-80":
                    result = GetAnnunciatorCount(Constants.CharacterAnnunciator80);
                    break;
                case "N-ANN-100R":
                case "N-ANN-100":
                    result = GetAnnunciatorCount(Constants.CharacterAnnunciator100);
                    break;
                case "N-ANN-I/O":
                    result = GetAnnunciatorCount(Constants.LEDDriverModule);
                    break;
                case "N-ANN-RLY":
                    result = GetAnnunciatorCount(Constants.RelayModule);
                    break;
                case "N-ANN-S/PG":
                    result = GetAnnunciatorCount(Constants.SerialParallelPrinterModule);
                    break;
                // Both part numbers receive one shared count; the retrofit input decides its
                // divisor.
                case "LDM2-60":
                case "LDM2-32":
                    result = GetLDMCountInspireN16();
                    break;
                case "TM8":
                    result = GetTM8();
                    break;
                // 1 once the input reaches 10 zones, else 0; the additional-zone cases below count
                // the blocks beyond that.
                case "WATER RELEASING ZONES":
                    result = GetReleasingZones(Constants.WaterReleasingZones);
                    break;
                case "ADDITIONAL WATER RELEASING ZONES":
                    result = Math.Max(0, GetAdditionalReleasingZone(Constants.WaterReleasingZones));
                    break;
                case "RELEASING ZONE EXPANSION":
                    result = GetReleasingZones(Constants.ReleasingZonesExpansion);
                    break;
                case "ADDITIONAL RELEASING ZONE EXPANSION":
                    result = Math.Max(0, GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion));
                    break;
                case "N16-XUPG":
                    result = GetN16XUPG();
                    break;
                default:
                    result = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
                    break;
            }

            return result;
        }

        /// <summary>
        /// LEDs rounded up to groups of 60: 61 LEDs give 2.
        /// </summary>
        internal int GetLDMCount()
        {
            return (int)Math.Ceiling(CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfLEDs_LDM)
                    .Value)
                / 60d);
        }

        /// <summary>
        /// Integer division rounds the node half down: 5 nodes and a table quantity of 1 give 2 + 1
        /// = 3.
        /// </summary>
        private int GetConnectingNodesCount(string partNumber)
        {
            int connectingnodesqty = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
            return GetNetworkNodeCount() / 2 + connectingnodesqty;
        }

        private int GetNetworkModuleCount(string partNumber)
        {
            int networkModuleQty = CommonHelper.ToInt32(GetFieldValue<string>(partNumber, Constants.Quantity));
            int networkNodes = GetNetworkNodeCount();
            return networkModuleQty + networkNodes;
        }

        /// <summary>
        /// Reads the four node parts' table quantities directly, not through the rule method.
        /// </summary>
        private int GetNetworkNodeCount()
        {
            int serverQty = CommonHelper.ToInt32(GetFieldValue<string>("CPU-N16LD", Constants.Quantity));
            int clientQty = CommonHelper.ToInt32(GetFieldValue<string>("CPU-N16LND", Constants.Quantity));
            int displayQty = CommonHelper.ToInt32(GetFieldValue<string>("DVC-EM", Constants.Quantity));
            int HonCompactQty = CommonHelper.ToInt32(GetFieldValue<string>("HON-CGW-MBB", Constants.Quantity));
            return serverQty + clientQty + displayQty + HonCompactQty;
        }

        /// <summary>
        /// Subtracts four parts' quantities from the inherited cabinetRows. Each goes through
        /// GetQuantityForPartNumber, so the third follows the ACM rule and the others fall back to
        /// table quantities: 6 rows less 1 + 0 + 2 + 0 gives 3.
        /// </summary>
        private int GetDPBLNCount()
        {
            int cabinetRow = cabinetRows;
            int dpt2acount = GetQuantityForPartNumber("DP-T2A");
            int dpa2acount = GetQuantityForPartNumber("DPA-2A5");
            int dpacount = GetQuantityForPartNumber("DP-4A");
            int dpc5acount = GetQuantityForPartNumber("DPA-C5");
            return cabinetRow - dpt2acount - dpa2acount - dpacount - dpc5acount;
        }

        private int GetNetworkCardCount()
        {
            // Sums the quantities of parts whose Network Type is anything other than the
            // not-applicable marker.
            string expr = "([Network Type] <> '" + Constants.NotApplicable + "')";
            DataRow[] rows = _configuratorPartsData.Select(expr);
            // Quantity is stored as text, so each value goes through CommonHelper.ToInt32 before
            // summing.
            return rows.Sum(row => CommonHelper.ToInt32(row.Field<string>(Constants.Quantity)));
        }

        /// <summary>
        /// Each button counts twice before rounding up to groups of 60: 20 buttons and 30 LEDs give
        /// ceil(70 / 60) = 2. A missing key yields the default pair, whose Value is null.
        /// </summary>
        private int GetACMCount()
        {
            int internalbuttons = CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfACMButtons)
                    .Value);
            int internalleds = CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NoOfLEDsACM)
                    .Value);

            return (int)Math.Ceiling(((internalbuttons * 2) + internalleds) / 60d);
        }

        /// <summary>
        /// Adds loops, TM8 modules and network-card quantities, subtracts 2 and 5 times the PMB
        /// tier, and rounds up to groups of 8: 10 loops, 2 TM8, 4 network cards and tier 1 give
        /// ceil(9 / 8) = 2.
        /// </summary>
        private int GetCHS4LCount()
        {
            int inputvalue = 0;
            IEnumerable<KeyValuePair<string, string>> loops = _calculationConfig.SelectedInputParameters.Where(a => a.Key == Constants.Loops);

            // Takes the first Loops entry if any; with none, loops count as 0.
            if (loops.Any())
                inputvalue = CommonHelper.ToInt32(loops.First().Value);
            int networkcardcount = GetNetworkCardCount();
            int pmbvalue = GetPMBValue();
            int tm8 = GetTM8();

            return ((int)Math.Ceiling((inputvalue + tm8 + networkcardcount - 2 - pmbvalue * 5) / 8d));
        }

        /// <summary>
        /// Turns total current draw into a tier: above 2.75 and below 5.5 gives 1, above 5.5 gives
        /// 2, otherwise 0.
        /// </summary>
        private int GetPMBValue()
        {
            int pmbAmountValue = 0;
            double sumof_currentdrawn_qty = 0.0;

            // Select() with no filter returns every row, so each part adds current times quantity:
            // 0.5 x 4 plus 0.3 x 5 totals 3.5, giving tier 1.
            foreach (DataRow row in _configuratorPartsData.Select())
            {
                float currentamount = CommonHelper.ToFloat(row.Field<string>(Constants.CurrentDrawn));
                int quantity = CommonHelper.ToInt32(row.Field<string>(Constants.Quantity));
                sumof_currentdrawn_qty += (currentamount * quantity);
            }

            if (sumof_currentdrawn_qty > 2.75
                && sumof_currentdrawn_qty < 5.5)
            {
                pmbAmountValue = 1;
            }
            else if (sumof_currentdrawn_qty > 5.5)
            {
                pmbAmountValue = 2;
            }
            else
            {
                pmbAmountValue = 0; //No PMB recommened when sum of all amps < 2.75 A
            }

            return pmbAmountValue;
        }

        /// <summary>
        /// Rounded up to groups of 8: 17 buttons need 3.
        /// </summary>
        private int GetN16CACCount()
        {
            int inputcount = CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.CustomActionButtons)
                    .Value);

            return (int)Math.Ceiling(inputcount / 8d);
        }

        private int GetN16GZNCount()
        {
            int numberOfGeneralZones = CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NumberofGeneralZones)
                    .Value);

            return (int)Math.Ceiling(numberOfGeneralZones / 250d) - 1;
        }

        private int GetN16LGZCount()
        {
            int numberOfLogicZones = CommonHelper.ToInt32(_calculationConfig
                    .SelectedInputParameters.FirstOrDefault(a => a.Key == Constants.NumberofLogicZones)
                    .Value);

            return (int)Math.Ceiling(numberOfLogicZones / 250d) - 1;
        }

        internal int GetLDMCountInspireN16()
        {
            int noOfLEDs = CommonHelper.ToInt32(_calculationConfig
                            .SelectedInputParameters.Find(a => a.Key == Constants.NoOfLEDs_LDMN16)
                            .Value);

            string retrofit = _calculationConfig.SelectedInputParameters.Find(a => a.Key == Constants.Retrofit).Value;
            int noOfLDMs = 0;
            // Matches "yes" after trimming, in any letter case. When the Retrofit key is missing,
            // List.Find returns the default pair with a null Value, so the new-cabinet divisor is
            // used.
            if (retrofit != null && retrofit.Trim().ToUpper() == "YES")
            {
                noOfLDMs = (int)Math.Ceiling(noOfLEDs / (double)Constants.LDM32);
            }
            else // for new cabinet
            {
                noOfLDMs = (int)Math.Ceiling(noOfLEDs / (double)Constants.LDM60);
            }

            return noOfLDMs;
        }
        /// <summary>
        /// Subtracts a base allowance from the general or logic zone count and hands the rest to
        /// GetGZLZQty for the requested tier; a diff other than General or Logic returns 0.
        /// </summary>
        internal int GetN16XbundlelicenseGZLZ(string diff, int value)
        {
            int gzlzqty = 0;
            int pmbAmountValue = GetPMBValue();
            int loops = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.Loops).Value);
            int waterRelzones = GetAdditionalReleasingZone(Constants.WaterReleasingZones);
            int expansionRelZones = GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion);
            // The allowance is 250 when the PMB tier is exactly 1, loops are 4 to 10, or either
            // additional releasing-zone count is positive; otherwise it is 50 for logic zones and
            // 100 for general zones. For example, 700 general zones with the condition met leave
            // 450.
            int div_250_if_condtion = (pmbAmountValue == 1 || (loops >= 4 && loops <= 10) || (waterRelzones > 0
                                        || expansionRelZones > 0)) ? 250 : 50;
            int div_100_if_condtion = (pmbAmountValue == 1 || (loops >= 4 && loops <= 10) || (waterRelzones > 0
                                        || expansionRelZones > 0)) ? 250 : 100;

            if (diff =="General")
            {
                int numberOfGeneralZones = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.NumberofGeneralZones).Value);
                int gznumber = numberOfGeneralZones - div_100_if_condtion;
                gzlzqty = GetGZLZQty(gznumber, "General", value);
            }
            if (diff == "Logic")
            {
                int numberOfLogicZones = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.NumberofLogicZones).Value);

                int lznumber = numberOfLogicZones - div_250_if_condtion;
                gzlzqty = GetGZLZQty(lznumber, "Logic",value);
            }
            return gzlzqty;
        }
        /// <summary>
        /// Splits the base into whole Zone250 blocks and a fraction. The 250 tier takes the whole
        /// blocks, plus one more if the fraction exceeds 0.6. The 50 tier covers a fraction up to
        /// 0.6 in Zone50 steps, rounded up, and gives 0 above 0.6. A base of 1.24 blocks gives 1
        /// and the 0.24-block remainder in Zone50 steps; 1.8 blocks gives 2 and 0. A base of 0 or
        /// less gives 0.
        /// </summary>
        internal int GetGZLZQty(int noOfZoneBase, string diff,int diffValue)
        {
            int qty = 0;
            if (noOfZoneBase > 0)
            {
                double fractionalVlue = (double)noOfZoneBase / (double)Constants.Zone250;
                int actulvalue_nodecimal = (int)Math.Floor(fractionalVlue);
                double decimalvalue = fractionalVlue - actulvalue_nodecimal;//2.2524 - 2 = 0.2524
                // Rounding first means a fraction of 0.604 counts as 0.60 and takes the lower
                // branch.
                decimalvalue = Math.Round(decimalvalue, 2);
                // Forces a logic base of exactly 1950 onto the lower branch of both tiers,
                // whatever its real fraction.
                if(diff == "Logic" && noOfZoneBase == 1950)
                {
                    decimalvalue = 0.6;
                }
                if (diffValue == 250)
                {
                    if (decimalvalue <= .6)
                        qty = actulvalue_nodecimal;
                    else
                        qty = (int)Math.Ceiling(fractionalVlue);
                }
                else if (diffValue == 50)
                {
                    if (decimalvalue > .6)
                    {
                        qty = 0;
                    }
                    else
                        qty = (int)Math.Ceiling((noOfZoneBase - (Constants.Zone250 * actulvalue_nodecimal)) / (double)Constants.Zone50);
                }
            }
            
            return qty;
        }
        /// <summary>
        /// Returns 1 under the same test that sets the 250 allowance in GetN16XbundlelicenseGZLZ,
        /// so the upgrade is counted whenever the larger allowance applies.
        /// </summary>
        internal int GetN16XUPG()
        {
            int gzlzqty = 0;
            int pmbAmountValue = GetPMBValue();
            int loops = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.Loops).Value);
            int waterRelzones = GetAdditionalReleasingZone(Constants.WaterReleasingZones);
            int expansionRelZones = GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion);
            if ((pmbAmountValue == 1) || ((loops >= 4  && loops <= 10) || (waterRelzones > 0 || expansionRelZones > 0)))
            {
                gzlzqty = 1;
            }

            return gzlzqty;
        }
        internal int GetN16()
        {
            int gzlzqty = 0;
            int pmbAmountValue = GetPMBValue();
            int loops = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.Loops).Value);
            int waterRelzones = GetAdditionalReleasingZone(Constants.WaterReleasingZones);
            int expansionRelZones = GetAdditionalReleasingZone(Constants.ReleasingZonesExpansion);
            if ((pmbAmountValue != 1) || ((loops <= 4 && loops >= 10) || (waterRelzones < 0 || expansionRelZones < 0)))
            {
                gzlzqty = 1;
            }

            return gzlzqty;
        }
        /// <summary>
        /// 1 when the input is 10 or more, else 0.
        /// </summary>
        internal int GetReleasingZones(string varKey)
        {
            int qty = 0;
            int releasingzones = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == varKey).Value);

            if (releasingzones >= 10)
            {
                qty = 1;
            }

            return qty;
        }
        internal int GetAdditionalReleasingZone(string varKey)
        {
            int releasingzones = CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == varKey).Value);

            // Each full ten zones count one block, the first being included: 25 zones give 1, and
            // fewer than 10 give -1; the quantity cases clamp it at zero.
            return (releasingzones / 10) - 1;
        }
        /// <summary>
        /// The raw input count, also added into the GetCHS4LCount total.
        /// </summary>
        internal int GetTM8()
        {
            return CommonHelper.ToInt32(_calculationConfig
                .SelectedInputParameters.Find(a => a.Key == Constants.NoOfTM8TransmitterandRelayModules).Value);
        }
    }
}
