/*
 * Estimates each device's share of the bus bandwidth and whether the whole set fits.
 * ExecuteCalculation walks the config's device list and prices each device with a nonzero quantity
 * through CalculateBandwidthPercentage, using the shared buffer fraction. It adds one result row
 * per device while accumulating the total bandwidth and the quantity of devices flagged as
 * modules.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    public class SbusCalculationStrategy : ISbusCalculationStrategy, IBaseCalculationStrategy
    {
        public SbusCalculationStrategy()
        {
        }

        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            var result = new SBUSCalculationResult();
            // The input must be an SbusCalculationConfig; any other type makes the cast null and
            // the loop throws.
            var config = inputConfig as SbusCalculationConfig;
            var deviceResults = new List<DeviceDetailViewModel>();
            foreach (var device in config.DeviceConfig)
            {
               var deviceResult= new DeviceDetailViewModel();
                deviceResult.DeviceId = device.DeviceId;
                deviceResult.DeviceName = device.DeviceName;
                deviceResult.Description = device.DeviceDescription;
                double devicevalue = 0;
                if (device.DeviceQuantity > 0)
                {
                    devicevalue = CalculateBandwidthPercentage(device, config.BufferPercentage);
                }
                deviceResult.BandWidthUsed = devicevalue;
                // Strictly below MaxValue, so a quantity equal to the maximum is invalid.
                deviceResult.IsValid = device.DeviceQuantity < device.MaxValue;
                deviceResult.Quantity = device.DeviceQuantity;
                result.TotalBandwidth += devicevalue;
                result.TotalModules += device.IsDeviceModule ? device.DeviceQuantity : 0;
                // Reassigned on each pass, so it ends up reflecting whether the final total is
                // below 1.0, that is under 100 percent; an empty device list leaves it at its
                // default.
                result.IsValid = result.TotalBandwidth < 1.0;
                deviceResults.Add(deviceResult);
            }
            result.deviceResults = deviceResults;
            return result;
        }

        /// <summary>
        /// Charges the first unit at the first capacity and the second at the second. Units beyond
        /// two use the third capacity when it is positive; otherwise every unit after the first
        /// uses the second. For example, 4 units at 0.02, 0.01 and 0.005 sum to 0.04, and a 0.2
        /// buffer gives 0.04 / 0.8 = 0.05.
        /// </summary>
        public double CalculateBandwidthPercentage(DeviceCalculationConfig config, double bufferPercentage)
        {
            int quantity = config.DeviceQuantity;
            var firstItemBandwidth = config.FirstDeviceCapacity;
            if (quantity == 0) return 0;
            var remainingBandwidth = 0.0;

            if (config.ThirdDeviceCapacity > 0 && quantity > 2)
                remainingBandwidth = config.SecondDeviceCapacity + ((quantity - 2) * config.ThirdDeviceCapacity);
            else
                remainingBandwidth = (quantity - 1) * config.SecondDeviceCapacity;

            return Math.Round(((firstItemBandwidth + remainingBandwidth) / (1 - bufferPercentage)), 4);
        }
    }
}
