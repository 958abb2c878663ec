/*
 * Fetches design-tool data from an HTTP service whose base address comes from the
 * "designToolsAPIUrl" connection string, by appending an ApiRoutes path and usually the project
 * id. Each call creates its own HttpClient and, on a non-success status, returns an empty default:
 * an empty list, an empty string, false, or an empty DesignToolCalculations element.
 * GetToolDisplayInfo builds the Design category from CommonHelper's tool list. UpdateEnableStatus
 * then asks GetEnabledToolsListAsync which tools the service reports and marks them enabled.
 * ImportCalculations unwraps the DesignToolCalculations element before delegating to the base
 * class.
 */
using Microsoft.Extensions.Configuration;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.Localization;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Honeywell.DRABEBEX.ToolSuite.CommonUtility;
namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
public class DesignToolService : ToolService, IDesignToolService
{

    readonly IConfiguration m_configuration;
    readonly string designToolUrl;
    readonly string[] allowedSchemes = { "http" };
    readonly string[] allowedDomains = { "localhost:41402" };
    readonly IStringLocalizer Localizer;
    public DesignToolService(IConfiguration configuration,
        IProjectRepository projectRepository,
        ILogger logger,
        Auth.Services.Interfaces.IAuthService authService,
        IStringLocalizer<ProjectResource> localizer) : base(configuration)
    {
        m_configuration = configuration;
        // Read once here. Every route is joined to it by plain string concatenation, so any slash
        // between the base and the route must come from one of the two strings.
        designToolUrl = m_configuration.GetConnectionString("designToolsAPIUrl");
        Localizer = localizer;
    }

    public override async Task<List<CalculationDetails>> GetToolDashBoardDetails(string projectId)
    {
        List<CalculationDetails> designTooldetail = new List<CalculationDetails>();

        // The project id is appended as the last part of the address, for example base + route +
        // "42".
        Uri safeUrl = new Uri(designToolUrl + ApiRoutes.getDesignToolDashboardData + projectId);

        if (!allowedDomains.Contains(safeUrl.Host) && !allowedSchemes.Contains(safeUrl.Scheme))
            return designTooldetail;

        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage response = await httpClient.GetAsync(safeUrl);
            if (response.IsSuccessStatusCode)
            {
                // A body of the JSON literal null deserializes to null, so the result can be null
                // rather than an empty list.
                designTooldetail = JsonConvert.DeserializeObject<List<CalculationDetails>>(await response.Content.ReadAsStringAsync());
            }
        }
        return designTooldetail;
    }
   

    /// <summary>
    /// Returns the tool ids the service reports as enabled. On a failure status the list stays
    /// empty, so UpdateEnableStatus enables no tool.
    /// </summary>
    public async Task<List<string>> GetEnabledToolsListAsync()
    {
        List<string> toolsList = new List<string>();
        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage response = await httpClient.GetAsync(designToolUrl + ApiRoutes.getdesigntoolslist);
            if (response.IsSuccessStatusCode)
            {
                toolsList = JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
            }
        }
        return toolsList;
    }
    public override async Task<bool> DeleteProject(string projectId)
    {
        Uri safeUrl = new Uri(designToolUrl + ApiRoutes.deleteproject + projectId);

        if (!allowedDomains.Contains(safeUrl.Host) && !allowedSchemes.Contains(safeUrl.Scheme))
            return false;

        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage response = await httpClient.DeleteAsync(safeUrl);
            if (response.IsSuccessStatusCode)
            {
                // Only a success status counts as deleted; any other status ends with false below.
                return true;
            }
        }
        return false;
    }

    public override async Task<XElement> GetCompleteCalculationDetails(string projectId)
    {
        // The root name matches the element ImportCalculations looks for, so output from this
        // method can be fed back into an import.
        XElement designTools = new XElement("DesignToolCalculations");
        Uri safeUrl = new Uri(designToolUrl + ApiRoutes.getdesignToolProjectData + projectId);

        if (!allowedDomains.Contains(safeUrl.Host) && !allowedSchemes.Contains(safeUrl.Scheme))
            return designTools;

        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage response = await httpClient.GetAsync(safeUrl);
            if (response.IsSuccessStatusCode)
            {
                XDocument doc = XDocument.Parse(await response.Content.ReadAsStringAsync());
                // Picks CalculationConfig elements at any depth of the response. If there are
                // none, the root is returned with no children.
                var calculations = doc.Descendants("CalculationConfig");
                // These elements already have a parent in the parsed response, so LINQ to XML adds
                // copies of them under the new root.
                designTools.Add(calculations);
            }
        }
        return designTools;
    }
    public override async Task<ToolViewModel> GetToolDisplayInfo()
    {
        ToolViewModel designTool = new ToolViewModel();

        designTool.category = Category.Design;
        designTool.categoryName = Category.Design.ToString();
        designTool.imgSrc = Constants.designToolImgUrl;
        // Starts false. UpdateEnableStatus sets it from the tools once they are known.
        designTool.enableCategory = false;

        List<Tool> tools = CommonHelper.GetDesignToolDashboardDisplayInfo(Localizer);
        designTool.Tools = tools;
        // Must run after Tools is assigned, because it iterates that list.
        await UpdateEnableStatus(designTool);
        return designTool;
    }

    public async Task UpdateEnableStatus(ToolViewModel toolViewModel)
    {
        // The service is queried before the null check, so the HTTP call happens even when there
        // are no tools.
        var enabledToolsList = await GetEnabledToolsListAsync();

        // Null or empty Tools leaves every flag untouched.
        if (toolViewModel?.Tools?.Count > 0)
        {
            foreach (var tool in toolViewModel.Tools)
            {
                // Enable is only ever set to true here, never cleared, so a tool keeps whatever
                // value it already had when its id is absent.
                if (enabledToolsList.Exists(a => a == tool.ToolId))
                    tool.Enable = true;
            }
            // The category is enabled when at least one tool is enabled.
            toolViewModel.enableCategory = toolViewModel.Tools.Exists(a => a.Enable == true);
        }
    }

    public override async Task<string> GetCalculationSummary(string projectId, string Url)
    {
        string summaryText = "";
        // The caller's route goes between the base and the id, for example base + Url + "42".
        Uri safeUrl = new Uri(designToolUrl + Url + projectId);

        if (!allowedDomains.Contains(safeUrl.Host) && !allowedSchemes.Contains(safeUrl.Scheme))
            return summaryText;

        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage response = await httpClient.GetAsync(safeUrl);
            if (response.IsSuccessStatusCode)
            {
                // The raw response body is returned without parsing.
                summaryText = await response.Content.ReadAsStringAsync();
            }
        }
        return summaryText;
    }

    public override async Task<bool> ImportCalculations(XElement document, string projectId)
    {
        // When document is null or has no DesignToolCalculations child, null is passed on to the
        // base import.
        var designTool = document?.Element("DesignToolCalculations");
        return await base.ImportCalculations(designTool, projectId);
    }
    //Hot Fire on Unused Output

    /// <summary>
    /// API for HotFire Calculation
    /// </summary>
    public async Task<bool> SaveHotFireCalculation(HotFireProjectData hotFireProjectData)
    {
        bool result = false;
        using (HttpClient httpClient = new HttpClient())
        {
            //Save Hot Fire Project
            HttpContent content = new StringContent(JsonConvert.SerializeObject(hotFireProjectData?.PowerSources), Encoding.UTF8, "application/json");
            // The project id goes in the address, not the body. A null hotFireProjectData leaves
            // the address ending at the route.
            HttpResponseMessage response = await httpClient.PostAsync(designToolUrl + ApiRoutes.savehotfireproject + hotFireProjectData?.ProjectId, content);
            if (response.IsSuccessStatusCode)
            {
                result = true;
            }
        }
        return result;
    }

   
}
