using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Syncfusion.XlsIO;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ExcelDataExtraction
{
    /// <summary>
    /// Interface for Excel Data Extraction factory class
    /// </summary>
    public interface IDataExtractionFactory
    {
        /// <summary>
        /// Returns model calculators with input data read from Excel (for building Calculator)
        /// </summary>
        /// <remarks>
        /// 1. Returns all calculator objects supported by tool from excel.
        /// 2. Doesnt read from CBL
        /// </remarks>       
        /// <param name="filePath">he file path.</param>
        /// <returns>Model Calculator</returns>
        BaseCalculator GetUploadedExcelSheetData(string filePath);

        /// <summary>
        /// Returns model calculators with input data read from Excel (for building Calculator)
        /// </summary>
        /// <param name="filePath">he file path.</param>
        /// <returns>Model Calculator data in which are input not changed by User</returns>
        BaseCalculator GetBaseCalculatorData(string filePath);
        
        /// <summary>
        /// Extract device setting information from workbook
        /// </summary>
        /// <param name="workbook">Excel workbook with tool data</param>
        /// <returns></returns>
        IEnumerable<ToolDeviceSettings> ExtractDeviceSettingData(IWorkbook workbook, CalculatorType calculatorType);
    }
}
