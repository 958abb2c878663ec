/*
 * Holds the data for an estimation report: the panel information and three summaries (sensors and
 * modules, notification, annunciators and miscellaneous), plus the devices grouped by category.
 * Neither type contains logic, and both are excluded from code coverage.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Diagnostics.CodeAnalysis;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    [ExcludeFromCodeCoverage]
    public class EstimationCalculatorReportResponse
    {
        /// <summary>
        ///     Panel Information For Estimation
        /// </summary>
        public PanelInformationForEstimation panelInformationForEstimation { get; set; }

        /// <summary>
        ///     Sensors And Modules Summary 
        /// </summary>
        public SensorsAndModulesSummary sensorsAndModulesSummary { get; set; }

        /// <summary>
        ///     Notification Summary
        /// </summary>
        public NotificationSummary notificationSummary { get; set; }


        /// <summary>
        ///     Annuciators And Misc Summary 
        /// </summary>
        public AnnuciatorsAndMiscSummary annuciatorsAndMiscSummary { get; set; }
        /// <summary>
        /// Holds the individual devices by category, alongside the summaries above; it is null
        /// until a caller assigns it.
        /// </summary>
        public EstimationPanelData estimationDeviceData { get; set; }
    }
    [ExcludeFromCodeCoverage]
    public class EstimationPanelData
    {
        /// <summary>
        /// The lists are not created here, so each one stays null until a caller assigns it.
        /// </summary>
        public List<EstimationDevice> Sensors { get; set; }
        public List<EstimationDevice> Notification { get; set; }
        public List<EstimationDevice> Annuciators { get; set; }
    }
}
