/*
 * Builds a dB loss result from a generic calculation config by treating the config as a dB loss
 * config and copying its brand, serial number, amplifier name and wattage, maximum dB loss and
 * circuit settings into a new result. It does no arithmetic on those values.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using DBLossCalculationConfig = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss.dBLossCalculationConfig;
using DBLossCalculationResult = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss.DBLossCalculationResult;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    public class dBLossCalcStrategy : IBaseCalculationStrategy
    {
        private IDBLossCalcCrudOperations dBLossCalcCrudOperations;

        public dBLossCalcStrategy(IDBLossCalcCrudOperations dBLossCalcCrudOperations)
        {
            this.dBLossCalcCrudOperations = dBLossCalcCrudOperations;
        }

        public CalculationResult ExecuteCalculation(BusinessEntities.Entities.CalculationConfig inputConfig)
        {
            // The caller must pass a DBLossCalculationConfig. Any other type, or null, makes `as`
            // yield null, and the property reads below then throw a NullReferenceException.
            DBLossCalculationConfig dBInput = inputConfig as DBLossCalculationConfig;

            // Each result field is copied straight from the input.
            DBLossCalculationResult result = new DBLossCalculationResult()
            {
                BrandId = dBInput.BrandId,
                SerialNo = dBInput.SerialNo,
                AmplifierName = dBInput.AmplifierName,
                AmplifierWatts = dBInput.AmplifierWatts,
                MaxdBloss = dBInput.MaxdBLoss,
                dBLossCircuits = dBInput.CircuitsConfig,
            };

            return result;
        }
    }
}
