using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
using Syncfusion.XlsIO;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ImportHotFireProjects
{
    /// <summary>
    /// Turns an imported workbook or power-source list into voltage drop circuits.
    /// </summary>
    public interface IHotFireImportFactory
    {
        List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, IWorkbook workbook);
        List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, List<HotFirePowerSource> powersourceList);
    }
}
