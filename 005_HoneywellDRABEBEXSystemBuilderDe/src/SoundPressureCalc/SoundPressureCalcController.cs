namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.SoundPressureCalc
{
    using System;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Class defines Sound pressure Calculation controller class.
    /// </summary>
    [Route("api/v{version:apiVersion}/soundpressurecalculator")]
    public class SoundPressureCalcController : AbstractController
    {
        // initializing SoundPressureCalculationService
        private ISoundPressureCalculationService soundPressureCalculationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoundPressureCalcController" /> class.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="soundPressureCalculationService">SoundPressureCalculationService object</param>
        public SoundPressureCalcController(ILogger logger, ISoundPressureCalculationService soundPressureCalculationService)
        : base(logger)
        {
            // EntityName is set before the debug line so that the creation message names this
            // controller.
            this.EntityName = "SoundPressureCalcController";
            this.soundPressureCalculationService = soundPressureCalculationService;
            this.CommonLogger.Debug(this.EntityName + " is created");
        }

        /// <summary>
        /// calculate Sound Pressure values
        /// </summary>
        /// <param name="dBSpecValue">dB spec value</param>
        /// <param name="distance">distance value</param>
        /// <returns>Sound Pressure calculation values</returns>
        [HttpGet("calculate")]
        public IActionResult Calculate(int dBSpecValue, double distance)
        {
            // Query values that are missing or fail to parse bind to 0, so the service can receive
            // a zero dB value or a zero distance.
            try
            {
                var result = this.soundPressureCalculationService.Calculate(dBSpecValue, distance);
                return this.Ok(result);
            }
            catch (Exception ex)
            {
                // Every exception, including one caused by bad input, is logged in full and
                // returned to the caller as a 500 with no body.
                this.CommonLogger.Error("Error occured while calculating sound pressure values -- Exception:" + ex.Message + "  StackTrace:" + ex.StackTrace);
                return this.StatusCode(500);
            }
        }
    }
}
