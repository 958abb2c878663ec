/*
 * Exposes common calculator operations to callers as serialized strings. Most methods forward to
 * the crud operations object and convert its result to JSON, the two complete-project methods
 * produce XML instead, and the delete methods return nothing. The brand repository serves the full
 * brand master list, and the brand update info repository supplies the rows that the datasheet
 * version lookup searches. The three dependencies are injected once through the constructor and
 * kept read-only, so the class holds no other state between calls.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Common
{
    public class CommonService : ICommonService
    {
        private readonly ICommonCrudOperations commonCrudOperations;
        private readonly IBrandRepository brandRepository;
        private readonly IBrandUpdateInfoRepository brandUpdateInfoRepository;
        public CommonService(ICommonCrudOperations commonCrudOperations, IBrandRepository brandRepository, IBrandUpdateInfoRepository brandUpdateInfoRepository)
        {
            this.commonCrudOperations = commonCrudOperations;
            this.brandRepository = brandRepository;
            this.brandUpdateInfoRepository = brandUpdateInfoRepository;
        }

        public string GetBrands(string CalculatorType, List<string> FatBrandName)
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetBrands(CalculatorType, FatBrandName));
        }

        public string GetAllBrands()
        {
            return JsonConvert.SerializeObject(this.brandRepository.ReadBrandMasterData());
        }

        public string GetWireDetails()
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetWireDetails());
        }

        public string GetDatasheetVersion(string Brand, string DBType)
        {
            var brands = this.brandUpdateInfoRepository.GetBrandFileUpdateInfo();
            // DBType is replaced with the name of the CalculatorType that
            // CommonHelper.GetCalculatorType returns for it, so the match below compares stored
            // DbTypeName values against that enum name rather than the raw argument.
            DBType = CommonHelper.GetCalculatorType(DBType).ToString();
            // Brand and DB type are matched case-insensitively by upper-casing both sides, e.g.
            // Brand "abc" matches a row named "ABC". When several rows match, the first in list
            // order wins, and an empty Brand skips the search and leaves brand null.
            var brand = !string.IsNullOrEmpty(Brand) && !string.IsNullOrEmpty(DBType) ? brands.FindAll(x => x.BrandName.ToUpper() == Brand.ToUpper() && x.DbTypeName.ToUpper() == DBType.ToUpper()).FirstOrDefault() : null;
            // No match, or a skipped search, yields an empty string rather than null.
            if (brand == null)
            {
                return string.Empty;
            }
            return brand.DataSheetVersion;
        }

        public string GetDesignToolsList()
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetDesignToolsList());
        }
        public string GetEstimationToolsList()
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetEstimationToolsList());
        }

        /// <summary>
        /// The optional defaults, a null existing id list and a count of one, are passed through
        /// unchanged to the crud operations call.
        /// </summary>
        public string GetUniqueSerialNumberList(CalculatorType calculator, string projectId, string calculationId, List<int> existingId = null, int uniqueIdCount = 1)
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetUniqueSerialNumberList(calculator, projectId, calculationId, existingId, uniqueIdCount));
        }

        public string GetCalculationId(string projectId, int brandId, CalculatorType calculatorType)
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetCalculationId(projectId, brandId, calculatorType));
        }

        public void DeleteCalculation(string calculationId)
        {
            commonCrudOperations.DeleteCalculation(calculationId);
        }

        public void DeleteProject(string projectId)
        {
            commonCrudOperations.DeleteProject(projectId);
        }

        public string GetDesignToolsDashboardData(string projectId)
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetDesignToolsDashboardData(projectId));
        }

        public string GetEstimationToolsDashboardData(string projectId)
        {
            return JsonConvert.SerializeObject(commonCrudOperations.GetEstimationToolsDashboardData(projectId));
        }

        /// <summary>
        /// Unlike the dashboard methods, the full project data is serialized with XmlHelper, so
        /// callers receive XML text rather than JSON.
        /// </summary>
        public string GetCompleteDesignToolDataForProject(string projectId)
        {
            return XmlHelper.SerializeObject(commonCrudOperations.GetCompleteDesignToolDataForProject(projectId));
        }

        public string GetCompleteEstimationToolDataForProject(string projectId)
        {
            return XmlHelper.SerializeObject(commonCrudOperations.GetCompleteEstimationToolDataForProject(projectId));
        }

        /// <summary>
        /// This method is used to validate calculation name in a particular project
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="calculatorType">Calculator Type</param>
        /// <param name="name">Calculation Name</param>
        /// <returns>bool as a json string</returns>
        public string ValidateCalculationNameInProject(string projectId, CalculatorType calculatorType, string name)
        {
            var calculations = commonCrudOperations.GetExistingCalculationNamesInProject(projectId, calculatorType);
            var result = true;
            // List Contains uses ordinal, case-sensitive string equality, so with existing names
            // ["Calc 1"] the name "calc 1" still counts as free and the result stays true.
            if (calculations.Contains(name))
            {
                result = false;
            }
            // The serialized bool is the text true when the name is unused for that project and
            // calculator type, and false when it is taken.
            return JsonConvert.SerializeObject(result);
        }
    }
}
