using DevExpress.XtraReports.UI;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevexpressReport.ReportsDesigners
{
    /// <summary>
    /// The battery calculator's report; its DataSource is a list holding one BatteryDataSourceModel.
    /// </summary>
    public class BatteryReport : XtraReport
    {
    }
}
