/*
 * Talks to a separate estimation-tools web API and serves its data through the ToolService
 * overrides that the aggregator calls. The API's base address comes from the
 * "estimationToolsAPIUrl" connection string. Each remote call builds its address as the base URL
 * plus an ApiRoutes path plus, where given, the project id, and opens its own HttpClient. When the
 * response status is not a success, each call falls back to an empty or false result.
 * GetToolDisplayInfo builds the estimation category from locally defined tools, then calls
 * UpdateEnableStatus, which asks the API which tool ids are enabled. ImportCalculations narrows
 * the imported XML to the estimation part before handing it to the base class.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Honeywell.DRABEBEX.ToolSuite.CommonUtility;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.Localization;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services
{
    public class EstimationToolService : ToolService, IEstimationToolService
    {
        /// <summary>
        /// Base address of the estimation API. Every request URL starts with it, and routes and
        /// project ids are appended directly with no separator added.
        /// </summary>
        private readonly string estimationToolUrl;
        private readonly string[] allowedSchemes = { "http" };
        private readonly string[] allowedDomains = { "localhost:41402" };
        private readonly IStringLocalizer Localizer;

        public EstimationToolService(IConfiguration configuration, IProjectRepository projectRepository,
             ILogger logger, IAuthService authService, IStringLocalizer<ProjectResource> localizer)
             : base(configuration)
        {
            estimationToolUrl = configuration.GetConnectionString("estimationToolsAPIUrl");
            Localizer = localizer;
        }

        public async Task<List<string>> GetEnabledToolsListAsync()
        {
            List<string> data = new List<string>();
            using (HttpClient httpClient = new HttpClient())
            {
                var response = await httpClient.GetAsync(estimationToolUrl + ApiRoutes.getestimationtoolslist);
                // A non-success status leaves data as the empty list, so callers see no tools
                // enabled rather than an error.
                if (response.IsSuccessStatusCode)
                {
                    // The body is read as a JSON array of tool id strings, which
                    // UpdateEnableStatus matches against Tool.ToolId.
                    data = JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
                }
            }
            return data;
        }

        public async override Task<bool> DeleteProject(string projectId)
        {
            Uri uri = new Uri(estimationToolUrl + ApiRoutes.deleteproject + projectId);
            if ((!allowedDomains.Contains(uri.Host)) && (!allowedSchemes.Contains(uri.Scheme))) { return false; }
            using (var httpClient = new HttpClient())
            {
                var response = await httpClient.DeleteAsync(uri);

                // Only a success status reports true; the aggregator's DeleteProject discards this
                // value.
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }
            return false;
        }
        public async override Task<List<CalculationDetails>> GetToolDashBoardDetails(string projectId)
        {
            List<CalculationDetails> designTooldetail = new List<CalculationDetails>();
            Uri uri = new Uri(estimationToolUrl + ApiRoutes.getEstimationtoolsDashboardData + projectId);
            if ((!allowedDomains.Contains(uri.Host)) && (!allowedSchemes.Contains(uri.Scheme))) { return designTooldetail; }
            using (var httpClient = new HttpClient())
            {
                var response = await httpClient.GetAsync(uri);
                
                // On a failed request the empty list is returned, so the aggregator's AddRange
                // adds nothing for this service.
                if (response.IsSuccessStatusCode)
                {
                    designTooldetail = JsonConvert.DeserializeObject<List<CalculationDetails>>(await response.Content.ReadAsStringAsync());
                }
            }
            return designTooldetail;
        }

        public async override Task<XElement> GetCompleteCalculationDetails(string projectId)
        {
            // ImportCalculations looks for this wrapper name under CalculationConfigs, so data
            // exported here can be read back by the same service.
            XElement estimationTools = new XElement("EstimationToolCalculations");
            Uri uri = new Uri(estimationToolUrl + ApiRoutes.getestimationToolProjectData + projectId);
            if ((!allowedDomains.Contains(uri.Host)) && (!allowedSchemes.Contains(uri.Scheme))) { return estimationTools; }
            using (HttpClient httpClient = new HttpClient())
            {
                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    // Descendants collects CalculationConfig elements at any depth of the
                    // response, and they become direct children of the wrapper. A body that is not
                    // XML makes XDocument.Parse throw.
                    IEnumerable<XElement> eTools = XDocument.Parse(await response.Content.ReadAsStringAsync()).Descendants("CalculationConfig");
                    estimationTools.Add(eTools);
                }
            }
            return estimationTools;
        }

        public override async Task<ToolViewModel> GetToolDisplayInfo()
        {
            // enableCategory starts false and is recomputed by UpdateEnableStatus from the tools'
            // Enable flags.
            ToolViewModel estimationTool = new ToolViewModel()
            {
                category = Category.Estimation,
                categoryName = Category.Estimation.ToString(),
                imgSrc = Constants.estimationToolImgUrl,
                enableCategory = false
            };
            List<Tool> tools = CommonHelper.GetEstimationToolDetails(Localizer);
            estimationTool.Tools = tools;
            await UpdateEnableStatus(estimationTool);
            return estimationTool;
        }

        public async Task UpdateEnableStatus(ToolViewModel toolViewModel)
        {
            // The list is fetched before the null check, so the API is called even when
            // toolViewModel is null.
            List<string> statuses = await GetEnabledToolsListAsync();
            if (toolViewModel != null)
            {
                foreach (Tool tool in toolViewModel.Tools)
                {
                    // Tools are only switched on here, never off; a tool whose id is missing from
                    // the list keeps the Enable value it already had. Example: the list ["A"] with
                    // tools A and B sets A.Enable to true and leaves B unchanged.
                    if (statuses.Exists(a => a == tool.ToolId))
                    {
                        tool.Enable = true;
                    }
                }
                // The category is enabled when at least one tool is, which gives true in the
                // example above; with no enabled tool it becomes false.
                toolViewModel.enableCategory = toolViewModel.Tools.Exists(a => a.Enable);
            }

        }

        public async override Task<string> GetCalculationSummary(string projectId, string Url)
        {
            string data = "";
            // The route is supplied by the caller, which picks it per calculator type, so this one
            // method serves every summary kind.
            Uri uri = new Uri(estimationToolUrl + Url + projectId);
            if ((!allowedDomains.Contains(uri.Host)) && (!allowedSchemes.Contains(uri.Scheme))) { return data; }
            using (HttpClient httpClient = new HttpClient())
            {
                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    // The raw body is returned unparsed; the aggregator deserializes it as JSON.
                    data = await response.Content.ReadAsStringAsync();
                }
            }
            return data;
        }

        /// <summary>
        /// Receives the CalculationConfigs element from the aggregator. A null document, or one
        /// with no EstimationToolCalculations child, passes null to the base import.
        /// </summary>
        public async override Task<bool> ImportCalculations(XElement document, string projectId)
        {
            // Retrieving EstimationTool calculations from the calculation configs element
            var estimationToolConfigXElement = document?.Element("EstimationToolCalculations");

            // Getting result from BaseClass
            return await base.ImportCalculations(estimationToolConfigXElement, projectId);
        }
    }
}
