using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Common data access shared by every calculator: brands, wires, tool lists, serial numbers,
    /// dashboards, complete project data, deletion and calculation name lookup. The common service
    /// wraps these results into JSON or XML strings.
    /// </summary>
    public interface ICommonCrudOperations
    {
        /// <summary>
        /// This method is used to get brands
        /// </summary>
        /// <returns>List<BrandViewModel></returns>
        List<BrandViewModel> GetBrands(string CalculatorType, List<string> FatBrandName);

        /// <summary>
        /// This method is used to get wire details
        /// </summary>
        /// <returns>WireDetails</returns>
        WireDetails GetWireDetails();

        /// <summary>
        /// This method is used to check the access to the selected brand
        /// </summary>
        /// <param name="brandId">Brand Id</param> 
        /// <returns>true or false</returns>
        bool CheckAccessForBrand(int brandId);

        /// <summary>
        /// This method is used to get the design tools list
        /// </summary>
        /// <returns>List of Design Tool name</returns>
        List<string> GetDesignToolsList();

        /// <summary>
        /// This method is used to get the estimation tools list
        /// </summary>
        /// <returns>List of Estimation Tool name</returns>
        List<string> GetEstimationToolsList();

        /// <summary>
        /// This method is used to get the unique serial number
        /// </summary>
        /// <param name="calculator">Calculator Type</param>
        /// <param name="projectId">Project Id</param>
        /// <param name="calculationId">Calculation Id</param>
        /// <param name="existingId">Existing id</param>
        /// <param name="uniqueIdCount">Number of id </param>
        /// <returns>List of unique serial numbers</returns>
        List<string> GetUniqueSerialNumberList(CalculatorType calculator, string projectId, string calculationId, List<int> existingId, int uniqueIdCount);

        /// <summary>
        /// This method is used to get the Design Tools Dashboard Data
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>The list of name of developed design tools against each project</returns>
        List<ToolSuiteProjectViewModel> GetDesignToolsDashboardData(string projectId);
        /// <summary>
        /// This method is used to get the Estimation Tools Dashboard Data
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>The list of name of developed estimation tools against each project</returns>
        List<ToolSuiteProjectViewModel> GetEstimationToolsDashboardData(string projectId);

        /// <summary>
        /// This method is used to get the list of complete design tool calculation config data
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>List<DesignToolDBConfig></returns>
        List<DesignToolDBConfig> GetCompleteDesignToolDataForProject(string projectId);

        /// <summary>
        /// This method is used to get the list of complete estimation tool calculation config data
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>List<DesignToolDBConfig></returns>
        List<DesignToolDBConfig> GetCompleteEstimationToolDataForProject(string projectId);

        /// <summary>
        /// This method is used to get the Calculation Id
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="brandId">Brand Id</param>
        /// <param name="calculatorType">Calculator Type</param>
        /// <returns>Calculation Id</returns>
        string GetCalculationId(string projectId, int brandId, CalculatorType calculatorType);

        /// <summary>
        /// This method is used to delete the calculation
        /// </summary>
        /// <param name="calculationId">Calculation Id</param>
        void DeleteCalculation(string calculationId);

        /// <summary>
        /// This method is used to delete the project
        /// </summary>
        /// <param name="projectId">Project Id</param>
        void DeleteProject(string projectId);

        /// <summary>
        /// This method is used to get the list of existing calculation name in the project
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="calculatorType">Calculator Type</param>
        /// <returns>List<string></returns>
        List<string> GetExistingCalculationNamesInProject(string projectId, CalculatorType calculatorType);
    }
}
