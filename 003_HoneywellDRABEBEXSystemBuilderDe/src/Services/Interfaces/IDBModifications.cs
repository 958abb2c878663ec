using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Syncfusion.XlsIO;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Writes uploaded data sheets and device settings into the local data, collecting the brand
    /// index and update info as it goes.
    /// </summary>
    public interface IDBModifications
    {
        List<Brand> brandIndexData { get; set; }
        List<BrandUpdateInfo> brandUpdateInfo { get; set; }
        List<DeviceSettingUpdateInfo> DeviceSettingUpdateInfos { get; set; }
        DBUpdateStatus UpdateDBResourceFiles(string filePath, List<BrandUpdateInfo> brandUpdateInfos);
        DBUpdateStatus UpdateDeviceSettingData(IWorkbook workbook, List<DeviceSettingUpdateInfo> deviceSettingUpdates, CalculatorType calculatorType);
    }
}
