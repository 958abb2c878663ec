/*
 * The contract for CommonService, which serves every calculator and is registered as scoped in
 * Program. Nearly every query returns a string. CalculatorType appears both as the enum and, in
 * GetBrands, as a plain string parameter that shares its name.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Brands, tool lists, serial numbers and project data shared by all calculators.
    /// </summary>
    public interface ICommonService
    {
        string GetBrands(string CalculatorType, List<string> FatBrandName);
        string GetAllBrands();
        string GetWireDetails();
        string GetDatasheetVersion(string Brand, string DBType);
        string GetDesignToolsList();
        string GetEstimationToolsList();
        /// <summary>
        /// existingId defaults to null and uniqueIdCount defaults to 1, so a bare call asks for one
        /// serial number without passing any existing ids.
        /// </summary>
        string GetUniqueSerialNumberList(CalculatorType calculator, string projectId, string calculationId, List<int> existingId = null, int uniqueIdCount = 1);
        /// <summary>
        /// The id depends on the project, the brand and the calculator type together.
        /// </summary>
        string GetCalculationId(string projectId, int brandId, CalculatorType calculatorType);
        void DeleteCalculation(string calculationId);
        void DeleteProject(string projectId);
        string GetDesignToolsDashboardData(string projectId);
        string GetEstimationToolsDashboardData(string projectId);
        string GetCompleteDesignToolDataForProject(string projectId);
        string GetCompleteEstimationToolDataForProject(string projectId);
        /// <summary>
        /// The answer comes back as a string, not a bool, so callers read whatever form the
        /// implementation returns.
        /// </summary>
        string ValidateCalculationNameInProject(string projectId, CalculatorType calculatorType, string name);
    }
}
