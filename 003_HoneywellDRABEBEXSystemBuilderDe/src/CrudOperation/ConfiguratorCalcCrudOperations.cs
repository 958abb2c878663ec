/*
 * Stores and reads configurator calculations for a project through the configurator repository.
 * Each calculation record holds a list of input configs keyed by serial number. Saving first gives
 * serial numbers to inputs that lack one, then creates a new record or merges the inputs into an
 * existing one. Reads of a single calculation, and imports, pass the stored configs through a
 * backward-compatibility step. That step rebuilds the mandatory question trees for two brand/panel
 * combinations from the current input question definitions and carries the old answers over. The
 * remaining lookups resolve brands, panel variants and panel data from the data-sheet repository.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    public class ConfiguratorCalcCrudOperations : IConfiguratorCalcCrudOperations
    {
        private readonly IBrandRepository brandRepository;
        /// <summary>
        /// Repositories that are assigned only in the constructor; they are used for question
        /// definitions, brand calculator data and calculation records.
        /// </summary>
        IDeviceSettingRepository deviceSettingRepository; IDataSheetRepository calculatorDataRepository; IDesignToolConfigRepository<ConfiguratorDBConfig> configuratorRepository;
        /// <summary>
        /// Shared helper that hands out serial numbers unique within a project and calculation.
        /// </summary>
        private readonly ICommonCrudOperations _commonCrudOperations;
        public ConfiguratorCalcCrudOperations(IDeviceSettingRepository deviceSettingRepository, IDataSheetRepository calculatorDataRepository, IDesignToolConfigRepository<ConfiguratorDBConfig> configuratorRepository, IBrandRepository brandRepository, ICommonCrudOperations commonCrudOperations)
        {
            this.deviceSettingRepository = deviceSettingRepository;
            this.calculatorDataRepository = calculatorDataRepository;
            this.configuratorRepository = configuratorRepository;
            this.brandRepository = brandRepository;
            _commonCrudOperations = commonCrudOperations;
        }
        /// <summary>
        /// Serial numbers are assigned before the branch so that both the create path and the
        /// update path store the renumbered inputs. On update, stored entries whose SerialNo
        /// matches any incoming one are removed, then every incoming entry is appended, so a
        /// re-saved serial replaces its entry instead of duplicating it. Example: stored serials 1
        /// and 2 with incoming 2 and 3 end as 1, the new 2, then 3. The returned model carries the
        /// old-to-new serial mapping plus the calculation id.
        /// </summary>
        public SaveCalculationResultViewModel SaveConfiguratorInputConfig(ExportImportProjectInfo<List<ConfiguratorInputConfig>> config)
        {
            ConfiguratorDBConfig configurator = null;
            // A null or empty CalculationId marks a first save, which creates a record with a
            // fresh Guid id.
            var isNewCalculation = string.IsNullOrEmpty(config.CalculationId);
            var uniqueNumber = UpdateUniqueSerialNumber(config);
            if (isNewCalculation)
            {
                configurator = new ConfiguratorDBConfig() { Id = Guid.NewGuid().ToString(), ProjectId = config.ProjectId, configuratorImportConfigs = config.ExportInputConfig };
                configuratorRepository.Create(configurator);
            }
            else
            {
                configurator = configuratorRepository.Read(config.CalculationId);
                foreach (var inputConfig in config.ExportInputConfig)
                {
                    configurator.configuratorImportConfigs.RemoveAll(a => a.SerialNo == inputConfig.SerialNo);
                }
                configurator.configuratorImportConfigs.AddRange(config.ExportInputConfig);
                configuratorRepository.Update(configurator);
            }
            // The id is taken from the created or read record, so a caller of a first save learns
            // the generated Guid here.
            uniqueNumber.CalculationId = configurator.Id;
            return uniqueNumber;
        }
        /// <summary>
        /// Works on the inputs in place: each input without a serial, or every input when Refresh
        /// is set, gets one new number from the common helper. newNos gathers the numbers already
        /// handed out in this loop and is passed to each request. Inputs that keep their serial
        /// report the same value as old and new. If the helper returns nothing, the input keeps its
        /// serial and its detail entry has no old or new value. The detail list follows input
        /// order.
        /// </summary>
        private SaveCalculationResultViewModel UpdateUniqueSerialNumber(ExportImportProjectInfo<List<ConfiguratorInputConfig>> config)
        {
            SaveCalculationResultViewModel ids = new SaveCalculationResultViewModel();
            ids.Ids = new List<SerialNoDetails>();
            var newNos = new List<int>();
            foreach (var input in config.ExportInputConfig)
            {
                var id = new SerialNoDetails();
                if (string.IsNullOrEmpty(input.SerialNo) || config.Refresh)
                {
                    var serialNos = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.Configurator, config.ProjectId, config.CalculationId, newNos, 1);
                    if (serialNos != null && serialNos.Any())
                    {
                        id.OldSerialNo = input.SerialNo;
                        id.NewSerialNo = serialNos[0];
                        input.SerialNo = serialNos[0];
                        // Recorded as an integer so that later requests in the same loop receive
                        // the numbers already assigned.
                        newNos.Add(serialNos[0].ToInt32());
                    }
                }
                else
                {
                    id.OldSerialNo = id.NewSerialNo = input.SerialNo;
                }
                ids.Ids.Add(id);
            }
            return ids;
        }
        /// <summary>
        /// The record is created with the Id it already carries, and that Id is returned. The
        /// compatibility step runs first, so the stored questions are in their current form.
        /// </summary>
        public string ImportConfiguratorInputConfig(ConfiguratorDBConfig config)
        {
            var panelQuestionsMandatoryExImpt = ImportOldProjectBackWardCompability(config.configuratorImportConfigs);
            config.configuratorImportConfigs = panelQuestionsMandatoryExImpt;
            configuratorRepository.Create(config);
            return config.Id;
        }
        /// <summary>
        /// The brand id is resolved to a brand name, because question definitions are looked up by
        /// brand name and panel. If no brand matches, a null name is passed on.
        /// </summary>
        public List<InputQuestion> GetInputQuestions(int brandId, string panel)
        {
            var brand = calculatorDataRepository.GetAllBrands().FirstOrDefault(x => x.BrandId == brandId)?.BrandName;
            var listInputQuestions = deviceSettingRepository.GetInputQuestions(brand, panel);
            return listInputQuestions;
        }
        /// <summary>
        /// Panel ids are numbered from 1 in list order, because Interlocked.Increment returns the
        /// incremented value. Example: three variants get ids 1, 2 and 3. The ids therefore depend
        /// only on position, not on anything stored with the panel.
        /// </summary>
        public List<PanelOptionsViewModel> GetPanelOptions(int brandId)
        {
            var panelVariants = calculatorDataRepository.GetBrandCalculatorData<ConfiguratorData>(brandId, CalculatorType.Configurator).ConfiguratorPanels.Select(a => new PanelOptionsViewModel() { PanelVariantName = a.PanelVariant }).ToList();
            var panelId = 0;
            panelVariants.ForEach(a => a.PaneVariantlId = Interlocked.Increment(ref panelId));
            return panelVariants;
        }
        /// <summary>
        /// An unknown variant yields an empty panel instead of null. The parts collection is then
        /// switched to case-insensitive before it is returned, which requires ConfiguratorParts to
        /// be non-null on both paths.
        /// </summary>
        public ConfiguratorPanel GetPanelData(int brandId, string panelVariant)
        {
            ConfiguratorPanel configuratorPanel = calculatorDataRepository.GetBrandCalculatorData<ConfiguratorData>(brandId, CalculatorType.Configurator).ConfiguratorPanels.FirstOrDefault(a => a.PanelVariant == panelVariant) ?? new ConfiguratorPanel() { };
            configuratorPanel.ConfiguratorParts.CaseSensitive = false;
            return configuratorPanel;
        }
        public List<CalculationViewModel> GetConfiguratorCalculationList(string projectId)
        {
            List<CalculationViewModel> result = new List<CalculationViewModel>();
            // A null result from ReadByToolName falls through to the empty list.
            var normCalcs = configuratorRepository.ReadByToolName(CalculatorType.Configurator.ToString())?.Where(a => a.ProjectId == projectId);
            if (normCalcs != null && normCalcs.Any())
            {

                // Records with a null or empty config list are skipped, so a calculation emptied
                // by DeleteCalculation disappears from this list. Each config is paired with its
                // record and grouped by (BrandId, record Id): one record whose configs span two
                // brands yields two view models sharing a CalculationId. BrandId must parse as an
                // integer for the brand name lookup.
                result = normCalcs.Where(config => config.configuratorImportConfigs != null && config.configuratorImportConfigs.Any()).SelectMany(config => config.configuratorImportConfigs, (config, item) => { return new { config, item }; }).GroupBy(x => new { BrandId = x.item.BrandId, Id = x.config.Id }, y => y.item).Select(g => new CalculationViewModel()
                {
                    CalculationId = g.Key.Id,
                    BrandId = g.Key.BrandId,
                    BrandName = brandRepository.GetBrandName(int.Parse(g.Key.BrandId)),
                    CalculationVariants = (from variant in g
                                           select new CalculationVariant()
                                           {
                                               // Each variant lists its serial number and unique
                                               // panel variant name, in the order the configs are
                                               // stored.
                                               SerialNo = variant.SerialNo,
                                               VariantName = variant.PanelVariantUniqueName
                                           }).ToList()
                }).ToList();
            }
            return result;
        }
        public ExportImportProjectInfo<List<ConfiguratorInputConfig>> GetConfiguratorInputConfig(string calculationId)
        {
            // The compatibility step changes the stored config objects in place before they are
            // returned. It does not save them back.
            ConfiguratorDBConfig configurator = configuratorRepository.Read(calculationId);
            return new ExportImportProjectInfo<List<ConfiguratorInputConfig>>() { ProjectId = configurator.ProjectId, CalculationId = configurator.Id, ExportInputConfig = ImportOldProjectBackWardCompability(configurator.configuratorImportConfigs) };
        }
        /// <summary>
        /// Renames legacy question labels to their current constant labels and then links child
        /// questions to their parents through EnableChild. Only inputs with at least one panel
        /// question are processed. In the mandatory questions only the first "Number of Buttons"
        /// label is renamed, because of the break. FiberType questions are also re-parented under
        /// the audio riser media question.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static void ImportOldProject(ExportImportProjectInfo<List<ConfiguratorInputConfig>> panelAndProjectInfo)
        {
            if (panelAndProjectInfo != null && panelAndProjectInfo.ExportInputConfig.Count > 0)
            {
                foreach (var exInput in panelAndProjectInfo.ExportInputConfig)
                {
                    if (exInput.PanelQuestions.Count > 0)
                    {
                        foreach (var item in exInput.PanelQuestionsMandatory)
                        {
                            if (item.Label.Trim() == "Number of Buttons".Trim())
                            {
                                item.Label = Constants.NoOfACMButtons;
                                break;
                            }
                        }
                        foreach (var item in exInput.PanelQuestions)
                        {
                            if (item.Label.Trim() == "FiberType")
                            {
                                item.Label = Constants.AudioFiberType;
                                item.ParentValue = Constants.Fiber;
                                item.Parent.Clear();
                                item.Parent.Add(Constants.AudioRiserMedia);
                            }
                            if (item.Label.Trim() == "Audio Riser Fiber Class")
                            {
                                item.Label = Constants.AudioRiserMediaFiberClass;
                            }
                            if (item.Label.Trim() == "Network Sub Type".Trim())
                            {
                                string networksubType = item.SelectedValue;
                                // Four legacy spellings of the network sub type answer are mapped
                                // to current constants; any other value is written back unchanged.
                                switch (networksubType)
                                {
                                    case "fiber muti-mode":
                                        networksubType = Constants.FiberMultimode;
                                        break;
                                    case "fiber single -mode":
                                        networksubType = Constants.FiberSinglemode;
                                        break;
                                    case "wire & single mode":
                                        networksubType = Constants.WireSinglemode;
                                        break;
                                    case "fiber single -mode  & Multi mode":
                                        networksubType = Constants.FiberSinglemodeMultimode;
                                        break;
                                }
                                item.SelectedValue = networksubType;
                            }
                            if (item.Label.Trim() == "Audio Riser".Trim())
                            {
                                item.Label = Constants.AudioRiserMedia;
                            }

                        }
                        EnableChild(exInput);
                    }
                }
            }
        }
        /// <summary>
        /// For each panel question that has a parent, only its first parent label is used. If that
        /// label is the audio riser media label, the question is also attached under the matching
        /// child of the "Voice" mandatory question. It is then attached to every top-level
        /// mandatory question with that label. Each match sets HasChild, takes the parent's
        /// selected value as ParentValue and appends the question to the parent's children. When
        /// several parents match, ParentValue ends with the last match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static void EnableChild(ConfiguratorInputConfig exInput)
        {
            foreach (var item in exInput.PanelQuestions)
            {
                if (item.Parent.Count > 0)
                {
                    var parentLabel = item.Parent.Select(x => x).AsEnumerable().Select(x => x).FirstOrDefault();
                    if (parentLabel == Constants.AudioRiserMedia)
                    {
                        var parent2 = exInput.PanelQuestionsMandatory.Where(x => x.Label == "Voice").Select(x => x.ChildQuestions).FirstOrDefault();
                        if (parent2 != null)
                        {
                            foreach (var child in parent2)
                            {
                                if (parentLabel == child.Label)
                                {
                                    child.HasChild = true;
                                    item.ParentValue = child.SelectedValue;
                                    child.ChildQuestions.Add(item);
                                }
                            }
                        }
                    }
                    foreach (var child in exInput.PanelQuestionsMandatory)
                    {
                        if (parentLabel == child.Label)
                        {
                            child.HasChild = true;
                            item.ParentValue = child.SelectedValue;
                            child.ChildQuestions.Add(item);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes every config with the given serial and updates the record. The record is kept
        /// even when its list becomes empty.
        /// </summary>
        public void DeleteCalculation(string calculationId, string serialNo)
        {
            ConfiguratorDBConfig configurator = configuratorRepository.Read(calculationId);
            configurator.configuratorImportConfigs.RemoveAll(a => a.SerialNo == serialNo);
            configuratorRepository.Update(configurator);
        }
        /// <summary>
        /// Upgrades configs whose mandatory questions lack the water-releasing-zones label or the
        /// cellular-gateway label. Only two brand id, brand name and panel name combinations
        /// qualify. For those, the current question definitions are fetched and converted, the old
        /// answers are copied onto them, and they replace the mandatory list. A config that has
        /// both labels is left as it is. A null or empty list is returned unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        List<ConfiguratorInputConfig> ImportOldProjectBackWardCompability(List<ConfiguratorInputConfig> config)
        {
            if (config != null && config.Count > 0)
            {
                foreach (var item in config)
                {
                    var hasWaterReleasingZones = item.PanelQuestionsMandatory.FindAll(x => x.Label.Trim() == Constants.NoOfWaterReleasingZones).Count;
                    var hasCellular = item.PanelQuestionsMandatory.FindAll(x => x.Label.Trim() == Constants.GatewayCellular).Count;
                    if (hasWaterReleasingZones == 0 || hasCellular == 0)
                    {
                        int brandId = Convert.ToInt32(item.BrandId);
                        string brandName = item.BrandName, panelName = item.PanelVariantName;
                        // The && operators bind tighter than ||, so the test is either brand id 1
                        // with its name and panel, or brand id 10 with its name and panel. Both
                        // must match exactly, including case.
                        if (brandId == 1 && brandName == "Notifier UL" && panelName == "Inspire N16" || brandId == 10 && brandName == "Honeywell UL" && panelName == "XLS-4000")
                        {
                            var data = GetInputQuestions(brandId, panelName);
                            var newImportItem = new List<QuestionImportConfig>();
                            foreach (var input in data)
                            {
                                var newInport = ConvertInput(input);
                                newImportItem.Add(newInport);
                            }
                            foreach (var newItems in newImportItem)
                            {
                                foreach (var oldInput in item.PanelQuestionsMandatory)
                                {
                                    // The old LED label is renamed to the ACM form on the first
                                    // pass, before the comparison below. Its answer therefore
                                    // lands on the renamed question in the current definitions.
                                    if (oldInput.Label.Trim() == Constants.NoOfLEDs)
                                    {
                                        oldInput.Label = Constants.NoOfLEDsACM;
                                    }
                                    // Top-level answers are matched on trimmed label alone. If
                                    // several old questions share a label, the last one wins.
                                    if (oldInput.Label.Trim() == newItems.Label.Trim())
                                    {
                                        newItems.SelectedValue = oldInput.SelectedValue;
                                    }
                                    if (oldInput.ChildQuestions != null && newItems.ChildQuestions != null)
                                    {
                                        foreach (var newChild in newItems.ChildQuestions)
                                        {
                                            foreach (var child in oldInput.ChildQuestions)
                                            {
                                                // A child needs both its label and its ParentValue
                                                // to match, since the same child label can appear
                                                // under different parent answers.
                                                if (child.Label.Trim() == newChild.Label.Trim() && child.ParentValue.Trim() == newChild.ParentValue.Trim())
                                                {
                                                    newChild.SelectedValue = child.SelectedValue;
                                                }
                                                // Descends one more level only. Answers below
                                                // grandchildren are not carried over.
                                                if (newChild.ChildQuestions != null && newChild.ChildQuestions.Count > 0 && child.ChildQuestions != null && child.ChildQuestions.Count > 0)
                                                {
                                                    ImportChildQuestionBackWard(newChild, child);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Old mandatory questions with no counterpart in the current
                            // definitions are dropped by this replacement.
                            item.PanelQuestionsMandatory.Clear();
                            item.PanelQuestionsMandatory.AddRange(newImportItem);
                        }
                    }
                }
            }
            return config;
        }
        /// <summary>
        /// Copies grandchild answers where the trimmed label and trimmed ParentValue both match. A
        /// null ParentValue on either side would throw at Trim. The guard repeats the caller's
        /// checks, so a direct call with empty child lists does nothing.
        /// </summary>
        private void ImportChildQuestionBackWard(QuestionImportConfig newChild, QuestionImportConfig child)
        {
            if (newChild.ChildQuestions != null && newChild.ChildQuestions.Count > 0 && child.ChildQuestions != null && child.ChildQuestions.Count > 0)
            {
                foreach (var newGrandChild in newChild.ChildQuestions)
                {

                    foreach (var grandChild in child.ChildQuestions)
                    {
                        if (grandChild.Label.Trim() == newGrandChild.Label.Trim() && grandChild.ParentValue.Trim() == newGrandChild.ParentValue.Trim())
                        {
                            newGrandChild.SelectedValue = grandChild.SelectedValue;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Builds an import question from a definition field by field and recurses through the
        /// children. ChildQuestions is created only when HasChild is true, so definitions whose
        /// HasChild is false keep whatever the default for that property is, even if they list
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        QuestionImportConfig ConvertInput(InputQuestion item)
        {
            var result = new QuestionImportConfig();
            result.Label = item.Label;
            result.IsVisible = item.isVisible;
            result.HasChild = item.HasChild;
            result.ParentValue = item.ParentValue;
            result.Values = item.Values;
            result.ControlType = item.ControlType;
            result.SelectedValue = item.SelectedValue;
            if (item.HasChild)
            {
                result.ChildQuestions = new List<QuestionImportConfig>();
                foreach (var c in item.ChildQuestions)
                {
                    var c1 = ConvertInput(c);
                    result.ChildQuestions.Add(c1);
                }

            }
            return result;
        }
    }
}
