/*
 * Works out how many VAD devices of each matching model a space needs. ExecuteCalculation keeps
 * the devices whose flash color, mounting type and system type equal the selected ones, and
 * computes one ambient-light factor for the whole request. For each device that suits the space
 * height, it lays a grid of devices along the space's length and width. The factor scales each
 * device's coverage before the grid is counted, and each qualifying device's descriptive fields
 * are copied into one result row.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine
{
    public class VADSelectionCalculationStrategy : IVADCalculationStrategy
    {
        public CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            var vadSelectionCalculationResult = new VADSelectionResult()
            {
                VADSelectionResultData = new List<VADDeviceResult>()
            };

            // The as cast yields null for any other config type, and the next line reads its
            // members, so callers must pass a VADSelectionCalculationConfig.
            VADSelectionCalculationConfig vadSelectionCalculationConfig = inputConfig as VADSelectionCalculationConfig;
            List<DeviceInfo> filteredDeviceList = GetFilteredDeviceList(vadSelectionCalculationConfig.DeviceInfoList, vadSelectionCalculationConfig.FlashColor, vadSelectionCalculationConfig.MountingType, vadSelectionCalculationConfig.SystemType);
            // Computed once from the config's mounting type, which every filtered device also has.
            var ambientFactor = GetAmbientFactor(vadSelectionCalculationConfig);

            foreach (var device in filteredDeviceList)
            {
                var modifiedArea = vadSelectionCalculationConfig.SpaceDimension;
                // Because of the filter, every device here has the selected mounting type. Wall
                // devices always qualify. Ceiling devices need MinHeight < height <= MaxHeight,
                // or, when OverridenMaxHeight is not -1, MinHeight < height <= OverridenMaxHeight.
                if (device.MountType == MountingType.Wall ||
                    (device.MountType == MountingType.Ceiling && 
                    ((modifiedArea.Height > device.MinHeight && modifiedArea.Height <= device.MaxHeight) ||
                    (device.OverridenMaxHeight != -1 && modifiedArea.Height <= device.OverridenMaxHeight && modifiedArea.Height > device.MinHeight))))
                {
                    var vadDeviceResult = new VADDeviceResult();
                    // Each side is divided by the effective coverage and rounded up. For example,
                    // a 30 by 20 space with coverage 10 and factor 1 gives 3 by 2 = 6 devices,
                    // while a factor of 0.5 gives 6 by 4 = 24.
                    double sideALightCount = System.Math.Ceiling(modifiedArea.Length / (device.Coverage * ambientFactor));
                    double sideBLightCount = System.Math.Ceiling(modifiedArea.Width / (device.Coverage * ambientFactor));
                    vadDeviceResult.ID = device.Id;
                    vadDeviceResult.DeviceCount = (int)(sideALightCount * sideBLightCount);
                    vadDeviceResult.DeviceName = device.DeviceName;
                    vadDeviceResult.DeviceDescription = device.Description;
                    vadDeviceResult.flashColor = device.FlashColor;
                    vadDeviceResult.mountingType = device.MountType;
                    vadDeviceResult.MaxHeight = device.MaxHeight;
                    vadDeviceResult.ImageUrl = device.ImageUrl;
                    vadDeviceResult.InstallSheetUrl = device.InstallSheetUrl;
                    vadDeviceResult.DataSheetUrl = device.DataSheetUrl;
                    vadDeviceResult.EnableAlert = device.EnableAlert;
                    vadDeviceResult.LightCoverageDetails = device.LightCoverageDetails;
                    vadDeviceResult.SKU = device.SKU;
                    vadDeviceResult.Type = device.Type;
                    vadSelectionCalculationResult.VADSelectionResultData.Add(vadDeviceResult);
                }
            }

            return vadSelectionCalculationResult;
        }

        public List<DeviceInfo> GetFilteredDeviceList(List<DeviceInfo> deviceInfos, FlashColor flashColor, MountingType mountingType, SystemType @type)
        {
            // All three fields must match exactly; if none match, an empty list is returned and no
            // results are produced.
            return deviceInfos.Where(a => a.FlashColor == flashColor && a.MountType == mountingType && a.Type == type).ToList();
        }

        public double GetAmbientFactor(VADSelectionCalculationConfig inputConfig)
        {
            double ambientFactor = 1;
            ImmutableArray<double> values = default;
            // Without ambient light the factor stays 1, which leaves coverage unchanged.
            if (inputConfig.IsAmbientLight)
            {
                switch (inputConfig.MountingType)
                {
                    case MountingType.Wall:
                        values = inputConfig.IsDirectLight ? Constants.DirectAmbientValuesWallMounted : Constants.InDirectAmbientValuesWallMounted;
                        break;
                    case MountingType.Ceiling:
                        values = inputConfig.IsDirectLight ? Constants.DirectAmbientValuesCeilingMounted : Constants.InDirectAmbientValuesCeilingMounted;
                        break;
                }
                // A mounting type with no case leaves the array default, where IsDefaultOrEmpty is true, so
                // the factor stays 1.
                if (!values.IsDefaultOrEmpty)
                {
                    // Intensity selects an entry by position, so it must be a valid index into the
                    // chosen table.
                    ambientFactor = values[inputConfig.Intensity];
                }
            }
            return ambientFactor;
        }
    }
}
