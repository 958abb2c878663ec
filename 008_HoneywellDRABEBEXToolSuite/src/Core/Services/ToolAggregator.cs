/*
 * Fans each project-level operation out to the design and estimation tool services, always in that
 * order, and merges their results in the same order. Both services are kept as typed fields, which
 * GetCalculationSummary uses to reach a specific service, and in toolServices, which the other
 * public methods walk. Display and dashboard data are combined so that each tool is flagged when
 * the project has calculations for it, with brand and parameter content attached. Import first
 * normalizes the XML and resets identifiers, then gives the CalculationConfigs element to every
 * service, returning false if any service returns false.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Honeywell.DRABEBEX.ToolSuite.CommonUtility;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.Localization;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using Microsoft.Extensions.Localization;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services
{
    public class ToolAggregator : IToolAggregator
    {
        private readonly IDesignToolService _designToolService;
        private readonly IEstimationToolService _estimationToolService;
        /// <summary>
        /// The list is filled in the constructor with design first, then estimation, and this order
        /// decides the order of every merged result.
        /// </summary>
        private readonly List<IToolService> toolServices;
        private readonly IStringLocalizer Localizer;

        public ToolAggregator(IDesignToolService designToolService, IEstimationToolService estimationToolService,
            IStringLocalizer<ProjectResource> localizer)
        {
            toolServices = new List<IToolService>();
            _designToolService = designToolService;
            _estimationToolService = estimationToolService;
            toolServices.Add(designToolService);
            toolServices.Add(estimationToolService);
            Localizer = localizer;
        }

        public async Task<List<ToolViewModel>> GetAllEnabledToolsList()
        {
            List<ToolViewModel> toolViewModels = new List<ToolViewModel>();
            // The loop yields one ToolViewModel per service, that is, one per tool category.
            foreach (IToolService tool in toolServices)
            {
                ToolViewModel toolViewModel = await tool.GetToolDisplayInfo();
                toolViewModels.Add(toolViewModel);
            }
            return toolViewModels;
        }

        public async Task<List<CalculationDetails>> GetAllToolsCalculationDetails(string projectId)
        {
            List<CalculationDetails> calcDetails = new List<CalculationDetails>();
            foreach (IToolService tool in toolServices)
            {
                // Dashboard rows from both services are concatenated into one list, with design
                // rows first.
                List<CalculationDetails> calculationDetails = await tool.GetToolDashBoardDetails(projectId);
                calcDetails.AddRange(calculationDetails);
            }
            return calcDetails;
        }

        public async Task<List<ToolViewModel>> GetToolDetailsForProject(string projectId)
        {
            List<ToolViewModel> toolDetails = new List<ToolViewModel>();
            foreach (IToolService service in toolServices)
            {
                // The service is called twice, once for dashboard rows and once for display info;
                // the display info comes back with Enable already set.
                List<CalculationDetails> toolDashboardDetails = await service.GetToolDashBoardDetails(projectId);
                ToolViewModel tool = await service.GetToolDisplayInfo();

                // A null dashboard result skips the flagging, but the tool view model is still
                // added below.
                if (toolDashboardDetails != null)
                {
                    foreach (Tool toolInfo in tool.Tools)
                    {
                        // A tool counts as used in the project when any dashboard row's ToolName
                        // equals its ToolId.
                        if (toolDashboardDetails.Where(a => a.ToolName == toolInfo.ToolId).Any())
                        {
                            toolInfo.ProjectAvailable = true;
                            toolInfo.ContentHeader = Localizer["project-builder.brand-and-varient"].Value ?? "";
                            // Each matching row expands to one ContentData per parameter, pairing
                            // the row's brand with the parameter value. Example: two rows for this
                            // tool with 2 and 3 parameters give 5 entries.
                            toolInfo.Content = toolDashboardDetails.SelectMany(item => item.Parameters, (item, param) => new { item, param }).Where(a => a.item.ToolName == toolInfo.ToolId).Select(a => new ContentData() { Brand = a.item.BrandName, Args = a.param.Value }).ToList();
                        }
                    }
                }
                toolDetails.Add(tool);
            }
            return toolDetails;
        }
        public async Task DeleteProject(string projectId)
        {
            foreach (IToolService tool in toolServices)
            {
                // Services are called one after another and their true/false results are
                // discarded. An exception from the first service stops the second from being
                // called.
                await tool.DeleteProject(projectId);
            }
        }
        public async Task<List<XElement>> GetCompleteCalculationData(string projectId)
        {
            List<XElement> toolData = new List<XElement>();
            foreach (IToolService tool in toolServices)
            {
                // Each service contributes one wrapper element, even when it is empty after a
                // failed request.
                var toolDetails = await tool.GetCompleteCalculationDetails(projectId);
                toolData.Add(toolDetails);
            }
            return toolData;
        }
        public async Task<CalculationSummary> GetCalculationSummary(string projectId, CalculatorType calculatorType)
        {
            CalculationSummary calculationSummary = new CalculationSummary();
            // The brand header is the same for every calculator type; the parameter header, route
            // and service are chosen below.
            calculationSummary.BrandNameHeader = Localizer["project-builder.brand"].Value ?? "";


            string Url = string.Empty;
            IToolService ToolService = null;
            // Battery, VoltageDrop, dBLoss, SBUS and VAD go to the design service, while
            // Configurator and Estimation go to the estimation service. Example: VAD sets the
            // "project-builder.name" header and the VAD selection summary route.
            switch (calculatorType)
            {
                case CalculatorType.Battery:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.panel-variant-name"].Value ?? "";
                    Url = ApiRoutes.getbatteryCalculationSummary;
                    ToolService = _designToolService;
                    break;
                case CalculatorType.VoltageDrop:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.power-source-name"].Value ?? "";
                    Url = ApiRoutes.getVoltageDropCalculationSummary;
                    ToolService = _designToolService;
                    break;
                case CalculatorType.dBLoss:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.amplifier-name"].Value ?? "";
                    Url = ApiRoutes.getDBLossCalculationSummary;
                    ToolService = _designToolService;
                    break;
                case CalculatorType.SBUS:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.panel-name"].Value ?? "";
                    Url = ApiRoutes.getSBUSCalculationSummary;
                    ToolService = _designToolService;
                    break;
                case CalculatorType.VAD:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.name"].Value ?? "";
                    Url = ApiRoutes.getVADSelectionSummary;
                    ToolService = _designToolService;
                    break;
                case CalculatorType.Configurator:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.panel-variant-name"].Value?? "";
                    Url = ApiRoutes.getConfiguratorCalculationSummary;
                    ToolService = _estimationToolService;
                    break;
                case CalculatorType.Estimation:
                    calculationSummary.ParameterNameHeader = Localizer["project-builder.estimation-name"].Value ?? "";
                    Url = ApiRoutes.getEstimationCalculationSummary;
                    ToolService = _estimationToolService;
                    break;
            }
            string content = string.Empty;
            // A calculator type not listed in the switch leaves ToolService null. In that case no
            // request is made, content stays empty and ParameterNameHeader is never set.
            if (ToolService != null)
            {
                content = await ToolService.GetCalculationSummary(projectId, Url);
            }
            // The service returns raw JSON text, which is parsed here into the summary rows.
            calculationSummary.CalculationData = JsonConvert.DeserializeObject<List<CalculationDataViewModel>>(content);
            return calculationSummary;
        }

        // Import Calculations from a document in XDocument format.
        public async Task<bool> ImportCalculations(XDocument document, string projectId)
        {
            //This method retrieves global calculation configs from XML Node "CalculationConfigs".

            var overAllResult = true;

            // With a null document the method returns true without importing anything. It also
            // returns true when CalculationConfigs is absent or has no child elements.
            if (document != null)
            {
                // Resetting the config Id's
                SetConfigIdentifiers(document, projectId);

                //Retrieving CalculationConfig Node from Global Calculation Configs.
                XElement calculationXElement = document.Root.Element("CalculationConfigs");

                // Checking if Calculation Config XElement has child.
                if (calculationXElement != null && calculationXElement.HasElements)
                {
                    // Calling ImportCalculation method in ToolServices
                    // Services are-
                    //1.DesignToolService
                    //2.EstimationToolService
                    foreach (IToolService service in toolServices)
                    {
                        // Every service receives the same CalculationConfigs element and picks out
                        // its own part.
                        var serviceResult = await service.ImportCalculations(calculationXElement, projectId);

                        // The service call is awaited before this line, so a false from the first
                        // service does not stop the second from running; it only makes the overall
                        // result false.
                        overAllResult = overAllResult && serviceResult;
                    }
                }
            }

            return overAllResult;
        }

        /// <summary>
        /// Mutates the document in place, so it must run before the services read it.
        /// </summary>
        private void SetConfigIdentifiers(XDocument document, string projectId)
        {
            // Every element is renamed to its local name, which strips any namespace. This lets
            // plain-name lookups, here and such as Element("EstimationToolCalculations") in the
            // services, match elements that were namespaced in the file.
            foreach (XElement element in new[] { document.Root }.DescendantsAndSelf())
            {
                element.Name = element.Name.LocalName;
            }

            // The search runs after the rename, so CalculationConfig elements that were namespaced
            // in the file are found too.
            IEnumerable<XElement> calculationConfigs = document.Descendants("CalculationConfig");

            // This one instance is added to every config. LINQ to XML copies an element that
            // already has a parent when it is added again, so each config gets its own empty
            // CalculationId.
            XElement calculationIdElement = new XElement("CalculationId", string.Empty);
            if (calculationConfigs is not null && calculationConfigs.Any())
            {
                foreach (var calculationConfig in calculationConfigs)
                {
                    // Imported configs are rebound to the target project and lose their old Id. A
                    // config lacking either child is left unchanged for that child.
                    calculationConfig.Element("ProjectId")?.SetValue(projectId);
                    calculationConfig.Element("Id")?.SetValue(string.Empty);

                    calculationConfig.Add(calculationIdElement);
                }
            }
        }
    }
}
