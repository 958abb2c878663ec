/*
 * Declares the project-level operations, each spanning both tool categories. These cover tool
 * listing, dashboards and details per project, and deletion. They also cover XML export, a summary
 * for one calculator type, and import of a whole XML document into a project.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    /// <summary>
    /// Runs each call over the design and the estimation tool services, in that order.
    /// </summary>
    public interface IToolAggregator
    {
        Task<List<ToolViewModel>> GetAllEnabledToolsList();

        Task<List<CalculationDetails>> GetAllToolsCalculationDetails(string projectId);

        Task<List<ToolViewModel>> GetToolDetailsForProject(string projectId);

        Task DeleteProject(string projectId);

        Task<List<XElement>> GetCompleteCalculationData(string projectId);

        Task<CalculationSummary> GetCalculationSummary(string projectId, CalculatorType calculatorType);

        /// <summary>
        /// Takes the whole document, whereas each IToolService.ImportCalculations takes a single
        /// XElement.
        /// </summary>
        Task<bool> ImportCalculations(XDocument document, string projectId);
    }
}
