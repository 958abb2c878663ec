/*
 * Turns battery calculator results into the flat property objects a report data source binds to.
 * GetPanelInfo reads the panel information, sets the IsInspire and isInspirePmb flags on the
 * shared BatteryDataSourceModel and, for those panels, works out free slots. GetPanelComponents
 * takes a PMB flag as an argument and uses it to choose how circuits are counted. The other public
 * methods each map one input shape (battery requirement, loops, modules, auxiliary and NAC
 * circuits, battery sharing, loop devices) to report rows, rounding numbers, formatting strings
 * and choosing bar colors and bar widths scaled to 554 or 372.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core
{
    public static class BatteryReportHelper
    {
        #region Public Methods

        /// <summary>
        /// Builds the panel summary and sets the data-source flags that later steps read. IsInspire
        /// is reset to false on every call and then set from brand and variant, while isInspirePmb
        /// is only ever set to true here. Slot fields are filled only when IsInspire is set, so
        /// other panels keep the defaults of NoOfSlots and AvailableSlots.
        /// </summary>
        public static PanelProps GetPanelInfo(BatteryCalculatorReportResponse data, BatteryDataSourceModel dataSourceModel, BatteryCalculatorInputConfig configurationInput)
        {
            var ObjPanelInfo = data.panelInformation;
            PanelProps objPanel = new PanelProps();
            dataSourceModel.IsInspire = false;
            // Inspire panels (Notifier with Inspire N16 or N17) carry the PMB boards; Brands and
            // PanelVariants must hold the same numbers as PanelBrand and PanelVariant.
            if (ObjPanelInfo.PanelBrand == (int)Brands.Notifier)
            {
                if (ObjPanelInfo.PanelVariant == (int)PanelVariants.InspireN16 ||
                    ObjPanelInfo.PanelVariant == (int)PanelVariants.InspireN17)
                {
                    dataSourceModel.IsInspire = true;
                }
            }
            if ((ObjPanelInfo.PanelBrand == (int)Brands.Notifier && ObjPanelInfo.PanelVariant == (int)PanelVariants.InspireN16) ||
                (ObjPanelInfo.PanelBrand == (int)Brands.Notifier && ObjPanelInfo.PanelVariant == (int)PanelVariants.InspireN17))
            {
                dataSourceModel.isInspirePmb = true;
            }
            objPanel.PanelType = ObjPanelInfo.PanelType;
            objPanel.PanelName = configurationInput.PanelName;
            objPanel.NoOfLoops = ObjPanelInfo.NumberofLoops;
            objPanel.NoOfDevices = ObjPanelInfo.NumberOfDevices;

            // Status goes through SetOverallStatus, so any result other than exactly "Pass",
            // "Fail" or "Warn" shows as "NONE".
            objPanel.Status = SetOverallStatus(ObjPanelInfo.OverallResult);
            if (dataSourceModel.IsInspire)
            {
                objPanel.NoOfSlots = ObjPanelInfo.SlotLayout;
                // When isInspirePmb is set, SetAvailableSlots also changes the PMB-AUX entry of
                // data.panelData.PanelModules in place, so a later read of that module list, such
                // as GetPanelModule on the same data, sees the added auxiliary currents.
                objPanel.AvailableSlots = SetAvailableSlots(data.panelData.PanelModules, dataSourceModel, configurationInput, ObjPanelInfo.SlotLayout);
            }

            return objPanel;
        }

        /// <summary>
        /// Copies the battery requirement into report fields; only RequiredCapacity is reformatted,
        /// as a three-decimal string in the current culture, so 12.34567 becomes "12.346".
        /// </summary>
        public static BatteryReqProps GetBatteryRequirement(BatteryRequirement batteryRequirement)
        {
            var objBatteryRequirement = new BatteryReqProps()
            {
                NormalBattery = batteryRequirement.BackupTimeNormalOperationInHours,
                AlarmsBattery = batteryRequirement.BackupTimeAlarmOperationInMins,
                SuggestedBatteryName = batteryRequirement.SuggestedBatteryName,
                SuggestedBatteryCapacity = batteryRequirement.SuggestedBatteryCapacity,
                RequiredCapacity = batteryRequirement.RequiredCapacity.ToString("F3"),
                SuggestedBattBox = batteryRequirement.SuggestedBatteryBox
            };
            return objBatteryRequirement;
        }
        /// <summary>
        /// Three load and capacity values are rounded to three decimals and the alarm backup hours
        /// become a three-decimal string, while the other values pass through unchanged.
        /// SpareCapacityStr is computed last because it reads fields of the object just built.
        /// </summary>
        public static BatteryCalculationProps GetBatteryCalculation(BatteryRequirement batteryRequirement)
        {
            var objBatteryCalculation = new BatteryCalculationProps()
            {
                
                StandByLoadCurrentInAh = Math.Round(batteryRequirement.StandByLoadCurrentInAh, 3),
                NormalOperationInHours = batteryRequirement.BackupTimeNormalOperationInHours,
                BatteryCapacityRequiredInStandBy = Math.Round(batteryRequirement.BatteryCapacityRequiredInStandBy, 3),
                AlarmLoadCurrentInAh = Math.Round(batteryRequirement.AlarmLoadCurrentInAh, 3),
                BackupTimeAlarmOperationInHours = batteryRequirement.BackupTimeAlarmOperationInHours.ToString("F3"),
                BackupTimeAlarmOperationInMins = batteryRequirement.BackupTimeAlarmOperationInMins,
                BatteryCapacityRequiredInAlarm = batteryRequirement.BatteryCapacityRequiredInAlarm,
                TotalCurrentLoad = batteryRequirement.TotalCurrentLoad,
                DeratingFactor = batteryRequirement.DeratingFactor,
                SpareCapacity = batteryRequirement.SpareCapacity,
                RequiredCapacity = batteryRequirement.RequiredCapacity
            };
            objBatteryCalculation.SpareCapacityStr = ComputeSpareCapacityStr(objBatteryCalculation);
            return objBatteryCalculation;
        }

        /// <summary>
        /// Builds the spare-capacity expression for the report. All three factors must be above
        /// zero: a load of 2, derating 1.25 and spare 1.2 give "+(2 X 1.25 X 1.2)", and any factor
        /// at or below zero gives "N/A".
        /// </summary>
        private static string ComputeSpareCapacityStr(BatteryCalculationProps obj)
        {
            var spareCapacityStr = "";
            if( obj.TotalCurrentLoad > 0 && obj.DeratingFactor > 0 && obj.SpareCapacity > 0 )
            {
                spareCapacityStr += $"+({obj.TotalCurrentLoad} X {obj.DeratingFactor} X {obj.SpareCapacity})";
            }
            else
            {
                spareCapacityStr += "N/A";
            }
            return spareCapacityStr;
        }

        /// <summary>
        /// Combines the loop and module battery shares into one usage bar. Shares of 0.4 and 0.35
        /// give a value of 75, the color "#7EB338" and a bar of 0.75 × 554 = 415.5; any value over
        /// 100 switches the color to "#EE3124". MAConsumed is RequiredCapacity rounded to two
        /// decimals followed by "Ah Consumed".
        /// </summary>
        public static OverallBatteryUsageProps GetOverallBatteryUsage(BatteryRequirement batteryRequirement)
        {
            var objOverallBatteryUsage = new OverallBatteryUsageProps()
            {
                OverallCapacityinAH = (batteryRequirement.SelectedBatterySize / 1000),
            };
            var value = (batteryRequirement.BatteryPercentageForLoops + batteryRequirement.BatteryPercentageForModules) * 100;
            var ValuePercentage = Math.Round(value, 2);
            objOverallBatteryUsage.Color = ValuePercentage <= 100 ? "#7EB338" : "#EE3124";
            objOverallBatteryUsage.Value = ValuePercentage;
            objOverallBatteryUsage.MAConsumed = Math.Round(batteryRequirement.RequiredCapacity, 2).ToString() + "Ah Consumed";
            var width = 554;
            objOverallBatteryUsage.ProgressPercentage = ValuePercentage / 100 * width;
            objOverallBatteryUsage.SumOfPercentage = ValuePercentage;
            return objOverallBatteryUsage;
        }

        

        /// <summary>
        /// Makes one row per loop in array order, numbering loops from 1, and adds the cable,
        /// isolator, LED and protocol fields that GetLoopDetails leaves out. Its bar is scaled to
        /// 372 instead of 554.
        /// </summary>
        public static List<LoopDetailsInspireProps> GetLoopDetailsInspire(LoopAndDeviceDetails[] loopDetails)
        {
            var objLoopDetails = new List<LoopDetailsInspireProps>();
            int loopNumber = 1;
            foreach (var loop in loopDetails)
            {
                LoopDetailsInspireProps propItem = new LoopDetailsInspireProps();
                propItem.LoopNumber = loopNumber;
                loopNumber = loopNumber + 1;

                propItem.NoOfDevices = loop.NumberOfDevices;
                propItem.QuantityOfIsolators = loop.QuantityOfIsolators;
                propItem.QuantityOfRemoteLEDs = loop.QuantityOfRemoteLEDs;

                // A worst-case loop gets "#C69A1F" whatever its validation result; otherwise a
                // status of exactly "Fail" gives "#EE3124" and anything else "#7EB338".
                propItem.Color = loop.IsWorstCase ? "#C69A1F" : loop.ValidationStatus == "Fail" ? "#EE3124" : "#7EB338";

                // The consumed fraction becomes a percentage with two decimals: 0.8734 gives 87.34
                // and a bar of 0.8734 × 372 ≈ 324.9.
                propItem.Value = Math.Round(loop.PercentageLoopCurrentConsumed * 100, 2);
                propItem.MAConsumed = getCurrentConsumed(loop.TotalCurrentInAlarmMode, loop.TotalCurrentInNormalOperation);
                // The unit depends on the value: a positive current gives for example "12.5mA
                // Consumed", while zero gives "0% Consumed".
                propItem.MAConsumedStr = (propItem.MAConsumed > 0 ? propItem.MAConsumed.ToString() + "mA" : propItem.MAConsumed.ToString() + "%") + " Consumed";
                var width = 372;
                propItem.LoopPercentage = propItem.Value;
                propItem.ProgressPercentage = (propItem.Value / 100) * width;
                propItem.CableType = loop.CableTypeName;
                propItem.CableLength = loop.CableLength;
                propItem.MaxResistance = loop.MaxAdditionalLoopResistance;
                propItem.Protocol = loop.Protocol;
                propItem.MaxCommsDistanceToLoadForSpurWire = loop.MaxCommsDistanceToLoadForSpurWire;
                propItem.NoOfIsolators = loop.NoOfIsolators;
                objLoopDetails.Add(propItem);
            }
            return objLoopDetails;
        }


        /// <summary>
        /// Same per-loop mapping as GetLoopDetailsInspire, but with only device count, color,
        /// consumption and a bar scaled to 554.
        /// </summary>
        public static List<LoopDetailsProps> GetLoopDetails(LoopAndDeviceDetails[] loopDetails)
        {

            var objLoopDetails = new List<LoopDetailsProps>();
            int loopNumber = 1;
            foreach (var loop in loopDetails)
            {
                LoopDetailsProps propItem = new LoopDetailsProps();
                propItem.LoopNumber = loopNumber;
                loopNumber = loopNumber + 1;

                propItem.NoOfDevices = loop.NumberOfDevices;

                propItem.Color = loop.IsWorstCase ? "#C69A1F" : loop.ValidationStatus == "Fail" ? "#EE3124" : "#7EB338";

                propItem.Value = Math.Round(loop.PercentageLoopCurrentConsumed * 100, 2);
                propItem.MAConsumed = getCurrentConsumed(loop.TotalCurrentInAlarmMode, loop.TotalCurrentInNormalOperation);
                propItem.MAConsumedStr = (propItem.MAConsumed > 0 ? propItem.MAConsumed.ToString() + "mA" : propItem.MAConsumed.ToString() + "%") + " Consumed";
                propItem.LoopPercentage = propItem.Value;
                propItem.ProgressPercentage = ((propItem.Value / 100) * 554);
                objLoopDetails.Add(propItem);
            }
            return objLoopDetails;
        }
        /// <summary>
        /// Counts the panel's circuits and builds its power usage bar. The count is NumberOfModule
        /// plus the circuits drawing current: with isInspirePmb true, the non-zero entries of the
        /// first three auxiliary circuit arrays, otherwise the NACs whose alarm or quiescent value
        /// is above zero. GetNacData runs in both cases, so nACCircuitAttached must not be null.
        /// </summary>
        public static PanelComponentProps GetPanelComponents(PanelData panelData, NACCalculationConfig[] nACCircuitAttached, Boolean isInspirePmb, List<AuxiliaryCircuit[]> auxCkts)
        {
            var objComps = new PanelComponentProps();
            List<NacDataProps> nacs = GetNacData(nACCircuitAttached);
            
            int nacCount = 0;
            if (isInspirePmb)
            {
                List<AuxCircuitsProps> auxCKT0 = new List<AuxCircuitsProps>();
                List<AuxCircuitsProps> auxCKT1 = new List<AuxCircuitsProps>();
                List<AuxCircuitsProps> auxCKT2 = new List<AuxCircuitsProps>();
                // auxCkts must hold at least three entries; a null entry is treated as an empty
                // list.
                if (auxCkts[0] != null)
                {
                    auxCKT0 = GetAuxCircuits(auxCkts[0]);
                }
                if (auxCkts[1] != null)
                {
                    auxCKT1 = GetAuxCircuits(auxCkts[1]);
                }
                if (auxCkts[2] != null)
                {
                    auxCKT2 = GetAuxCircuits(auxCkts[2]);
                }
                // A circuit counts only when its alarm or quiescent current, already rounded to
                // one decimal by GetAuxCircuits, is above zero, so a current of 0.04 rounds to 0
                // and is not counted.
                nacCount = (auxCKT0 != null && auxCKT0.Count > 0 ? auxCKT0.Count(it => it.Alarm > 0 || it.Quiescent > 0) : 0) + (auxCKT1 != null && auxCKT1.Count > 0 ? auxCKT1.Count(it => it.Alarm > 0 || it.Quiescent > 0) : 0) + (auxCKT2 != null && auxCKT2.Count > 0 ? auxCKT2.Count(it => it.Alarm > 0 || it.Quiescent > 0) : 0);
            }
            else
            {
                nacCount = nacs.Where(x => x.NACAlaram > 0 || x.NACQuiscent > 0).Count();
            }
            objComps.PanelCktCount = panelData.NumberOfModule + nacCount;

            // Same color and bar rule as GetOverallBatteryUsage: a usage of 1.2 gives 120,
            // "#EE3124" and a bar of 664.8.
            var value = (panelData.CurrentPowerUsagePercentage) * 100;
            var ValuePercentage = Math.Round(value, 2);
            objComps.Color = ValuePercentage <= 100 ? "#7EB338" : "#EE3124";
            objComps.Value = ValuePercentage;
            var maConsumed = Math.Round(panelData.CurrentConsumed, 2);
            objComps.MAConsumed = (maConsumed > 0 ? maConsumed.ToString() + "mA" : maConsumed.ToString() + "%") + " Consumed";
            objComps.ProgressPercentage = ValuePercentage / 100 * 554;
            return objComps;
        }

        /// <summary>
        /// Copies each panel module's name, description, quantity and currents into a report row in
        /// list order, carrying any PMB-AUX totals that SetAvailableSlots added earlier.
        /// </summary>
        public static List<PanelModuleProps> GetPanelModule(PanelData panelData)
        {
            var panelDetails = new List<PanelModuleProps>();
            foreach (var panel in panelData.PanelModules)
            {
                PanelModuleProps panelItem = new PanelModuleProps();
                panelItem.PanelModuleName = panel.PanelModuleName;
                panelItem.Description = panel.Description;
                panelItem.Quantity = panel.Quantity;
                panelItem.QuiescentCurrent = panel.QuiescentCurrent;
                panelItem.AlarmCurrent = panel.AlarmCurrent;
                panelDetails.Add(panelItem);
            }
            
            return panelDetails;
        }
        /// <summary>
        /// Maps each auxiliary circuit to a report row with currents rounded to one decimal and a
        /// type of "NAC" or "Auxiliary". Only non-NAC circuits with at least one configuration
        /// entry get an AuxDetailed block, which lists every configured device and, separately, the
        /// LDM settings.
        /// </summary>
        public static List<AuxCircuitsProps> GetAuxCircuits(AuxiliaryCircuit[] auxCkts)
        {
            var auxDetails = new List<AuxCircuitsProps>();
            foreach (var item in auxCkts)
            {
                AuxCircuitsProps auxItem = new AuxCircuitsProps();
                auxItem.Name = item.name;
                auxItem.IsNac = item.isNac;
                auxItem.Quiescent = Math.Round(item.quiescent, 1);
                auxItem.Alarm = Math.Round(item.alaram, 1);
                auxItem.Type = item.isNac ? "NAC" : "Auxiliary";
                if (!auxItem.IsNac && item.auxConfiguration.Length > 0)
                {
                    AuxDetailed auxDetailed = new AuxDetailed()
                    {
                        DeviceName = item.name,
                        DeviceList = item.auxConfiguration.Select(item => new AuxDeviceData { quantity = item.quantity, displayName = item.displayName, alarm = item.alarm, quiescent = item.quiescent }).ToList(),
                    };
                    var ldms = new List<LdmProps>();
                    foreach(var confData in item.auxConfiguration)
                    {
                        // The display name is upper-cased before the prefix test, so "ldm", "Ldm"
                        // and "LDM" all match.
                        if(confData.displayName.ToUpper().StartsWith("LDM"))
                        {
                            var ldm = new LdmProps()
                            {
                                ldmName = confData.displayName,
                                currentPerLED = confData.configData.currentPerLED,
                                ldmQty = confData.configData.ldmQty,
                                ledVoltageType = confData.configData.ledVoltageType,
                                methodType = confData.configData.methodType == 1 ? "Percentage" : "Quantity",
                                noOfLedsInAlarm = confData.configData.noOfLedsInAlarm,
                                noOfLedsInQuiescent = confData.configData.noOfLedsInQuiescent,
                            };
                            ldms.Add(ldm);
                        }
                    }
                    auxDetailed.LdmList = ldms;
                    auxItem.AuxDetailed = auxDetailed;
                }
                auxDetails.Add(auxItem);
            }
            return auxDetails;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Returns the larger of the alarm and normal currents rounded to two decimals, so 45.678
        /// and 30 give 45.68; equal inputs return that value.
        /// </summary>
        private static double getCurrentConsumed(float currentInAlarmMode, float currentinNormalMode)
        {
            var val = currentInAlarmMode > currentinNormalMode ? currentInAlarmMode : currentinNormalMode;
            return Math.Round(val, 2);
        }

        /// <summary>
        /// Returns the free slots: numberOfSlots minus the summed Quantity of every module not
        /// named in the ignore list, floored at 0, or 0 when the list is null. With 8 slots and
        /// counted quantities 3 and 2 the result is 3; counted quantities totalling 10 give 0.
        /// </summary>
        private static int SetAvailableSlots(List<Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.PanelModules> panelModules, BatteryDataSourceModel dataSourceModel, BatteryCalculatorInputConfig configurationInput, int numberOfSlots)
        {
            var availableSlots = 0;
            if (panelModules != null)
            {
                var moduleCount = 0;
                string[] panelModulesToIgnore = { "HOP-332-110/HOP-332-115", "HOP-202-106", "HOP-202-102" };
                foreach (var module in panelModules)
                {
                    if (!panelModulesToIgnore.Contains(module.PanelModuleName))
                    {
                        moduleCount += Convert.ToInt32(module.Quantity);
                    }
                    // With isInspirePmb set, the PMB-AUX module's current strings are parsed,
                    // increased by the auxiliary totals from the configuration input and written
                    // back as strings, using the current culture for both parsing and formatting.
                    if (dataSourceModel.isInspirePmb)
                    {
                        if (module.PanelModuleName == "PMB-AUX")
                        {
                            module.AlarmCurrent = (float.Parse(module.AlarmCurrent) + (configurationInput.AuxCircuitDetails.totalAlaram)).ToString();
                            module.QuiescentCurrent = (float.Parse(module.QuiescentCurrent) + (configurationInput.AuxCircuitDetails.totalQuiescent)).ToString();
                        }
                    }
                }
                availableSlots = numberOfSlots - moduleCount;
                if(availableSlots < 0)
                {
                    availableSlots = 0;
                }
            }
            return availableSlots;
        }

        /// <summary>
        /// Maps the calculator's result text to the report label; matching is exact and
        /// case-sensitive, and null or any other text gives "NONE".
        /// </summary>
        private static string SetOverallStatus(string status)
        {
            switch (status)
            {
                case "Pass":
                    return "PASS";
                case "Fail":
                    return "FAIL";
                case "Warn":
                    return "WARNING";
                default:
                    return "NONE";
            }
        }
        /// <summary>
        /// Copies each battery sharing entry's name, alarm and quiescent values into a report row,
        /// keeping input order.
        /// </summary>
        public static List<BatterySharingProps> BatterySharingDataData(Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.BatterySharingCalculationConfig[] batterySharingCalculationConfigs)
        {
            var batterySharingCalculationDetails = new List<BatterySharingProps>();
            foreach (var batterySharingCalculationConfig in batterySharingCalculationConfigs)
            {
                BatterySharingProps batterySharingItem = new BatterySharingProps();
                batterySharingItem.BatterySharingName = batterySharingCalculationConfig.BatterySharingName;
                batterySharingItem.BatterySharingAlaram = batterySharingCalculationConfig.BatterySharingAlaram;
                batterySharingItem.BatterySharingQuiscent = batterySharingCalculationConfig.BatterySharingQuiscent;
                batterySharingCalculationDetails.Add(batterySharingItem);
            }
            return batterySharingCalculationDetails;
        }

        /// <summary>
        /// Copies each attached NAC's name, alarm and quiescent values into a report row;
        /// GetPanelComponents counts circuits from this list.
        /// </summary>
        public static List<NacDataProps> GetNacData(NACCalculationConfig[] nACCircuitAttached)
        {
            List<NacDataProps> nacCalculationDetails = new List<NacDataProps>();
            foreach (var nACCalculationConfig in nACCircuitAttached)
            {
                NacDataProps nacItem = new NacDataProps();
                nacItem.NACName = nACCalculationConfig.NACName;
                nacItem.NACAlaram = nACCalculationConfig.NACAlaram;
                nacItem.NACQuiscent = nACCalculationConfig.NACQuiscent;
                nacCalculationDetails.Add(nacItem);
            }

            return nacCalculationDetails;
        }

        /// <summary>
        /// Builds the device list for each attached loop. A worst-case loop gets one summary row
        /// from the loopDetails entry whose LoopName equals its LoopLabel, and that entry must
        /// exist. Other loops get one row for each moduleData entry whose Id matches a device type
        /// key, and loops with no match are left out.
        /// </summary>
        public static List<LoopSelectionTemp> SetUpLoopDevices(List<PanelDetails> moduleData, LoopCalculatorViewModel[] loopsAttached, LoopAndDeviceDetails[] loopDetails)
        {
            var deviceData = new List<LoopDevice>();
            var deviceSelectedData = new List<LoopSelectionTemp>();
            foreach (var item in loopsAttached)
            {
                deviceData = new List<LoopDevice>();
                if (item.IsWorstCaseScenario)
                {
                    var worstCaseLoopData = loopDetails.FirstOrDefault(loop => loop.LoopName == item.LoopLabel);
                    deviceData.Add(new LoopDevice { DisplayName = "Loop is Loaded Completely", Quantity = (int)worstCaseLoopData.NumberOfDevices, DeviceType = "", Quiescent = worstCaseLoopData.TotalCurrentInNormalOperation, Alarms = worstCaseLoopData.TotalCurrentInAlarmMode, Impedance = 0 });
                    deviceSelectedData.Add(new LoopSelectionTemp { LoopId = item.LoopLabel, LoopDevices = deviceData });
                    continue;
                }
                var keyList = item.DeviceTypesAndCounts.Keys;
                foreach (var val in keyList)
                {
                    foreach (var variant in moduleData)
                    {
                        if (variant.Id == val)
                        {
                            // Per-device currents are strings parsed with float.Parse and
                            // multiplied by the device count, so a NormalCurrent of "0.5" with 4
                            // devices gives a Quiescent of 2.
                            deviceData.Add(new LoopDevice { DisplayName = variant.DisplayName, Quantity = item.DeviceTypesAndCounts[val], DeviceType = variant.DeviceType, Quiescent = float.Parse(variant.NormalCurrent) * item.DeviceTypesAndCounts[val], Alarms = float.Parse(variant.AlarmCurrent) * item.DeviceTypesAndCounts[val], Impedance = 0 });
                        }
                    }
                }
                if (deviceData.Count > 0)
                    deviceSelectedData.Add(new LoopSelectionTemp { LoopId = item.LoopLabel, LoopDevices = deviceData });

            }
            return deviceSelectedData;
        }

        /// <summary>
        /// Returns a new Labels object holding its default values.
        /// </summary>
        public static Labels GetLabels()
        {
            var labels = new Labels();
            return labels;
        }
        #endregion
    }

}
