/*
 * Serves the battery calculator: it turns a brand's battery calculator data into view models for
 * panel options, loop devices, auxiliary devices, panel modules, loop cards and battery sizes, and
 * stores per-project calculation configs. Most lookups first load the brand's
 * BatteryCalculatorData through calculatorDataRepository and then pick one panel variant, either
 * by PanelId or by name with spaces and case ignored. Saved configs live in
 * BatteryCalculatorDBConfig documents, each holding a list of input configs told apart by
 * SerialNo. Saving assigns a serial number first when the input has none, and extracting one input
 * fills in defaults through ApplyDefaultsValues. Flags stored as text count as true only when they
 * equal "Y", so null, empty or any other text gives false.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Holds only the injected repositories and ICommonCrudOperations and keeps no other state
    /// between calls, so each method asks the repositories again for the data it needs.
    /// </summary>
    public class BatteryCalcCrudOperations : IBatteryCalcCrudOperations
    {
        /// <summary>
        /// Source of each brand's BatteryCalculatorData, always fetched with CalculatorType.Battery
        /// by the methods that need panel variants.
        /// </summary>
        private IDataSheetRepository calculatorDataRepository;
        /// <summary>
        /// Supplies battery requirements, battery sizes and battery standards, which are returned
        /// as the repository gives them.
        /// </summary>
        private IDeviceSettingRepository deviceSettingRepository;
        private IBrandRepository brandRepository;
        /// <summary>
        /// Store of BatteryCalculatorDBConfig documents; each document has an Id, a ProjectId and a
        /// list of input configs that are told apart by SerialNo.
        /// </summary>
        private IDesignToolConfigRepository<BatteryCalculatorDBConfig> batteryCalculatorRepository;
        /// <summary>
        /// _commonCrudOperations is used here only to hand out serial numbers for new inputs;
        /// panelAndDeviceRepository supplies cable types, electrical basics and validation
        /// settings.
        /// </summary>
        private ICommonCrudOperations _commonCrudOperations; private readonly IPanelAndDeviceRepository panelAndDeviceRepository;

        /// <summary>
        /// Keeps all six dependencies as given; no argument is checked for null here, so a missing
        /// one surfaces only when a method that uses it runs.
        /// </summary>
        public BatteryCalcCrudOperations(IDataSheetRepository calculatorDataRepository, IDeviceSettingRepository deviceSettingRepository, IBrandRepository brandRepository, IDesignToolConfigRepository<BatteryCalculatorDBConfig> batteryCalculatorRepository
            , ICommonCrudOperations commonCrudOperations, IPanelAndDeviceRepository panelAndDeviceRepository)
        {
            this.calculatorDataRepository = calculatorDataRepository;
            this.deviceSettingRepository = deviceSettingRepository;
            this.brandRepository = brandRepository;
            this.batteryCalculatorRepository = batteryCalculatorRepository;
            _commonCrudOperations = commonCrudOperations;
            this.panelAndDeviceRepository = panelAndDeviceRepository;
        }

        /// <summary>
        /// Builds one option set per panel variant of the brand, in stored order: selectable loop
        /// and backplane counts, NAC and battery sharing rows with zero currents, and the variant's
        /// load limits.
        /// </summary>
        public List<PanelOptionsViewModel> GetPanelOptions(int brandId)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<PanelOptionsViewModel> panelOptionsViewModels = new List<PanelOptionsViewModel>();

            // index counts the foreach passes, so PanelVariants[index] below always refers to the
            // same variant as panelVariant.
            int index = 0;
            foreach (PanelVariant panelVariant in calculatorData?.PanelVariants)
            {
                PanelOptionsViewModel panelOptionsViewModel = new PanelOptionsViewModel();
                // The option's Id is the variant's PanelId, the same key the id-based lookups
                // below take as panelVariantId.
                panelOptionsViewModel.PanelVariant = new KeyValData() { Id = panelVariant.PanelId, Value = panelVariant.PanelVariantName };
                List<KeyValData> noofLoops = new List<KeyValData>();
                List<KeyValData> noofBackplanes = new List<KeyValData>();
                List<NACCalculationConfig> nACAttached = new List<NACCalculationConfig>();
                List<BatterySharingCalculationConfig> batterySharings = new List<BatterySharingCalculationConfig>();
                int defaultLoop = Convert.ToInt32(panelVariant.MaxLoopsCount);
                int defaultBackplanes = Convert.ToInt32(panelVariant.MaxSlotsCount);
                int defaultNACs = Convert.ToInt32(panelVariant.CurrentLoadLimit);
                // DefaultBatterySize is converted to an int here and reported as BatteryLoadlimit
                // of the option set.
                int defaultBatteryLoadlimit = Convert.ToInt32(panelVariant.DefaultBatterySize);
                int noOfNac = calculatorData.PanelVariants[index].NACCircuit;
                int noOfBatterySharing = calculatorData.PanelVariants[index].DefaultBatterySharing;
                // Decides how the rows are named: sounder circuit names when true, NAC names
                // otherwise, each followed by its 1-based number.
                bool IsSounderCircuit = calculatorData.PanelVariants[index].IsSounderCircuit;

                // Loop choices run from 1 up to MaxLoopsCount inclusive; a maximum of 4 gives 1,
                // 2, 3, 4, and a maximum of 0 gives an empty list.
                for (int i = 1; i <= defaultLoop; i++)
                {
                    noofLoops.Add(new KeyValData() { Id = i, Value = i.ToString() });
                }

                // One row per NAC circuit of the variant, each starting at zero alarm and zero
                // quiescent current; with NACCircuit = 3 the names end in 1, 2 and 3.
                for (int i = 1; i <= noOfNac; i++)
                {
                    nACAttached.Add(new NACCalculationConfig()
                    {
                        NACName = IsSounderCircuit ? Constants.sounderCircuitName + i.ToString() : Constants.nacCircuitName + i.ToString(),
                        NACAlaram = 0,
                        NACQuiscent = 0,
                    });
                }

                // DefaultBatterySharing sets how many battery sharing rows are made, again
                // numbered from 1 with zero currents.
                for (int i = 1; i <= noOfBatterySharing; i++)
                {
                    batterySharings.Add(new BatterySharingCalculationConfig()
                    {
                        BatterySharingName = Constants.bsName + i.ToString(),
                        BatterySharingAlaram = 0,
                        BatterySharingQuiscent = 0,
                    });
                }

                // Backplane choices start at 6 and step by 2 up to MaxSlotsCount; a maximum of 11
                // gives 6, 8, 10, and any maximum below 6 gives no choices.
                for (int i = 6; i <= defaultBackplanes; i += 2)
                {
                    noofBackplanes.Add(new KeyValData() { Id = i, Value = i.ToString() });
                }

                panelOptionsViewModel.NoofLoops = noofLoops;
                panelOptionsViewModel.NoofBackPlanes = noofBackplanes;
                panelOptionsViewModel.IsSounderCircuit = IsSounderCircuit;
                panelOptionsViewModel.NACCircuitAttached = nACAttached;
                panelOptionsViewModel.BatterySharingAttached = batterySharings;
                panelOptionsViewModel.DataSharingBattery = calculatorData.PanelVariants[index].DataSharingBattery;
                panelOptionsViewModel.MaxSlcAlarmCapacity = calculatorData.PanelVariants[index].MaxSlcAlarmCapacity;
                panelOptionsViewModel.MaxSlcStandByCapacity = calculatorData.PanelVariants[index].MaxSlcStandByCapacity;
                panelOptionsViewModel.AlarmLoadLimit = calculatorData.PanelVariants[index].AlarmLoadLimit;
                panelOptionsViewModel.CurrentLoadLimit = calculatorData.PanelVariants[index].CurrentLoadLimit;
                panelOptionsViewModel.BatteryLoadlimit = defaultBatteryLoadlimit;
                // LimitToVDS2540 starts as false for every variant; nothing in this method sets it
                // otherwise.
                panelOptionsViewModel.LimitToVDS2540 = false;
                panelOptionsViewModels.Add(panelOptionsViewModel);
                index++;
            }
            return panelOptionsViewModels;
        }

        /// <summary>
        /// Passes the repository's battery requirements text through unchanged.
        /// </summary>
        public string GetBatteryRequirements()
        {
            return deviceSettingRepository.GetBatteryRequirements();
        }

        /// <summary>
        /// Returns a one-element list that describes the loop devices of a panel variant: per-loop
        /// limits, the optional simple calculation device, and the device modules, filtered by
        /// protocol and family only for Constants.BrandId_NotifierEN.
        /// </summary>
        public List<DeviceAndModuleViewModel> GetModulesAndDevices(int brandId, int panelVariantId, string protocol, string deviceFamily)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<DeviceAndModuleViewModel> deviceAndModuleModel = new List<DeviceAndModuleViewModel>();
            // Find returns the first variant with this PanelId, or null; every step after this
            // reads panelVariant, so the id has to exist in the brand's data.
            var panelVariant = calculatorData.PanelVariants.Find(x => x.PanelId == panelVariantId);

            bool isNotifierEurope = brandId == Constants.BrandId_NotifierEN;
            // The report asks with neither, and gets every device of the variant.
            bool isProtocolOrFamilyChosen = !string.IsNullOrEmpty(protocol) || !string.IsNullOrEmpty(deviceFamily);

            int MaxDetectorCount = 0;
            int MaxModuleCount = 0;

            // For BrandId_NotifierEN, an empty protocol defaults to CLIP and an empty family
            // defaults to Notifier. CLIP allows 159 detectors and 159 modules per loop; any other
            // protocol allows 99. The variant's own maximums are used only for other brands.
            if (isNotifierEurope)
            {
                protocol = string.IsNullOrEmpty(protocol) ? LoopProtocol.CLIP.ToString() : protocol;
                MaxDetectorCount = protocol == LoopProtocol.CLIP.ToString() ? 159 : 99;
                MaxModuleCount = protocol == LoopProtocol.CLIP.ToString() ? 159 : 99;

                deviceFamily = string.IsNullOrEmpty(deviceFamily) ? DeviceFamily.Notifier.ToString() : deviceFamily;
            }

            DeviceAndModuleViewModel deviceAndModule = new DeviceAndModuleViewModel();
            deviceAndModule.MaxDetectorCount = isNotifierEurope ? MaxDetectorCount : panelVariant.MaxDetectorCount;
            deviceAndModule.MaxModuleCount = isNotifierEurope ? MaxModuleCount : panelVariant.MaxModuleCount;
            // The alarm load limit always comes from the variant, whatever the brand.
            deviceAndModule.AlarmLoadLimit = panelVariant.AlarmLoadLimit;
            deviceAndModule.DevicesModules = new List<PanelDetails>();

            // With simpleCalculationVal set, the variant's single SimpleCalculationData entry is
            // copied as the simple calculation device, next to the regular device list.
            if (panelVariant.PanelVariantDetails.simpleCalculationVal)
            {
                PanelDetails panelDetails = new PanelDetails();
                panelDetails.Id = panelVariant.PanelVariantDetails.SimpleCalculationData.Id;
                panelDetails.AlarmCurrent = panelVariant.PanelVariantDetails.SimpleCalculationData.AlarmCurrent;
                panelDetails.DeviceType = panelVariant.PanelVariantDetails.SimpleCalculationData.DeviceType;
                panelDetails.DisplayName = panelVariant.PanelVariantDetails.SimpleCalculationData.DisplayName;
                panelDetails.NormalCurrent = panelVariant.PanelVariantDetails.SimpleCalculationData.NormalCurrent;
                panelDetails.HardwareType = panelVariant.PanelVariantDetails.SimpleCalculationData.HardwareType;
                panelDetails.EnableAlarmLoadLimit = panelVariant.PanelVariantDetails.SimpleCalculationData.EnableAlarmLoadLimit == "Y" ? true : false;
                string enableDataSharing = panelVariant.PanelVariantDetails.SimpleCalculationData?.EnableDataSharing ?? string.Empty;
                panelDetails.IsDataSharingEnabled = enableDataSharing == "Y" ? true : false;
                deviceAndModule.SimpleCalculationData = panelDetails;
            }
            foreach (var panelVariantDetail in panelVariant.PanelVariantDetails.DeviceModules)
            {
                // Matching uses the protocol and family after the defaults above were applied: for
                // that brand, a call with protocol "X" and no family is matched as protocol "X"
                // with the default family. For other brands, or when neither argument was given,
                // every device module passes.
                if (isNotifierEurope && isProtocolOrFamilyChosen && !IsProtocolAndFamilyMatching(panelVariantDetail, protocol, deviceFamily))
                    continue;
                string enableDataSharing = panelVariantDetail.EnableDataSharing ?? string.Empty;
                // Unlike the name-based overload, each entry here also carries DeviceFamily and
                // Protocol.
                deviceAndModule.DevicesModules.Add(new PanelDetails()
                {
                    Id = panelVariantDetail.Id,
                    AlarmCurrent = panelVariantDetail.AlarmCurrent,
                    DeviceType = panelVariantDetail.DeviceType,
                    DisplayName = panelVariantDetail.DisplayName,
                    HardwareType = panelVariantDetail.HardwareType,
                    NormalCurrent = panelVariantDetail.NormalCurrent,
                    EnableAlarmLoadLimit = panelVariantDetail.EnableAlarmLoadLimit == "Y",
                    IsDataSharingEnabled = enableDataSharing == "Y",
                    IsAVDevice = panelVariantDetail.IsAVDevice,
                    LoopResistance = panelVariantDetail.LoopResistance,
                    DeviceFamily = panelVariantDetail.DeviceFamily,
                    Protocol = panelVariantDetail.Protocol
                });
            }

            deviceAndModuleModel.Add(deviceAndModule);
            return deviceAndModuleModel;
        }

        /// <summary>
        /// Lists the panel modules of the variant with this PanelId as rows that are not
        /// configurable; an unknown id, or a variant without details or modules, yields an empty
        /// list rather than an error.
        /// </summary>
        public List<PanelAndModuleViewModel> GetPanelModules(int brandId, int panelVariantId)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<PanelAndModuleViewModel> moduleAndPanelModel = new List<PanelAndModuleViewModel>();
            var panelVariant = calculatorData.PanelVariants.Find(x => x.PanelId == panelVariantId);
            if (panelVariant != null && panelVariant.PanelVariantDetails != null && panelVariant.PanelVariantDetails.PanelModules != null)
            {
                foreach (var panelVariantDetail in panelVariant.PanelVariantDetails.PanelModules)
                {
                    string enableDataSharing = panelVariantDetail.EnableDataSharing ?? string.Empty;

                    moduleAndPanelModel.Add(new PanelAndModuleViewModel()
                    {
                        Id = panelVariantDetail.Id.ToString(),
                        Alarms = panelVariantDetail.AlarmCurrent,
                        IsConfigurable = false,
                        Modules = panelVariantDetail.DisplayName,
                        Quiescent = panelVariantDetail.NormalCurrent,
                        Quantity = !string.IsNullOrEmpty(panelVariantDetail.Quantity) ? Convert.ToInt32(panelVariantDetail.Quantity) : Constants.PanelModulesQuantity,
                        HardwareType = panelVariantDetail.HardwareType,
                        EnableAlarmLoadLimit = panelVariantDetail.EnableAlarmLoadLimit == "Y",
                        ModuleType = panelVariantDetail.DeviceType,
                        MinQuantity = !string.IsNullOrEmpty(panelVariantDetail.Quantity) ? Convert.ToInt32(panelVariantDetail.Quantity) : Constants.PanelModulesQuantity,
                        MaxQuantity = !string.IsNullOrEmpty(panelVariantDetail.MaxQuantity) ? Convert.ToInt32(panelVariantDetail.MaxQuantity) : Constants.PanelModulesMaxLimitation,
                        IsDataSharingEnabled = enableDataSharing == "Y",
                        SystemVoltage = panelVariantDetail.DisplayName.Contains("25") ? "25" : panelVariantDetail.DisplayName.Contains("70") ? "70" : null
                    });
                }
            }
            return moduleAndPanelModel;
        }

        /// <summary>
        /// Works out how many loop cards are needed, beyond the loops the main panel itself
        /// supports, to reach NoOfLoops loops.
        /// </summary>
        public LoopCardEntity GetLoopCard(int brandId, int panelVariantId, int NoOfLoops)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            var panelVariant = calculatorData.PanelVariants.Where(x => x.PanelId == panelVariantId).FirstOrDefault();

            // Both queries filter PanelModules by exact PanelType text; an unknown variant leaves
            // both null.
            var loopCard = panelVariant?.PanelVariantDetails.PanelModules.ToList().Where(x => x.PanelType == "LoopCard");//To get the LoopCard panel
            var panel = panelVariant?.PanelVariantDetails.PanelModules.Where(x => x.PanelType == "Main Panel");//To get main panel

            LoopCardEntity loopCardResponse = new LoopCardEntity();

            // The card is filled in only when the variant has exactly one loop card module and
            // exactly one main panel module; otherwise the returned entity keeps its default id
            // and quantity.
            if (loopCard != null && panel != null && loopCard.Count() == 1 && panel.Count() == 1)
            {
                loopCardResponse.id = loopCard.FirstOrDefault()!.Id;
                // Loops beyond the main panel's support are divided by the loops one card
                // supports, in decimal so the fraction survives, then rounded up. With NoOfLoops
                // 5, main panel support 2 and card support 2: (5 - 2) / 2 = 1.5, ceiling 2 cards.
                // With NoOfLoops 1: (1 - 2) / 2 = -0.5, ceiling 0, so no cards.
                decimal div = (decimal)(NoOfLoops - Convert.ToInt32(panel.FirstOrDefault()!.MaxLoopSupport)) / Convert.ToInt32(loopCard.FirstOrDefault()!.MaxLoopSupport);
                loopCardResponse.quantity = Convert.ToInt32(Math.Ceiling(div));
            }

            return loopCardResponse;
        }
        /// <summary>
        /// Name-based device lookup: the variant is matched by name, and isWorstCaseScenario
        /// chooses between the simple calculation device alone and the full device list. A name
        /// with no match yields an empty list.
        /// </summary>
        public List<DeviceAndModuleViewModel> GetModulesAndDevices(int brandId, string panelVariant, bool isWorstCaseScenario)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<DeviceAndModuleViewModel> deviceAndModuleModel = new List<DeviceAndModuleViewModel>();
            // Names are compared with all spaces removed and in lower case, so "Panel 2 A" matches
            // "panel2a"; the first match in stored order wins.
            var panelVariants = calculatorData.PanelVariants.Where(x => x.PanelVariantName.Replace(" ", "").ToLower() == panelVariant.Replace(" ", "").ToLower()).FirstOrDefault();

            if (panelVariants != null)
            {
                DeviceAndModuleViewModel deviceAndModule = new DeviceAndModuleViewModel();
                deviceAndModule.MaxDetectorCount = panelVariants.MaxDetectorCount;
                deviceAndModule.MaxModuleCount = panelVariants.MaxModuleCount;
                deviceAndModule.AlarmLoadLimit = panelVariants.AlarmLoadLimit;

                deviceAndModule.DevicesModules = new List<PanelDetails>();

                //if simple calculation modal yes
                string enableDataSharing = panelVariants.PanelVariantDetails.SimpleCalculationData?.EnableDataSharing ?? string.Empty;
                // In the worst case only SimpleCalculationData is filled and DevicesModules stays
                // empty; otherwise the device list is filled and SimpleCalculationData is left
                // unset. This overload applies no protocol or family filter and copies no
                // DeviceFamily or Protocol.
                if (isWorstCaseScenario)
                {
                    deviceAndModule.SimpleCalculationData = new PanelDetails()
                    {
                        HardwareType = panelVariants.PanelVariantDetails.SimpleCalculationData.HardwareType,
                        DeviceType = panelVariants.PanelVariantDetails.SimpleCalculationData.DeviceType,
                        DisplayName = panelVariants.PanelVariantDetails.SimpleCalculationData.DisplayName,
                        AlarmCurrent = panelVariants.PanelVariantDetails.SimpleCalculationData.AlarmCurrent,
                        NormalCurrent = panelVariants.PanelVariantDetails.SimpleCalculationData.NormalCurrent,
                        EnableAlarmLoadLimit = panelVariants.PanelVariantDetails.SimpleCalculationData.EnableAlarmLoadLimit == "Y" ? true : false,
                        IsDataSharingEnabled = enableDataSharing == "Y" ? true : false,
                    };
                }
                else
                {
                    foreach (var panelVariantDetail in panelVariants.PanelVariantDetails.DeviceModules)
                    {
                        string dataSharingEnabled = panelVariantDetail.EnableDataSharing ?? string.Empty;
                        deviceAndModule.DevicesModules.Add(new PanelDetails()
                        {
                            Id = panelVariantDetail.Id,
                            AlarmCurrent = panelVariantDetail.AlarmCurrent,
                            DeviceType = panelVariantDetail.DeviceType,
                            DisplayName = panelVariantDetail.DisplayName,
                            HardwareType = panelVariantDetail.HardwareType,
                            NormalCurrent = panelVariantDetail.NormalCurrent,
                            EnableAlarmLoadLimit = panelVariantDetail.EnableAlarmLoadLimit == "Y",
                            IsDataSharingEnabled = dataSharingEnabled == "Y",
                            IsAVDevice = panelVariantDetail.IsAVDevice,
                            LoopResistance = panelVariantDetail.LoopResistance,
                        });
                    }
                }
                deviceAndModuleModel.Add(deviceAndModule);
            }

            return deviceAndModuleModel;
        }

        /// <summary>
        /// Lists the panel modules of the variant found by name, matched as in the name-based
        /// device lookup. Every row starts at Constants.PanelModulesQuantity with no minimum or
        /// maximum set, whatever the stored data holds, and the voltage is read from the display
        /// name as in the id-based overload.
        /// </summary>
        public List<PanelAndModuleViewModel> GetPanelModules(int brandId, string panelVariant)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<PanelAndModuleViewModel> moduleAndPanelModel = new List<PanelAndModuleViewModel>();
            var panelVariantDetails = calculatorData.PanelVariants.Where(x => x.PanelVariantName.Replace(" ", "").ToLower() == panelVariant.Replace(" ", "").ToLower()).FirstOrDefault().PanelVariantDetails.PanelModules;
            foreach (var panelVariantDetail in panelVariantDetails)
            {
                string enableDataSharing = panelVariantDetail.EnableDataSharing ?? string.Empty;
                moduleAndPanelModel.Add(new PanelAndModuleViewModel()
                {
                    Id = panelVariantDetail.Id.ToString(),
                    Alarms = panelVariantDetail.AlarmCurrent,
                    IsConfigurable = false,
                    Modules = panelVariantDetail.DisplayName,
                    Quiescent = panelVariantDetail.NormalCurrent,
                    Quantity = Constants.PanelModulesQuantity,
                    HardwareType = panelVariantDetail.HardwareType,
                    ModuleType = panelVariantDetail.DeviceType,
                    EnableAlarmLoadLimit = panelVariantDetail.EnableAlarmLoadLimit == "Y",
                    IsDataSharingEnabled = enableDataSharing == "Y",
                    SystemVoltage = panelVariantDetail.DisplayName.Contains("25") ? "25" : panelVariantDetail.DisplayName.Contains("70") ? "70" : null
                });
            }
            return moduleAndPanelModel;
        }

        /// <summary>
        /// Returns the repository's battery details as they are; GetBatteryDetails below narrows
        /// its size list per brand.
        /// </summary>
        public BatteryDetails GetBatterySizes()
        {
            return deviceSettingRepository.GetBatteryDetails();
        }
        public List<BatteryStandard> GetBatteryStandards()
        {
            return deviceSettingRepository.GetBatteryStandards();
        }
        /// <summary>
        /// Picks the model text of a suggested battery for a brand: each property of BatterySizes
        /// carries a JSON property name, and the property whose JSON name equals the brand's name
        /// supplies the value.
        /// </summary>
        public string GetBatteryBoxDetails(int BrandId, BatterySizes SuggestedBattery)
        {
            // The brand name comes from the brand master data entry whose BrandMasterId equals
            // BrandId.
            string BrandName = brandRepository.ReadBrandMasterData().Find(x => x.BrandMasterId == BrandId).BrandMasterName;
            Type t = typeof(BatterySizes);
            string BatteryModal = string.Empty;

            // When the suggestion is Constants.BATTERY_NOT_AVAILABLE, that name itself is returned
            // and no property is read.
            if (SuggestedBattery.BatteryName != Constants.BATTERY_NOT_AVAILABLE)
            {
                foreach (PropertyInfo prop in t.GetProperties())
                {
                    foreach (var attr in prop.GetCustomAttributes(true))
                    {

                        // Both sides are upper-cased, so a JSON name "abc" matches a brand named
                        // "ABC".
                        if ((attr as JsonPropertyAttribute).PropertyName!.ToUpper() == BrandName.ToUpper())
                        {
                            BatteryModal = prop.GetValue(SuggestedBattery, null)!.ToString();
                            // break leaves only the attribute loop; the property loop keeps going,
                            // so if several properties match, the last one read sets BatteryModal.
                            // If none match, the result stays empty.
                            break;
                        }
                    }
                }
            }
            else
            {
                BatteryModal = SuggestedBattery.BatteryName;
            }

            return BatteryModal;
        }

        /// <summary>
        /// Gathers the battery choices and settings of the variant with this PanelId: the brand's
        /// share of the size list, the variant's default size added when it is not already listed,
        /// and its derating factor, spare capacity and default alarm value.
        /// </summary>
        public BatteryDetailsViewModel GetBatteryDetails(int brandId, int panelVariantId)
        {
            var result = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            var panelVariant = result.PanelVariants.Where(x => x.PanelId == panelVariantId).FirstOrDefault();
            BatteryDetails batterySizes = GetBatterySizes();
            // The stored size list is split by brand: Constants.BrandId_NotifierEN gets the last
            // five sizes, every other brand all but the last five. With twelve sizes stored, that
            // brand sees sizes 8 to 12 and the others see sizes 1 to 7.
            if (brandId == Constants.BrandId_NotifierEN)
            {
                batterySizes.BatterySizes = batterySizes.BatterySizes.TakeLast(5).ToList();
            }
            else
            {
                batterySizes.BatterySizes = batterySizes.BatterySizes.SkipLast(5).ToList();
            }

            List<BatterySizeResponse> batterySizeResponses = new List<BatterySizeResponse>();
            foreach (var battery in batterySizes.BatterySizes)
            {
                BatterySizeResponse batterySizeResponse = new BatterySizeResponse()
                {
                    BatteryCapacity = battery.BatteryCapacity,
                    BatteryName = battery.BatteryName,
                    Id = battery.Id
                };
                batterySizeResponses.Add(batterySizeResponse);
            }

            //Check if the panel variant default battery size  match with the battery sizes list,
            //if not then add the panel default battery size to the battery select dropdown

            double tolerance = 0.000000001;
            if (!batterySizeResponses.Where(x => Math.Abs(x.BatteryCapacity - panelVariant.DefaultBatterySize) < tolerance).Any())
            {
                // The added entry's Id is the list length plus one, so with seven sizes listed it
                // gets Id 8; its name is left empty.
                var maxId = batterySizeResponses.Count + 1;
                batterySizeResponses.Add(new BatterySizeResponse()
                {
                    Id = maxId,
                    BatteryCapacity = panelVariant.DefaultBatterySize,
                    BatteryName = string.Empty
                });
            }

            var batteryDetails = new BatteryDetailsViewModel()
            {
                DeratingFactor = panelVariant.DeratingFactor,
                SpareCapacity = panelVariant.SpareCapacity,
                DefaultBatterySize = panelVariant.DefaultBatterySize,
                BatterySizes = batterySizeResponses,
                DefaultAlarmValue = panelVariant.DefaultAlarmValue,
            };
            return batteryDetails;
        }

        /// <summary>
        /// Lists the saved battery calculations of a project, one entry per calculation and brand,
        /// each with the serial numbers and panel names of its inputs.
        /// </summary>
        public List<CalculationViewModel> GetBatteryCalculationList(string projectId)
        {
            List<CalculationViewModel> result = new List<CalculationViewModel>();
            // All Battery tool documents are read and only those of this project are kept; a null
            // result or no match returns an empty list.
            var batteryCalculatorConfigs = batteryCalculatorRepository.ReadByToolName(CalculatorType.Battery.ToString())?.Where(x => x.ProjectId == projectId).ToList();
            if (batteryCalculatorConfigs != null && batteryCalculatorConfigs.Any())
            {
                // Calculations without inputs are dropped; the rest are flattened to calculation
                // and input pairs and grouped by brand and calculation Id. A calculation holding
                // inputs for brand 1 with serials "1" and "2" and for brand 3 with serial "3"
                // gives two entries, brand 1 with two variants and brand 3 with one. The brand
                // name is looked up once per group.
                result = batteryCalculatorConfigs.Where(calculation => calculation.batteryCalculatorInputConfigs != null && calculation.batteryCalculatorInputConfigs.Any())
                                               .SelectMany(calculation => calculation.batteryCalculatorInputConfigs, (calculation, item) => new { calculation, item })
                                               .GroupBy(a => new { a.item.BrandId, a.calculation.Id }, a => a.item)
                                               .Select(g => new CalculationViewModel
                                               {
                                                   BrandId = g.Key.BrandId.ToString(),
                                                   BrandName = brandRepository.GetBrandName(g.Key.BrandId),
                                                   CalculationId = g.Key.Id,
                                                   CalculationVariants = g.Select(variant => new CalculationVariant
                                                   {
                                                       SerialNo = variant.SerialNo,
                                                       VariantName = variant.PanelName
                                                   }).ToList()
                                               })
                                               .ToList();
            }
            return result;
        }

        /// <summary>
        /// Stores one input and returns the document Id together with the input's serial number.
        /// </summary>
        public (string, string) SaveBatteryCalculationConfig(ExportImportProjectInfo<BatteryCalculatorInputConfig> panelAndProjectInfo)
        {
            BatteryCalculatorDBConfig batteryCalculatorDB;
            string inputConfigId = panelAndProjectInfo.CalculationId;
            bool IsInputConfigIdEmpty = string.IsNullOrEmpty(inputConfigId);
            // The serial number is filled in first, so both the create and the update branch store
            // and return it, provided a number could be obtained.
            UpdateUniqueSerialNumber(panelAndProjectInfo);
            // An empty CalculationId starts a new document with a fresh GUID as Id, holding just
            // this input.
            if (IsInputConfigIdEmpty)
            {
                batteryCalculatorDB = new BatteryCalculatorDBConfig()
                {
                    Id = Guid.NewGuid().ToString(),
                    ProjectId = panelAndProjectInfo.ProjectId,
                    batteryCalculatorInputConfigs = new List<BatteryCalculatorInputConfig>()
                            {
                                panelAndProjectInfo.ExportInputConfig
                            }
                };
                batteryCalculatorRepository.Create(batteryCalculatorDB);
            }
            else
            {
                batteryCalculatorDB = batteryCalculatorRepository.Read(inputConfigId);
                // A serial already in the document replaces that input: the old entry is removed
                // and the new one appended, so it moves to the end of the list. A new serial is
                // simply appended.
                var data = batteryCalculatorDB.batteryCalculatorInputConfigs.FirstOrDefault(a => a.SerialNo == panelAndProjectInfo.ExportInputConfig.SerialNo);
                if (data != null)
                {
                    batteryCalculatorDB.batteryCalculatorInputConfigs.Remove(data);
                }
                batteryCalculatorDB.batteryCalculatorInputConfigs.Add(panelAndProjectInfo.ExportInputConfig);
                batteryCalculatorRepository.Update(batteryCalculatorDB);
            }
            return (batteryCalculatorDB.Id, panelAndProjectInfo.ExportInputConfig.SerialNo);
        }

        /// <summary>
        /// Stores the imported document as given and returns its own Id; no new Id or serial
        /// numbers are assigned here.
        /// </summary>
        public string ImportCalculationConfig(BatteryCalculatorDBConfig config)
        {
            batteryCalculatorRepository.Create(config);
            return config.Id;
        }
        /// <summary>
        /// Rebuilds one saved input, chosen by serial number, in export form, with defaults filled
        /// into collections that are null.
        /// </summary>
        public ExportImportProjectInfo<BatteryCalculatorInputConfig> ExtractBatteryCalculationConfig(string calculationId, string serialNo)
        {
            ExportImportProjectInfo<BatteryCalculatorInputConfig> exportInputConfig = new ExportImportProjectInfo<BatteryCalculatorInputConfig>();
            var result = batteryCalculatorRepository.Read(calculationId);
            exportInputConfig.ProjectId = result.ProjectId;
            exportInputConfig.CalculationId = result.Id;
            // When no config has the given serial number, ExportInputConfig is null and no
            // defaults are applied; the project and calculation ids are still filled in.
            var config = result.batteryCalculatorInputConfigs.FirstOrDefault(a => a.SerialNo == serialNo);
            exportInputConfig.ExportInputConfig = config;
            if (config != null)
                ApplyDefaultsValues(exportInputConfig);
            return exportInputConfig;
        }

        public BatteryCalculatorData GetBatteryCalculatorData(int brandId)
        {
            return calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
        }

        /// <summary>
        /// Prepares a loaded input for use: turns its stored parameter lists into
        /// position-to-quantity maps and fills null NAC, battery sharing and custom device
        /// collections with defaults. It reads ExportInputConfig without a null check, so callers
        /// pass only a found input.
        /// </summary>
        void ApplyDefaultsValues(ExportImportProjectInfo<BatteryCalculatorInputConfig> ImportConfigViewModel)
        {
            //adding the default values
            Dictionary<int, int> keyValuePairs = new Dictionary<int, int>();
            if (ImportConfigViewModel.ExportInputConfig.CalculationParamters != null)
            {
                foreach (var parameter in ImportConfigViewModel.ExportInputConfig.CalculationParamters)
                {
                    // Position is the key, so two parameters with the same Position make
                    // Dictionary.Add throw an ArgumentException.
                    keyValuePairs.Add(parameter.Position, parameter.Quantity);
                }
            }

            // Each loop gets its own DeviceTypesAndCounts map built from its parameters; a loop
            // whose CalculationParamters is null keeps whatever map it already had.
            foreach (var loops in ImportConfigViewModel.ExportInputConfig.LoopsAttached)
            {
                if (loops.CalculationParamters != null)
                {
                    Dictionary<int, int> keyValuePair = new Dictionary<int, int>();
                    for (int i = 0; i < loops.CalculationParamters?.Count; i++)
                    {
                        keyValuePair.Add(loops.CalculationParamters[i].Position, loops.CalculationParamters[i].Quantity);
                    }
                    loops.DeviceTypesAndCounts = keyValuePair;
                }
            }

            // The battery sharing count is always set to the constant, and PanelModules is always
            // replaced, by an empty map when there were no parameters.
            ImportConfigViewModel.ExportInputConfig.NoofDefaultBatterySharing = Constants.NoofDefaultBatterySharing;
            ImportConfigViewModel.ExportInputConfig.PanelModules = keyValuePairs;

            if (ImportConfigViewModel.ExportInputConfig.NACCircuitAttached == null)
            {
                // The NAC defaults come from PanelVariants[0] of the input's brand; rows are named
                // and zeroed as in GetPanelOptions, and IsSounderCircuit is set to match that
                // variant.
                var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(ImportConfigViewModel.ExportInputConfig.BrandId, CalculatorType.Battery);
                List<PanelOptionsViewModel> panelOptionsViewModels = new List<PanelOptionsViewModel>();
                int noOfNac = calculatorData.PanelVariants[0].NACCircuit;
                List<NACCalculationConfig> nACAttached = new List<NACCalculationConfig>();
                bool IsSounderCircuit = calculatorData.PanelVariants[0].IsSounderCircuit;
                for (int i = 1; i <= noOfNac; i++)
                {
                    nACAttached.Add(new NACCalculationConfig()
                    {
                        NACName = IsSounderCircuit ? Constants.sounderCircuitName + i.ToString() : Constants.nacCircuitName + i.ToString(),
                        NACAlaram = 0,
                        NACQuiscent = 0,
                    });
                }
                ImportConfigViewModel.ExportInputConfig.NACCircuitAttached = nACAttached.ToArray();
                ImportConfigViewModel.ExportInputConfig.IsSounderCircuit = IsSounderCircuit;
            }
            if (ImportConfigViewModel.ExportInputConfig.BatterySharingAttached == null)
            {
                List<BatterySharingCalculationConfig> batterySharings = new List<BatterySharingCalculationConfig>();
                // The row count is the constant stored above, so the battery sharing defaults do
                // not depend on any panel variant.
                for (int i = 1; i <= ImportConfigViewModel.ExportInputConfig.NoofDefaultBatterySharing; i++)
                {
                    batterySharings.Add(new BatterySharingCalculationConfig()
                    {
                        BatterySharingName = Constants.bsName + i.ToString(),
                        BatterySharingAlaram = 0,
                        BatterySharingQuiscent = 0,
                    });
                }
                ImportConfigViewModel.ExportInputConfig.BatterySharingAttached = batterySharings.ToArray();
            }

            if (ImportConfigViewModel.ExportInputConfig.CustomDeviceAttached == null)
            {
                // An empty array rather than null, so readers of the input can enumerate it
                // without a check.
                ImportConfigViewModel.ExportInputConfig.CustomDeviceAttached = Array.Empty<CustomDeviceCalculationConfig>();
            }
        }

        /// <summary>
        /// Removes every input with this serial number and writes the document back, even when
        /// nothing matched.
        /// </summary>
        public void DeleteBatteryCalculationConfig(string calculationId, string serialNo)
        {
            var data = batteryCalculatorRepository.Read(calculationId);
            data.batteryCalculatorInputConfigs.RemoveAll(a => a.SerialNo == serialNo);
            batteryCalculatorRepository.Update(data);
        }
        /// <summary>
        /// Gives an input with no serial number a unique one for the battery tool, project and
        /// calculation; an input that already has a serial, or a null input, is left as it is.
        /// </summary>
        private void UpdateUniqueSerialNumber(ExportImportProjectInfo<BatteryCalculatorInputConfig> config)
        {
            List<int> cachedSerialNumbers = new List<int>();
            var serialConfig = config.ExportInputConfig;
            if (serialConfig != null && string.IsNullOrEmpty(serialConfig.SerialNo))
            {
                // The last argument asks for one number, and cachedSerialNumbers is passed empty;
                // only the first returned number is used.
                var serialNo = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.Battery, config.ProjectId, config.CalculationId, cachedSerialNumbers, 1);
                if (serialNo != null && serialNo.Count() > 0)
                {
                    serialConfig.SerialNo = serialNo[0];
                    cachedSerialNumbers.Add(CommonHelper.ToInt32(serialNo[0]));
                }
            }
        }

        /// <summary>
        /// Returns every stored CableType as the repository gives it.
        /// </summary>
        public CableType[] GetCableTypes()
        {
            return panelAndDeviceRepository.GetAllObjects<CableType>();
        }

        /// <summary>
        /// Returns every stored PanelElectricalBasics entry as the repository gives it.
        /// </summary>
        public PanelElectricalBasics[] GetPanelBasics()
        {
            return panelAndDeviceRepository.GetAllObjects<PanelElectricalBasics>();
        }

        /// <summary>
        /// Returns the repository's validation settings unchanged.
        /// </summary>
        public DAL.Repositories.ValidationSettings GetValidationSettings()
        {
            return panelAndDeviceRepository.GetValidationSettings();
        }

        /// <summary>
        /// Tells whether a device fits the chosen family and protocol. The family test is a
        /// substring check, so family "AB" matches a device family "AB-2"; a device with no family
        /// never matches.
        /// </summary>
        private bool IsProtocolAndFamilyMatching(PanelVariantDetails deviceDetail, string? protocol, string? deviceFamily)
        {
            if (!string.IsNullOrEmpty(deviceDetail.DeviceFamily) && deviceDetail.DeviceFamily.Contains(deviceFamily))
            {
                // Protocol "CLIP" accepts every device of a matching family whatever its own
                // protocol; any other protocol must equal the device's protocol exactly, case
                // included.
                if (protocol == "CLIP")
                    return true;
                return deviceDetail.Protocol == protocol;
            }

            return false;
        }
        
        /// <summary>
        /// Same shape as the id-based device lookup, but the list comes from AuxiliaryDeviceModules
        /// and is not filtered; protocol and family, defaulted for Constants.BrandId_NotifierEN,
        /// only decide the per-loop maximums.
        /// </summary>
        public List<DeviceAndModuleViewModel> GetAuxiliaryDevices(int brandId, int panelVariantId, string? protocol, string? deviceFamily)
        {
            var calculatorData = calculatorDataRepository.GetBrandCalculatorData<BatteryCalculatorData>(brandId, CalculatorType.Battery);
            List<DeviceAndModuleViewModel> deviceAndModuleModel = new List<DeviceAndModuleViewModel>();
            var panelVariant = calculatorData.PanelVariants.Find(x => x.PanelId == panelVariantId);

            bool isNotifierEurope = brandId == Constants.BrandId_NotifierEN;

            int MaxDetectorCount = 0;
            int MaxModuleCount = 0;

            if (isNotifierEurope)
            {
                // For that brand, a null protocol gives 159 detectors and 159 modules per loop,
                // and a protocol such as "X" gives 99 and 99; other brands take the variant's own
                // maximums.
                protocol = string.IsNullOrEmpty(protocol) ? LoopProtocol.CLIP.ToString() : protocol;
                MaxDetectorCount = protocol == LoopProtocol.CLIP.ToString() ? 159 : 99;
                MaxModuleCount = protocol == LoopProtocol.CLIP.ToString() ? 159 : 99;

                deviceFamily = string.IsNullOrEmpty(deviceFamily) ? DeviceFamily.Notifier.ToString() : deviceFamily;
            }

            DeviceAndModuleViewModel deviceAndModule = new DeviceAndModuleViewModel();
            deviceAndModule.MaxDetectorCount = isNotifierEurope ? MaxDetectorCount : panelVariant.MaxDetectorCount;
            deviceAndModule.MaxModuleCount = isNotifierEurope ? MaxModuleCount : panelVariant.MaxModuleCount;
            deviceAndModule.AlarmLoadLimit = panelVariant.AlarmLoadLimit;
            deviceAndModule.DevicesModules = new List<PanelDetails>();

            if (panelVariant.PanelVariantDetails.simpleCalculationVal)
            {
                PanelDetails panelDetails = new PanelDetails();
                panelDetails.Id = panelVariant.PanelVariantDetails.SimpleCalculationData.Id;
                panelDetails.AlarmCurrent = panelVariant.PanelVariantDetails.SimpleCalculationData.AlarmCurrent;
                panelDetails.DeviceType = panelVariant.PanelVariantDetails.SimpleCalculationData.DeviceType;
                panelDetails.DisplayName = panelVariant.PanelVariantDetails.SimpleCalculationData.DisplayName;
                panelDetails.NormalCurrent = panelVariant.PanelVariantDetails.SimpleCalculationData.NormalCurrent;
                panelDetails.HardwareType = panelVariant.PanelVariantDetails.SimpleCalculationData.HardwareType;
                panelDetails.EnableAlarmLoadLimit = panelVariant.PanelVariantDetails.SimpleCalculationData.EnableAlarmLoadLimit == "Y" ? true : false;
                string enableDataSharing = panelVariant.PanelVariantDetails.SimpleCalculationData?.EnableDataSharing ?? string.Empty;
                panelDetails.IsDataSharingEnabled = enableDataSharing == "Y" ? true : false;
                deviceAndModule.SimpleCalculationData = panelDetails;
            }

            // A variant without auxiliary modules gives an empty DevicesModules list, while the
            // limits and the simple calculation device are still filled in.
            if (panelVariant.PanelVariantDetails.AuxiliaryDeviceModules != null)
            {
                foreach (var panelVariantDetail in panelVariant.PanelVariantDetails.AuxiliaryDeviceModules)
                {
                    string enableDataSharing = panelVariantDetail.EnableDataSharing ?? string.Empty;
                    deviceAndModule.DevicesModules.Add(new PanelDetails()
                    {
                        Id = panelVariantDetail.Id,
                        AlarmCurrent = panelVariantDetail.AlarmCurrent,
                        DeviceType = panelVariantDetail.DeviceType,
                        DisplayName = panelVariantDetail.DisplayName,
                        HardwareType = panelVariantDetail.HardwareType,
                        NormalCurrent = panelVariantDetail.NormalCurrent,
                        EnableAlarmLoadLimit = panelVariantDetail.EnableAlarmLoadLimit == "Y",
                        IsDataSharingEnabled = enableDataSharing == "Y",
                        IsAVDevice = panelVariantDetail.IsAVDevice,
                        LoopResistance = panelVariantDetail.LoopResistance,
                        DeviceFamily = panelVariantDetail.DeviceFamily,
                        Protocol = panelVariantDetail.Protocol
                    });
                }
            }

            deviceAndModuleModel.Add(deviceAndModule);
            return deviceAndModuleModel;
        }
    }
}
