/*
 * Holds the relative routes that the tool-suite services join to configured base URLs. Some are
 * plain routes for list and save calls. Others end in "projectId=", "branchId=" or "/" and take an
 * id appended. A lookup table chooses, per tool name, which configured API serves an import and at
 * which path.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.Core.API
{
    /// <summary>
    /// Routes of the design-tools API (relative to designToolsAPIUrl / estimationToolsAPIUrl) and
    /// of the licensing service (relative to Licensing:CmServicesBaseUrl). A route ending in "="
    /// takes the id appended to it.
    /// </summary>
    public static class ApiRoutes
    {
        /// <summary>
        /// These two routes fetch the tool list of each API, one for design tools and one for
        /// estimation tools.
        /// </summary>
        public const string getdesigntoolslist = "api/v1/common/getdesigntoolslist";
        public const string getestimationtoolslist = "api/v1/common/getestimationtoolslist";
        /// <summary>
        /// The id goes straight after "=". For example, getDesignToolDashboardData + "P1" gives
        /// "api/v1/common/getdesigntoolsdashboarddata?projectId=P1".
        /// </summary>
        public const string getDesignToolDashboardData = "api/v1/common/getdesigntoolsdashboarddata?projectId=";
        public const string getEstimationtoolsDashboardData = "api/v1/common/getestimationtoolsdashboarddata?projectId=";
        public const string getdesignToolProjectData = "api/v1/common/getdesigntoolsprojectdata?projectId=";
        public const string getestimationToolProjectData = "api/v1/common/getestimationtoolsprojectdata?projectId=";
        public const string deleteproject = "api/v1/common/deleteproject?projectId=";

        /// <summary>
        /// These routes list saved calculations per calculator. The configurator path ends in
        /// getsavedcalculations rather than getsavedcalculationslist, so these routes cannot all be
        /// built from one pattern.
        /// </summary>
        public const string getbatteryCalculationSummary = "api/v1/batterycalculation/getsavedcalculationslist?projectId=";
        public const string getVoltageDropCalculationSummary = "api/v1/voltagedropcalculation/getsavedcalculationslist?projectId=";
        public const string getDBLossCalculationSummary = "api/v1/dblosscalculation/getsavedcalculationslist?projectId=";
        public const string getSBUSCalculationSummary = "api/v1/sbusbandwidthcalculation/getsavedcalculationslist?projectId=";
        public const string getVADSelectionSummary = "api/v1/vadselection/getsavedcalculationslist?projectId=";
        public const string getConfiguratorCalculationSummary = "api/v1/configcalculation/getsavedcalculations?projectId=";
        public const string getEstimationCalculationSummary = "api/v1/estimationcalculation/getsavedcalculationslist?projectId=";

        /// <summary>
        /// Only the hot-fire save takes a project id in the query; the other save routes carry
        /// none.
        /// </summary>
        public const string savehotfireproject = "api/v1/voltagedropcalculation/saveHotFireProject?projectId=";
        public const string saveoldvoltagedropprojects = "api/v1/voltagedropcalculation/saveoldvoltagedropprojects";
        public const string saveolddblossprojects = "api/v1/dblosscalculation/saveolddblossProjects";
        public const string savebatteryCalculation = "api/v1/batterycalculation/savecalculationconfig";
        public const string saveConfiguratorCalculation = "api/v1/configcalculation/saveconfiguratorinputconfig";

        /// <summary>
        /// Import route of each tool, by the ToolName an exported CalculationConfig carries, with the
        /// connection string of the API that serves it.
        /// </summary>
        public static readonly Dictionary<string, (string ApiUrl, string Route)> importCalculation = new Dictionary<string, (string, string)>
        {
            // Keys use the default case-sensitive comparer, so the lower-case "dBLoss" must match
            // the ToolName exactly. For a tool name with no entry, the indexer throws
            // KeyNotFoundException, while TryGetValue returns false.
            ["Battery"] = ("designToolsAPIUrl", "api/v1/batterycalculation/importcalculationconfig"),
            ["VoltageDrop"] = ("designToolsAPIUrl", "api/v1/voltagedropcalculation/importvoltagedropinputconfig"),
            ["dBLoss"] = ("designToolsAPIUrl", "api/v1/dblosscalculation/importdblossinputconfig"),
            ["SBUS"] = ("designToolsAPIUrl", "api/v1/sbusbandwidthcalculation/importcalculationconfig"),
            ["VAD"] = ("designToolsAPIUrl", "api/v1/vadselection/importcalculationconfig"),
            ["Configurator"] = ("estimationToolsAPIUrl", "api/v1/configcalculation/importconfiguratorinputconfig"),
            ["Estimation"] = ("estimationToolsAPIUrl", "api/v1/estimationcalculation/importestimationinputconfig"),
        };

        /// <summary>
        /// These are the licensing-service routes. For example, getBrancheInfo + "42" gives
        /// "api/organizations/42", and getcustomers takes a branch id after "=".
        /// </summary>
        public const string getBranches = "api/branches";
        public const string getBrancheInfo = "api/organizations/";
        public const string getcustomers = "api/customers?branchId=";
    }
}
