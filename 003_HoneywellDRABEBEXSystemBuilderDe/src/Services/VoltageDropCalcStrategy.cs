/*
 * Builds a voltage-drop calculation result from a voltage-drop config by copying its serial
 * number, brand, power-source values and circuits across, with no arithmetic done here. It is
 * reached through the IBaseCalculationStrategy interface, which takes the base config type and
 * returns the base result type.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    public class VoltageDropCalcStrategy : IBaseCalculationStrategy
    {
        readonly IVoltageDropCrudOperations voltageDropCalcCrudOperations;
        public VoltageDropCalcStrategy(IVoltageDropCrudOperations voltageDropCalcCrudOperations)
        {
            this.voltageDropCalcCrudOperations = voltageDropCalcCrudOperations;
        }
        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            // The caller must pass a VoltageDropCalculationConfig; for any other type, or null,
            // the as cast yields null and the first property read below throws
            // NullReferenceException.
            var voltageDropCalculationConfig = inputConfig as VoltageDropCalculationConfig;

            // The method's declared return type is the base CalculationResult, so a caller needs a
            // cast back to VoltageDropCalculationResult to read these properties.
            return new VoltageDropCalculationResult
            {
                SerialNo = voltageDropCalculationConfig.SerialNo,
                BrandId = voltageDropCalculationConfig.BrandId,
                PowerSourceName = voltageDropCalculationConfig.PowerSourceName,
                PowerSourceCurrentDrawn = voltageDropCalculationConfig.PowerSourceCurrentDrawn,
                Circuits = voltageDropCalculationConfig.CircuitsConfig
            };
        }
    }
}
