/*
 * Turns a list of device quantities into an equipment estimate and then suggests control panels
 * for it. ExecuteCalculation casts the incoming config and hands it to CalculateEstimationData.
 * That method totals quantities by device category and derives loop, board, circuit, booster,
 * amplifier and controller counts by dividing and rounding up, writing each into the result it was
 * given. It then builds a panel-suggestion input from those counts, so they must be filled in
 * first. GetPanelSuggestion fetches the brand's rules through the injected CRUD operations and
 * scores each rule with GetOriginalValue, CheckRuleCondition and CheckOverallRule.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using static System.Net.Mime.MediaTypeNames;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    [ExcludeFromCodeCoverage]
    public class EstimationCalcStrategy : IBaseCalculationStrategy
    {
        /// <summary>
        /// The injected data access; it is read only by GetListOfRules to load the panel suggestion
        /// rules.
        /// </summary>
        private IEstimationCrudOperations estimationCrudOperations;

        public EstimationCalcStrategy(IEstimationCrudOperations EstimationCrudOperations)
        {
            this.estimationCrudOperations = EstimationCrudOperations;
        }

        /// <summary>
        /// Builds a fresh result, copies the brand id onto it before the calculation runs (so the
        /// BrandId check for PMB sees it), and returns the same object after
        /// CalculateEstimationData has filled it in place.
        /// </summary>
        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            EstimationCalculationResult estimationCalculationResult = new EstimationCalculationResult();
            // inputConfig must really be an EstimationCalculationConfig: the as-cast gives null
            // for any other type, and the BrandId read on the next line then throws
            // NullReferenceException.
            EstimationCalculationConfig estimationCalculationConfig = inputConfig as EstimationCalculationConfig;
            estimationCalculationResult.BrandId = estimationCalculationConfig.BrandId;
            CalculateEstimationData(estimationCalculationResult, inputConfig);

            return estimationCalculationResult;
        }

        #region "Estimation Tool Method"

        /// <summary>
        /// This method will calculate the estimation of sum of sensors and modules
        /// </summary>
        /// <param name="estimationCalculationResult"></param>
        private void CalculateEstimationData(EstimationCalculationResult estimationCalculationResult, CalculationConfig inputconfig)
        {
            EstimationCalculationConfig estimationCalcConfig = inputconfig as EstimationCalculationConfig;
            // Local copies of the divisors used below; loopSup and volCon are guarded against zero
            // before they are used as divisors.
            int loopCapacity = Constants.loopCapacity;
            int loopSup = Constants.loopSupported;
            int volCon = Constants.voiceController;

            // Sensor and module quantities are split by DeviceCategory; rows in any other category
            // count toward neither total.
            var totalSensors = estimationCalcConfig.Sensors.Where(x => x.DeviceCategory == Constants.SensorsKey).Select(x => x.totalQuantity);
            var totalModules = estimationCalcConfig.Sensors.Where(x => x.DeviceCategory == Constants.ModulesKey).Select(x => x.totalQuantity);
            // Despite its name, totalSesorsAndModules holds only the sum of sensor-category
            // quantities, and that sum is what becomes totalSensors and later TotalSensors in the
            // panel input.
            int totalSesorsAndModules = totalSensors.Sum();
            int sumModules = totalModules.Sum();

            estimationCalculationResult.totalSensors = totalSesorsAndModules;
            estimationCalculationResult.totalModules = sumModules;
            // The loop count is driven by whichever of the two totals is larger, not by their sum,
            // divided by the loop capacity and rounded up. For example, with 500 sensors, 300
            // modules and a capacity of 250, 500/250 = 2.0 gives an SLC of 2, while 501 sensors
            // would give 3.
            double value = (double)(totalSesorsAndModules > totalModules.Sum() ? totalSesorsAndModules : sumModules) / loopCapacity;
            estimationCalculationResult.SLC = (int)Math.Ceiling(value);
            // ILI_MB is the loop count divided by the supported loops per board, rounded up; e.g.
            // an SLC of 3 with 2 loops supported gives 2. A zero divisor yields 0 instead of a
            // division.
            if (loopSup != 0)
                estimationCalculationResult.ILI_MB = (int)Math.Ceiling((double)estimationCalculationResult.SLC / loopSup);
            else
                estimationCalculationResult.ILI_MB = 0;
            // PMB is computed only when BrandId is 1; for any other brand it keeps whatever value
            // the result object started with.
            if (estimationCalculationResult.BrandId == 1)
                estimationCalculationResult.PMB = Math.Ceiling((double)estimationCalculationResult.SLC / Constants.loopCard);


            // Calculating Notification Appliances
            var strobes = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.StrobeKey);
            var horn = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.HornKey);
            var speaker = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.SpeakerKey);
            var sounders = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.SounderKey);
            var chimes = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.ChimeKey);
            var speakerStrobe = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.SpeakerStrobeKey);
            var hornStrobe = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.HornStrobeKey);
            var chimeStrobe = estimationCalcConfig.Notifications.Where(x => x.DeviceCategory == Constants.ChimeStrobeKey);
            // These two filters select rows by their calculation flag rather than by category, so
            // a single device row can feed both its category total and a circuit total.
            var nacCircuit = estimationCalcConfig.Notifications.Where(x => x.nacCalculation.Equals('Y'));
            var speakerCircuit = estimationCalcConfig.Notifications.Where(x => x.speakerCalculation.Equals('Y'));

            // Each loop adds the totalQuantity of every matching row onto the result field; rows
            // with the same category are summed, not replaced.
            foreach (var dev in strobes)
                estimationCalculationResult.totalStrobes += dev.totalQuantity;

            foreach (var dev in horn)
                estimationCalculationResult.totalHorns += dev.totalQuantity;

            foreach (var dev in speaker)
                estimationCalculationResult.totalSpeakers += dev.totalQuantity;

            foreach (var dev in sounders)
                estimationCalculationResult.totalSounders += dev.totalQuantity;

            foreach (var dev in chimes)
                estimationCalculationResult.totalChimes += dev.totalQuantity;

            foreach (var dev in chimeStrobe)
                estimationCalculationResult.totalChimesStrobe += dev.totalQuantity;

            foreach (var dev in hornStrobe)
                estimationCalculationResult.totalHornStrobe += dev.totalQuantity;

            foreach (var dev in speakerStrobe)
                estimationCalculationResult.totalSpeakerStrobe += dev.totalQuantity;

            // nacCircuits first accumulates raw device quantities and is then overwritten on the
            // next line with the circuit count, so the order of these two steps matters.
            foreach (var dev in nacCircuit)
                estimationCalculationResult.nacCircuits += dev.totalQuantity;

            // Flagged device quantity divided by the average devices per circuit, rounded up; e.g.
            // 45 devices at 20 per circuit gives ceil(2.25) = 3 circuits.
            estimationCalculationResult.nacCircuits = Convert.ToInt32(Math.Ceiling((double)estimationCalculationResult.nacCircuits / Constants.avgNoCircuitsInNac));
            int powerSupplySelected = CommonHelper.GetPowerSupplySelected(estimationCalcConfig.powerSupplySelected);
            // Boosters are the circuit count divided by the value returned for the selected power
            // supply, rounded up; e.g. 3 circuits with a value of 2 gives 2 boosters.
            estimationCalculationResult.boosters = Convert.ToInt32(Math.Ceiling((double)estimationCalculationResult.nacCircuits / powerSupplySelected));

            foreach (var dev in speakerCircuit)
                estimationCalculationResult.speakerCircuits += dev.totalQuantity;
            // The raw speaker quantity is saved before speakerCircuits is overwritten with a
            // circuit count, because the amplifier calculation below needs the quantity, not the
            // circuits.
            float totalSpeakers = estimationCalculationResult.speakerCircuits;

            // Float division followed by rounding up; e.g. 130 speakers at 50 per circuit gives
            // ceil(2.6) = 3 speaker circuits.
            estimationCalculationResult.speakerCircuits = Convert.ToInt32(Math.Ceiling(totalSpeakers / Constants.avgNoCircuitsInSpeakers));
            // The branch runs only when ampSize converts to true, which for a numeric value means
            // nonzero, so the amplifier division never uses a zero divisor; e.g. 130 speakers with
            // ampSize 100 gives 2 amplifiers.
            if(Convert.ToBoolean((estimationCalcConfig.ampSize)))
                estimationCalculationResult.totalAmplifier = Convert.ToInt32(Math.Ceiling(totalSpeakers / estimationCalcConfig.ampSize));
            else
                estimationCalculationResult.totalAmplifier = 0;
            // When the voice controller constant is zero, the count is set to 0 rather than
            // dividing by it.
            if (volCon != 0)
                estimationCalculationResult.voiceControllers = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(estimationCalculationResult.totalAmplifier / volCon)));
            else
                estimationCalculationResult.voiceControllers = 0;

                // Annunciators may be null; in that case only totalAnnunciators is set explicitly,
                // and the peripheral and microphone totals keep their initial values.
                if (estimationCalcConfig.Annunciators != null)
            {
                var annunciators = estimationCalcConfig.Annunciators.Where(x => x.DeviceCategory == Constants.AnnuciatorsKey);
                var peripherals = estimationCalcConfig.Annunciators.Where(x => x.DeviceCategory == Constants.PeripheralsKey);
                var microphones = estimationCalcConfig.Annunciators.Where(x => x.DeviceCategory == Constants.MicrophonesKey);

                foreach (var dev in annunciators)
                    estimationCalculationResult.totalAnnunciators += dev.totalQuantity;

                foreach (var dev in peripherals)
                    estimationCalculationResult.totalPeripherals += dev.totalQuantity;

                foreach (var dev in microphones)
                    estimationCalculationResult.totalMicrophones += dev.totalQuantity;
            }
            else
                estimationCalculationResult.totalAnnunciators = 0;

            // The suggestion input is built from the counts computed above, so this step has to
            // stay after them; BrandName selects which rule set applies.
            PanelSuggestionInputEntity ps = new PanelSuggestionInputEntity();
            ps.BrandName = estimationCalcConfig.BrandName;
            ps.TotalAmplifiers = Convert.ToInt32(estimationCalculationResult.totalAmplifier);
            ps.TotalLoopCount = Convert.ToInt32(estimationCalculationResult.SLC);
            ps.TotalModules = Convert.ToInt32(estimationCalculationResult.totalModules);
            ps.TotalSensors = Convert.ToInt32(estimationCalculationResult.totalSensors);
            // Only panel names are carried into the result; an empty rule match leaves
            // suggestedPanel as an empty list rather than null.
            List<PanelSuggestionOutputEntity> result = GetPanelSuggestion(ps);
            estimationCalculationResult.suggestedPanel = new List<string>();
            foreach (var item in result)
            {
                estimationCalculationResult.suggestedPanel.Add(item.PanelName);
            }
        }

        /// <summary>
        /// This method is GetPanelsuggestionService
        /// </summary>
        /// <param name="panelSuggestionInput"></param>
        /// <returns></returns>
        private List<PanelSuggestionOutputEntity> GetPanelSuggestion(PanelSuggestionInputEntity panelSuggestionInput)
        {
            // Returned as-is, empty, when the input is null, the brand name is empty, or no rule
            // matches.
            List<PanelSuggestionOutputEntity> panelSuggestionOutputEntity = new List<PanelSuggestionOutputEntity>();
            try
            {
                if (panelSuggestionInput != null && !string.IsNullOrEmpty(panelSuggestionInput.BrandName))
                {
                    // GetListOfRules can return null when the store has nothing, which the next
                    // check handles together with the empty case.
                    var getAllRules = GetListOfRules(panelSuggestionInput.BrandName);
                    if (getAllRules != null && getAllRules.Count > 0)
                    {
                        // Rules are tried in the order the store returned them, and the first one
                        // whose combined result is true wins, so rule order decides which panel is
                        // suggested.
                        foreach (var item in getAllRules)
                        {
                            bool isRule1Satisfied = false;
                            bool isRule2Satisfied = false;
                            bool isRule3Satisfied = false;
                            bool isRule4Satisfied = false;

                            // The four conditions are nested: condition 2 is looked at only when
                            // condition 1 has a condition and column, condition 3 only when 2 has
                            // them, and so on. Any condition not evaluated stays false.
                            if (!string.IsNullOrEmpty(item.Condition1) && !string.IsNullOrEmpty(item.Column1))
                            {
                                Type tyPanelSuggestionRulesEntity = typeof(PanelSuggestionRulesEntity);
                                // The column name is matched case-insensitively against a property
                                // of the rule entity, and that property's value on this rule is
                                // the limit. If no property matches, the flag stays false.
                                foreach (var property in tyPanelSuggestionRulesEntity.GetProperties())
                                {
                                    if (property.Name.ToUpper() == item.Column1.ToUpper())
                                    {
                                        // Convert.ToInt32 turns a null property value into a limit
                                        // of 0. The actual value for the same column name comes
                                        // from GetOriginalValue.
                                        int valueLimit = Convert.ToInt32(property.GetValue(item, null));
                                        isRule1Satisfied = CheckRuleCondition(item.Condition1, valueLimit, GetOriginalValue(item.Column1, panelSuggestionInput));
                                        break;
                                    }
                                }

                                if (!string.IsNullOrEmpty(item.Condition2) && !string.IsNullOrEmpty(item.Column2))
                                {
                                    foreach (var property in tyPanelSuggestionRulesEntity.GetProperties())
                                    {
                                        if (property.Name.ToUpper() == item.Column2.ToUpper())
                                        {
                                            int valueLimit = Convert.ToInt32(property.GetValue(item));
                                            isRule2Satisfied = CheckRuleCondition(item.Condition2, valueLimit, GetOriginalValue(item.Column2, panelSuggestionInput));
                                            break;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(item.Condition3) && !string.IsNullOrEmpty(item.Column3))
                                    {
                                        foreach (var property in tyPanelSuggestionRulesEntity.GetProperties())
                                        {
                                            if (property.Name.ToUpper() == item.Column3.ToUpper())
                                            {
                                                int valueLimit = Convert.ToInt32(property.GetValue(item));
                                                isRule3Satisfied = CheckRuleCondition(item.Condition3, valueLimit, GetOriginalValue(item.Column3, panelSuggestionInput));
                                                break;
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(item.Condition4) && !string.IsNullOrEmpty(item.Column4))
                                        {
                                            foreach (var property in tyPanelSuggestionRulesEntity.GetProperties())
                                            {
                                                if (property.Name.ToUpper() == item.Column4.ToUpper())
                                                {
                                                    int valueLimit = Convert.ToInt32(property.GetValue(item));
                                                    isRule4Satisfied = CheckRuleCondition(item.Condition4, valueLimit, GetOriginalValue(item.Column4, panelSuggestionInput));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The per-condition flags are combined using the rule's connectors,
                            // read left to right.
                            if (CheckOverallRule(item.Connector1, item.Connector2, item.Connector3, isRule1Satisfied, isRule2Satisfied, isRule3Satisfied, isRule4Satisfied))
                            {
                                PanelSuggestionOutputEntity panelSuggestionOutput = new PanelSuggestionOutputEntity();
                                panelSuggestionOutput.PanelName = item.PanelName;
                                panelSuggestionOutputEntity.Add(panelSuggestionOutput);
                                // The matched panel is added first, then a companion panel may be
                                // appended depending on the loop count.
                                CheckforSpecialPanels(panelSuggestionOutput, panelSuggestionOutputEntity, panelSuggestionInput.TotalLoopCount);
                                // Stops at the first satisfied rule, so at most one rule-driven
                                // panel is returned, plus any companion added just above.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The no-rules case only writes to the console and returns the empty list;
                        // no exception is raised.
                        Console.WriteLine("No Rule is found to suggest a panel for " + panelSuggestionInput.BrandName);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return panelSuggestionOutputEntity;
        }
        /// <summary>
        /// Mutates the output list in place when the suggested panel name equals the special main
        /// panel constant; otherwise it does nothing.
        /// </summary>
        private void CheckforSpecialPanels(PanelSuggestionOutputEntity panel, List<PanelSuggestionOutputEntity> output, int loopCount)
        {
            if (panel.PanelName == Constants.SpecialPanelMainGWFCI)
            {
                // The companion panel is added only above two loops; e.g. a loop count of 3 gives
                // two names, while 2 gives just the main panel.
                if (loopCount > 2)
                {
                    PanelSuggestionOutputEntity panelSuggestionOutput = new PanelSuggestionOutputEntity();
                    panelSuggestionOutput.PanelName = Constants.SupportedPanelGWFCI;
                    output.Add(panelSuggestionOutput);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// This method will check the rule condition and return the result.
        /// </summary>
        /// <param name="connector1"></param>
        /// <param name="connector2"></param>
        /// <param name="connector3"></param>
        /// <param name="isRule1Satisfied"></param>
        /// <param name="isRule2Satisfied"></param>
        /// <param name="isRule3Satisfied"></param>
        /// <param name="isRule4Satisfied"></param>
        /// <returns></returns>
        private bool CheckOverallRule(string connector1, string connector2, string connector3, bool isRule1Satisfied, bool isRule2Satisfied, bool isRule3Satisfied, bool isRule4Satisfied)
        {
            /* Logic for determining the output of the Rule will be.
             * 
             * If there are 4 rules:
             * Rule1 && Rule 2 && Rule 3 && Rule4
             * Rule1 && Rule 2 && Rule 3 || Rule 4
             * Rule1 && Rule 2 || Rule 3 && Rule 4
             * Rule1 && Rule 2 || Rule 3 || Rule 4
             * Rule1 || Rule 2 && Rule 3 && Rule 4
             * Rule1 || Rule 2 && Rule 3 || Rule 4
             * Rule1 || Rule 2 || Rule 3 && Rule 4
             * Rule1 || Rule 2 || Rule 3 || Rule 4
             */
            if (!string.IsNullOrEmpty(connector1) && !string.IsNullOrEmpty(connector2) && !string.IsNullOrEmpty(connector3))
            {
                // Connectors are uppercased before comparison, but the constants are not, so a
                // match depends on the constants being uppercase. C# binds && tighter than ||, so
                // each mixed expression groups the AND terms first; e.g. OR, AND, AND means rule1
                // || (rule2 && rule3 && rule4).
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.AndConnector && connector3.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied && isRule2Satisfied && isRule3Satisfied && isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.AndConnector && connector3.ToUpper() == Constants.OrConnector)
                {
                    // Here rule4 alone can satisfy the rule: with rules 1 to 3 false and rule4
                    // true the result is true.
                    return isRule1Satisfied && isRule2Satisfied && isRule3Satisfied || isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.OrConnector && connector3.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied && isRule2Satisfied || isRule3Satisfied && isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.OrConnector && connector3.ToUpper() == Constants.OrConnector)
                {
                    return isRule1Satisfied && isRule2Satisfied || isRule3Satisfied || isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.AndConnector && connector3.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied || isRule2Satisfied && isRule3Satisfied && isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.AndConnector && connector3.ToUpper() == Constants.OrConnector)
                {
                    return isRule1Satisfied || isRule2Satisfied && isRule3Satisfied || isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.OrConnector && connector3.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied || isRule2Satisfied || isRule3Satisfied && isRule4Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.OrConnector && connector3.ToUpper() == Constants.OrConnector)
                {
                    return isRule1Satisfied || isRule2Satisfied || isRule3Satisfied || isRule4Satisfied;
                }
            }
            else if (!string.IsNullOrEmpty(connector1) && !string.IsNullOrEmpty(connector2))
            {
                // With only two connectors, rule4 is ignored. This branch is reached only when
                // connector3 is empty, because the three-connector branch above catches every case
                // where all three are set.
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied && isRule2Satisfied && isRule3Satisfied;
                }
                if (connector1.ToUpper() == Constants.AndConnector && connector2.ToUpper() == Constants.OrConnector)
                {

                    return isRule1Satisfied && isRule2Satisfied || isRule3Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.OrConnector)
                {
                    return isRule1Satisfied || isRule2Satisfied || isRule3Satisfied;
                }
                if (connector1.ToUpper() == Constants.OrConnector && connector2.ToUpper() == Constants.AndConnector)
                {
                    // Grouping example: rule1 false, rule2 true, rule3 true gives false || (true
                    // && true) = true.
                    return isRule1Satisfied || isRule2Satisfied && isRule3Satisfied;
                }
            }
            else if (!string.IsNullOrEmpty(connector1))
            {
                // With one connector, anything other than the AND constant is treated as OR.
                if (connector1.ToUpper() == Constants.AndConnector)
                {
                    return isRule1Satisfied && isRule2Satisfied;
                }
                else
                    return isRule1Satisfied || isRule2Satisfied;
            }
            else
            {
                // With no first connector only rule1 decides, even if later connectors are set.
                return isRule1Satisfied;
            }
            // Reached when the connectors are set but form a combination not handled above, such
            // as an unrecognized word; the rule then counts as not satisfied.
            return false;
        }

        /// <summary>
        /// This method will give the list of panel suggestion rules present in the database for the passed brand Name.
        /// </summary>
        /// <param name="BrandName"></param>
        /// <returns></returns>
        private List<PanelSuggestionRulesEntity> GetListOfRules(string BrandName)
        {
            // Loads every rule from the store and filters in memory; a null or empty list is
            // returned unfiltered.
            List<PanelSuggestionRulesEntity> getAllRules = estimationCrudOperations.GetPanelSuggestionRules();
            if (getAllRules != null && getAllRules.Count > 0)
            {
                // Brand names are compared case-insensitively, and a rule whose BrandName is null
                // would throw here during the ToUpper call.
                getAllRules = getAllRules.FindAll(r => r.BrandName.ToUpper() == BrandName.ToUpper());
            }

            return getAllRules;
        }

        /// <summary>
        /// This method will give the value based on the column name.
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="panelSuggestionInput"></param>
        /// <returns></returns>
        public int GetOriginalValue(string colName, PanelSuggestionInputEntity panelSuggestionInput)
        {
            // The same column name serves two purposes: it selects the limit property on the rule
            // entity and, here, the matching actual total from the input, which is why the case
            // labels end in LIMIT.
            switch (colName.ToUpper())
            {
                case "TOTALSENSORSLIMIT":
                    return panelSuggestionInput.TotalSensors;
                case "TOTALMODULESLIMIT":
                    return panelSuggestionInput.TotalModules;
                case "TOTALSENSORSANDMODULESLIMIT":
                    // The combined column adds the sensor and module totals from the input; e.g.
                    // 500 sensors and 300 modules compare as 800.
                    return panelSuggestionInput.TotalModules + panelSuggestionInput.TotalSensors;
                case "TOTALAMPLIFIERSLIMIT":
                    return panelSuggestionInput.TotalAmplifiers;
                case "TOTALLOOPSLIMIT":
                    return panelSuggestionInput.TotalLoopCount;
                // An unrecognized column gives an actual value of 0, which can still satisfy an
                // equal or lesser-than condition.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// This method will evaluate condition and return the boolean ouput.
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="valueLimit"></param>
        /// <param name="originalVal"></param>
        /// <returns></returns>
        private bool CheckRuleCondition(string condition, int valueLimit, int originalVal)
        {
            // Condition names are matched case-insensitively. Comparisons are strict; e.g. a limit
            // of 250 with an actual value of 250 passes Equal but fails GreaterThan and
            // LesserThan.
            if (condition.ToUpper() == Constants.Equal.ToUpper())
            {
                if (valueLimit == originalVal)
                    return true;
                else
                    return false;
            }
            else if (condition.ToUpper() == Constants.GreaterThan.ToUpper())
            {
                // The actual value goes on the left, so GreaterThan means the actual count exceeds
                // the rule's limit.
                if (originalVal > valueLimit)
                    return true;
                else
                    return false;
            }
            else if (condition.ToUpper() == Constants.LesserThan.ToUpper())
            {
                if (originalVal < valueLimit)
                    return true;
                else
                    return false;
            }
            // An unrecognized condition string counts as not satisfied.
            return false;
        }

        #endregion
    }
}
