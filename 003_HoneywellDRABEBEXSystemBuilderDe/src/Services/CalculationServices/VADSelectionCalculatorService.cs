/*
 * Connects VAD selection requests to persistence and to the injected VAD calculation strategy.
 * Most methods pass identifiers or configs straight to the VAD CRUD operations. Saving first asks
 * the common CRUD operations for a calculation id built from the project, brand and VAD calculator
 * type, and stamps it on the config. ExecuteCalculations maps the flat input config into a
 * calculation config, loads the brand's device data through the CRUD operations, hands everything
 * to the strategy and returns its result as a VADSelectionResult.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{
    /// <summary>
    /// Holds no state beyond its three injected dependencies, which are set once in the constructor
    /// and never replaced.
    /// </summary>
    public class VADSelectionCalculatorService : IVADSelectionCalculatorService
    {
        private readonly IVADSelectionCrudOperations _vADSelectionCrudOperation;
        /// <summary>
        /// Typed as the base strategy interface, so the constructor takes the VAD-specific strategy
        /// but ExecuteCalculations only uses the general ExecuteCalculation entry point.
        /// </summary>
        private readonly IBaseCalculationStrategy _calculationStrategy;
        private readonly ICommonCrudOperations _commonCrudOperations;

        public VADSelectionCalculatorService(IVADSelectionCrudOperations vADSelectionCrudOperation, IVADCalculationStrategy iVADCalculationStrategy, ICommonCrudOperations commonCrudOperations)
        {
            _vADSelectionCrudOperation = vADSelectionCrudOperation;
            _calculationStrategy = iVADCalculationStrategy;
            _commonCrudOperations = commonCrudOperations;
        }

        /// <summary>
        /// Deletes the calculation input configuration
        /// </summary>
        /// <param name="calculationId">The calculationId</param>
        /// <param name="serialNo">The serialNo</param>
        public void DeleteVADSelectionConfig(string calculationId, string serialNo)
        {
            // Both keys are passed on unchanged, and what happens when no matching config exists
            // is left to the CRUD layer.
            _vADSelectionCrudOperation.DeleteVADSelectionInputConfig(calculationId, serialNo);
        }

        /// <summary>
        /// Execute calculation
        /// </summary>
        /// <param name="vADSelectionInputConfig">The vADSelectionInputConfig</param>
        /// <returns>The VADSelectionResult</returns>
        public VADSelectionResult? ExecuteCalculations(VADSelectionInputConfig vADSelectionInputConfig)
        {
            VADSelectionCalculationConfig vADSelectionCalculationConfig = new VADSelectionCalculationConfig();
            // Height, length and width are regrouped into one Dimension object, and the other
            // settings are copied one to one.
            vADSelectionCalculationConfig.SpaceDimension = new Dimension() { Height = vADSelectionInputConfig.Height, Length = vADSelectionInputConfig.Length, Width = vADSelectionInputConfig.Width };
            vADSelectionCalculationConfig.IsDirectLight = vADSelectionInputConfig.IsDirectLight;
            vADSelectionCalculationConfig.IsAmbientLight = vADSelectionInputConfig.IsAmbientLight;
            // The input's Type property is what feeds SystemType.
            vADSelectionCalculationConfig.SystemType = vADSelectionInputConfig.Type;
            vADSelectionCalculationConfig.FlashColor = vADSelectionInputConfig.FlashColor;
            vADSelectionCalculationConfig.MountingType = vADSelectionInputConfig.MountingType;
            vADSelectionCalculationConfig.Intensity = vADSelectionInputConfig.Intensity;
            // Device data is loaded on every call using the input's BrandId, so the calculation
            // uses whatever the CRUD layer returns at that moment.
            vADSelectionCalculationConfig.DeviceInfoList = GetDeviceInfoList(vADSelectionInputConfig);
            // The 'as' cast yields null instead of throwing when the strategy returns another
            // result type, which is why the return type is nullable.
            VADSelectionResult? vADSelectionResult = _calculationStrategy.ExecuteCalculation(vADSelectionCalculationConfig) as VADSelectionResult;
            return vADSelectionResult;
        }

        /// <summary>
        /// Extract VAD Selection Input Config Config
        /// </summary>
        /// <param name="calculationId">projectId</param>
        /// <param name="serialNo">serialNo</param>
        /// <returns>The ExportImportProjectInfo<VADSelectionInputConfig></returns>
        public ExportImportProjectInfo<VADSelectionInputConfig> ExtractVADSelectionConfig(string calculationId, string serialNo)
        {
            return _vADSelectionCrudOperation.ExtractVADSelectionInputConfig(calculationId, serialNo);
        }

        /// <summary>
        /// The method is used for Get Calculation List which is associated with a particular Project
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <returns>The List<CalculationViewModel></returns>
        public List<CalculationViewModel> GetVADSelectionList(string projectId)
        {
            return _vADSelectionCrudOperation.GetVADSelectionList(projectId);
        }

        /// <summary>
        /// The method is used for import Calculation Input Config data
        /// </summary>
        /// <param name="config">calculationDBConfig</param>
        /// <returns>The message</returns>
        public string ImportCalculationConfig(VADSelectionDBConfig config)
        {
            return _vADSelectionCrudOperation.ImportCalculationConfig(config);
        }

        /// <summary>
        /// The method is used for save Calculation Input Config data
        /// </summary>
        /// <param name="inputConfig">inputConfig</param>
        /// <returns>The message</returns>
        public SaveCalculationResultViewModel SaveVADSelectionInputConfig(ExportImportProjectInfo<VADSelectionInputConfig> inputConfig)
        {
            // The id is looked up from the project, the brand inside the exported config and the
            // VAD calculator type, and any CalculationId already on inputConfig is overwritten
            // before saving.
            var calculationId = _commonCrudOperations.GetCalculationId(inputConfig.ProjectId, inputConfig.ExportInputConfig.BrandId, CalculatorType.VAD);
            inputConfig.CalculationId = calculationId;
            // The caller's inputConfig object is changed, so it still carries the resolved id
            // after this call.
            return _vADSelectionCrudOperation.SaveVADSelectionInputConfig(inputConfig);
        }


        /// <summary>
        /// Gets the device details
        /// </summary>
        /// <param name="inputConfig">The inputConfig</param>
        /// <returns>The List<DeviceInfo></returns>
        private List<DeviceInfo> GetDeviceInfoList(VADSelectionInputConfig inputConfig)
        {
            // Uses the fully qualified CalculatorType.VAD, which is the same enum value
            // SaveVADSelectionInputConfig passes through its using directive.
            List<DeviceInfo> deviceInfoList = _vADSelectionCrudOperation.GetBrandCalculatorData(inputConfig.BrandId, Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations.CalculatorType.VAD);

            return deviceInfoList;
        }
    }
}
