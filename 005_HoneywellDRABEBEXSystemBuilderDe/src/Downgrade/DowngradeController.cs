/*
 * Lets a client list the database versions available for a brand and calculator type, and request
 * a downgrade to chosen versions. Both operations are delegated to IDowngradeDBService, and the
 * results come back as 200 bodies. Failures are logged at Error level with their stack trace and
 * become a bare 500.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.Downgrade
{
#pragma warning disable CS1591
    [Route("api/v{version:apiVersion}/downgrade")]
    public class DowngradeController : AbstractController
    {
        #region Private Variable

        private readonly ILogger logger;
        private readonly IDowngradeDBService downgradeDBService;

        #endregion Private Variable

        #region Constructor

        /// <summary>
        /// EntityName is assigned before the Debug message that reads it. The service is stored
        /// afterwards, which makes no difference because nothing uses it during construction.
        /// </summary>
        public DowngradeController(ILogger logger, IDowngradeDBService downgradeDBService) : base(logger)
        {
            this.EntityName = nameof(DowngradeController);
            this.CommonLogger.Debug(EntityName + " is created");
            this.downgradeDBService = downgradeDBService;
        }

        #endregion Constructor

        #region API Methods

        /// <summary>
        /// Fetches the available DB Versions from the database
        /// </summary>
        [HttpGet("getAllDBVersions/{brandname}/{calculatortype}")]
        public IActionResult GetLatestDBVersions(string brandname, string calculatortype)
        {
            try
            {
                CommonLogger.Info("call to fetch all the available db versions for downgrade");
                // brandname and calculatortype come from URL path segments, so both must be
                // present for this route to match. Their values are not checked here.
                var availableDbVersions = this.downgradeDBService.FetchAllDBVersions(brandname, calculatortype);
                // This entry is written only when the fetch returns without throwing. A failing
                // call leaves just the first Info entry and the Error entry.
                CommonLogger.Info("Fetched available db versions for downgrade");
                return Ok(availableDbVersions);
            }
            catch (Exception e)
            {
                CommonLogger.Error("error occured at :" + e.StackTrace);
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }


        [HttpPost("downgradeToDBVersion")]
        public IActionResult DowngradeDB([FromBody] IList<DowngradeRequestEntity> downgradeDB)
        {
            try
            {
                CommonLogger.Info("call to downgrade db versions for downgrade");
                // The whole list of downgrade requests goes to the service in a single call, and
                // its result is returned as the 200 body.
                var result = this.downgradeDBService.DowngradeDB(downgradeDB);
                return Ok(result);
            }
            catch (Exception e)
            {
                CommonLogger.Error("error occured at :" + e.StackTrace);
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        #endregion API Methods
    }

#pragma warning restore CS1591
}
