/*
 * Declares what each tool category, design or estimation, provides so the aggregator can treat
 * both alike. Per project id, that is dashboard rows, deletion, an XML export of all calculations,
 * a summary string and XML import. It also supplies the category's display info.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    /// <summary>
    /// One category of tools (design or estimation) as the aggregator sees it.
    /// </summary>
    public interface IToolService
    {
        Task<List<CalculationDetails>> GetToolDashBoardDetails(string projectId);

        Task<bool> DeleteProject(string projectId);

        Task<XElement> GetCompleteCalculationDetails(string projectId);

        Task<ToolViewModel> GetToolDisplayInfo();

        Task<string> GetCalculationSummary(string projectId, string Url);

        Task<bool> ImportCalculations(XElement document, string projectId);
    }
}
