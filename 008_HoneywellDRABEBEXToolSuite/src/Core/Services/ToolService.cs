using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services
{
    /// <summary>
    /// Base of the services that reach one category of tools over HTTP.
    /// </summary>
    public abstract class ToolService : IToolService
    {
        protected readonly IConfiguration Configuration;

        protected ToolService(IConfiguration configuration)
        {
            this.Configuration = configuration;
        }

        public abstract Task<List<CalculationDetails>> GetToolDashBoardDetails(string projectId);

        public abstract Task<bool> DeleteProject(string projectId);

        public abstract Task<XElement> GetCompleteCalculationDetails(string projectId);

        public abstract Task<ToolViewModel> GetToolDisplayInfo();

        public abstract Task<string> GetCalculationSummary(string projectId, string Url);

        /// <summary>
        /// The base has no import route of its own: it succeeds only when there is nothing to
        /// import (no element, or no CalculationConfig in it).
        /// </summary>
        public virtual Task<bool> ImportCalculations(XElement document, string projectId)
        {
            return Task.FromResult(document == null || !document.Elements("CalculationConfig").Any());
        }
    }
}
