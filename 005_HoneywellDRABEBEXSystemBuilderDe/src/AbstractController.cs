/*
 * Base for the API controllers below. It holds the logger passed in by the subclass constructor
 * and an EntityName, which each subclass sets and writes into its log messages.
 */
using Microsoft.AspNetCore.Mvc;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers
{
    public class AbstractController : ControllerBase
    {
        /// <summary>
        /// Logging class injected through dependency injection
        /// </summary>
        protected readonly ILogger CommonLogger;

        protected AbstractController(ILogger logger)
        {
            CommonLogger = logger;
        }
      
        public string EntityName { get;protected set;}
    }
}
