/*
 * Serves GET api/v1/tool/GetTools: it optionally switches the UI culture to the requested
 * language, then returns the enabled tools from the injected aggregator with 200 OK.
 */
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System.Globalization;

namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Controllers
{
    /// <summary>
    /// Tools controller.
    /// </summary>
    [ApiVersion("1")]
    [Route("api/v{version:apiVersion}/tool")]
    public class ToolsController : ControllerBase
    {
        /// <summary>
        /// tool service
        /// </summary>
        private readonly IToolAggregator _toolService;
        
        /// <summary>
        /// ServiceIocExtension registers ToolAggregator as the IToolAggregator that the container
        /// supplies here.
        /// </summary>
        public ToolsController(IToolAggregator toolService)
        {
            _toolService = toolService;
        }

        /// <summary>
        /// API: api/v1/tool/GetTools
        /// Extracts tools names.
        /// </summary>
        /// <returns>List of tools.</returns>
        [HttpGet("GetTools")]
        public async Task<IActionResult> GetTools(string language)
        {
            // A missing language keeps the current culture, and an unknown culture name throws
            // CultureNotFoundException.
            if(language != null)
            {
                // This is set before the awaited call, so the culture flows into that asynchronous
                // work.
                CultureInfo.CurrentUICulture = new CultureInfo(language);
            }

            List<Core.ViewModels.ToolViewModel> tools = await _toolService.GetAllEnabledToolsList();
            return Ok(tools);
        }
    }
}
