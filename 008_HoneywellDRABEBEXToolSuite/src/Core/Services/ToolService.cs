using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Schema;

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
        /// Sends each CalculationConfig of the element to its tool's import route; true when every one
        /// is accepted (and when there is nothing to import).
        /// </summary>
        public virtual async Task<bool> ImportCalculations(XElement document, string projectId)
        {
            bool imported = true;
            using HttpClient httpClient = new HttpClient();
            foreach (XElement config in document?.Elements("CalculationConfig").ToList() ?? new List<XElement>())
            {
                // The API reads a config by its xsi:type name, with the namespaces its xmlns
                // attributes declare (the aggregator took them off the element names).
                config.Name = (string)config.Attribute(XName.Get("type", XmlSchema.InstanceNamespace)) ?? config.Name.LocalName;
                foreach (XElement scope in config.Descendants().Where(e => e.Attribute("xmlns") != null).ToList())
                {
                    foreach (XElement element in scope.DescendantsAndSelf())
                    {
                        element.Name = XNamespace.Get((string)scope.Attribute("xmlns")) + element.Name.LocalName;
                    }
                }
                var (apiUrl, route) = ApiRoutes.importCalculation[(string)config.Element("ToolName")];
                var content = new StringContent(config.ToString(), Encoding.UTF8, "text/xml");
                HttpResponseMessage response = await httpClient.PostAsync(this.Configuration.GetConnectionString(apiUrl) + route, content);
                imported = imported && response.IsSuccessStatusCode;
            }
            return imported;
        }
    }
}
