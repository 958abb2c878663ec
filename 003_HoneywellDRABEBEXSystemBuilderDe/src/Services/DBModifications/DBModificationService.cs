/*
 * Applies an uploaded calculator Excel file, or a device-settings workbook, to the stored data and
 * keeps in-memory update records in step with it. The constructor loads the brand list, the brand
 * update records and the device-setting update records once. The update methods then edit those
 * lists in place and expose them through the public properties, so writing them back is left to
 * the caller. UpdateDBResourceFiles resolves a brand id for the sheet, writes its calculator data,
 * then records a fresh UTC timestamp for that brand and calculator type. UpdateDeviceSettingData
 * does the same for device settings, keyed only by calculator type, and both public methods report
 * 200 or 500 instead of throwing.
 */
using Syncfusion.XlsIO;
using DI = Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using REPOS = Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using HONEYENTS = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using HONEYENUMS = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using HONEYEXCEPTION = Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;



namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.DBModifications
{
    /// <summary>
    /// DBModificationService class.
    /// </summary>
    /// <seealso cref="Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces.IDBModifications" />
    public class DBModificationService : Interfaces.IDBModifications
    {
        private readonly DI.ExcelDataExtraction.IDataExtractionFactory dataExtractionFactory;
        private readonly REPOS.IDeviceSettingRepository deviceSettingRepository;
        private readonly REPOS.IBrandUpdateInfoRepository brandUpdateInfoRepository;
        private readonly DI.IBrandRepository brandRepository;
        /// <summary>
        /// Receives the parsed calculator data for each brand and calculator type in
        /// CreateBrandResourceFile.
        /// </summary>
        private readonly REPOS.IDataSheetRepository calculatorRepository;
        private readonly Logging.ILogger logger;


        #region Properties
        /// <summary>
        /// Gets or sets the brand index data.
        /// </summary>
        /// <value>
        /// The brand index data.
        /// </value>
        public List<HONEYENTS.Brand> brandIndexData { get; set; }

        /// <summary>
        /// Gets or sets the brand update information.
        /// </summary>
        /// <value>
        /// The brand update information.
        /// </value>
        public List<HONEYENTS.BrandUpdateInfo> brandUpdateInfo { get; set; }

        /// <summary>
        /// Gets or sets the device setting update infos.
        /// </summary>
        /// <value>
        /// The device setting update infos.
        /// </value>
        public List<HONEYENTS.Shared.DeviceSettingUpdateInfo> DeviceSettingUpdateInfos { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DBModificationService"/> class.
        /// </summary>
        /// <param name="calcdataExtractionFactory">The data extraction factory.</param>
        /// <param name="brandUpdateInfoRepository">The brand update information repository.</param>
        /// <param name="brandRepository">The brand repository.</param>
        /// <param name="calculatorRepository">The calculator repository.</param>
        /// <param name="deviceSettingRepository">The device setting repository.</param>
        public DBModificationService(DI.ExcelDataExtraction.IDataExtractionFactory calcdataExtractionFactory,
            REPOS.IBrandUpdateInfoRepository brandUpdateInfoRepository, DI.IBrandRepository brandRepository, REPOS.IDataSheetRepository calculatorRepository,
            REPOS.IDeviceSettingRepository deviceSettingRepository, Logging.ILogger logger)
        {
            this.dataExtractionFactory = calcdataExtractionFactory;
            this.brandUpdateInfoRepository = brandUpdateInfoRepository;
            this.brandRepository = brandRepository;
            this.calculatorRepository = calculatorRepository;
            this.logger = logger;
            // These three lists are read once here and act as shared state for the life of the
            // service; the update methods change them in place and do not reload them.
            brandIndexData = brandRepository.GetAllBrands();
            brandUpdateInfo = brandUpdateInfoRepository.GetBrandFileUpdateInfo();
            this.deviceSettingRepository = deviceSettingRepository;
            DeviceSettingUpdateInfos = deviceSettingRepository.GetDevicesettingFileUpdateInfo();
        }
        /// <summary>
        /// Creates the brand resource file.
        /// </summary>
        /// <param name="uploadedExcelSheetData">The uploaded excel sheet data.</param>
        private void CreateBrandResourceFile(HONEYENTS.BaseCalculator uploadedExcelSheetData)
        {
            string brandName = uploadedExcelSheetData.BrandName;
            HONEYENUMS.CalculatorType calculatorType = uploadedExcelSheetData.CalculatorType;
            // This local refers to the same list object as the property, so the Add below changes
            // the service's shared brand list.
            List<HONEYENTS.Brand> brandIndexData = this.brandIndexData;
            brandRepository.ReadBrandMasterData();
            // An existing brand counts as a match only when both the name and the calculator type
            // are equal, and that comparison is case-sensitive; the same brand under another
            // calculator type falls through to the else branch.
            var matchedBrands = brandRepository.ReadBy(brand => brand.BrandName.Equals(brandName) && brand.CalculatorType.Equals(calculatorType)).FirstOrDefault();
            if (matchedBrands != null)
            {
                logger.Debug($"Trying to update the brand information using the Brand Id: {matchedBrands.BrandId}.");
                uploadedExcelSheetData.BrandId = matchedBrands.BrandId;
            }
            else
            {
                int brandId;
                // Master brands are matched by name alone, ignoring case and surrounding spaces,
                // so a master entry's id is reused for every calculator type of that brand.
                var MatchedMasterBrand = brandRepository.ReadMasterBrandDataBy(x => x.BrandMasterName.ToLower().Trim() == brandName.ToLower().Trim()).FirstOrDefault();
                if (MatchedMasterBrand != null)
                {
                    uploadedExcelSheetData.BrandId = MatchedMasterBrand.BrandMasterId;
                    brandId = MatchedMasterBrand.BrandMasterId;
                }
                else
                {
                    // A new id is one more than the last entry's id, so if the last brand has id
                    // 41 the new one gets 42. This assumes the list is kept in ascending id order,
                    // and an empty list starts from the configured constant.
                    uploadedExcelSheetData.BrandId = brandIndexData.Count == 0 ? HONEYEXCEPTION.Constants.BrandId : (brandIndexData[^1].BrandId + 1);
                    brandId = uploadedExcelSheetData.BrandId;
                }
                var brandData = new HONEYENTS.Brand()
                {
                    BrandId = brandId,
                    BrandName = brandName,
                    CalculatorType = uploadedExcelSheetData.CalculatorType
                };
                // Only brands that were not already matched are appended, so repeated uploads of
                // the same brand and type do not add duplicates.
                brandIndexData.Add(brandData);
            }
            // Runs in every case, so the calculator data is written whether the brand was found or
            // newly created.
            calculatorRepository.UpdateBrandCalculatorData(brandName, calculatorType, uploadedExcelSheetData);
        }

        /// <summary>
        /// Updates the database modification dates.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="brandUpdateInfos">The brand update infos.</param>
        private void UpdateDBModificationDates(string filePath, List<HONEYENTS.BrandUpdateInfo> brandUpdateInfos)
        {
            // The file is parsed again here, separately from the upload step, to get the brand
            // name and calculator type for the timestamp record.
            var uploadedExcelSheetData = dataExtractionFactory.GetBaseCalculatorData(filePath);
            var calcType = uploadedExcelSheetData.CalculatorType;
            var brandName = uploadedExcelSheetData.BrandName;
            // The data sheet version is copied from the first caller-supplied record whose brand
            // and type match ignoring case, and it stays null when none matches.
            HONEYENTS.BrandUpdateInfo brandUpdateInfo = new HONEYENTS.BrandUpdateInfo()
            {
                BrandName = brandName,
                DbTypeName = calcType.ToString(),
                DateUpdated = DateTime.UtcNow,
                DataSheetVersion = brandUpdateInfos.FindAll(x => x.BrandName.ToUpper() == brandName.ToUpper() && x.DbTypeName.ToUpper() == calcType.ToString().ToUpper())
                    .FirstOrDefault()?.DataSheetVersion
            };

            // Looks for an existing record with exactly the same name and type text,
            // case-sensitive, and replaces it with the new one; otherwise the new record is simply
            // appended.
            var match = this.brandUpdateInfo.FirstOrDefault(x => x.BrandName == brandName && x.DbTypeName == calcType.ToString());
            if (match != null)
            {
                this.brandUpdateInfo.Remove(match);
            }
            this.brandUpdateInfo.Add(brandUpdateInfo);
        }

        /// <summary>
        /// Updates the device settiing update information file.
        /// </summary>
        /// <param name="calculatorType">Type of the calculator.</param>
        /// <param name="deviceSettingUpdates">The device setting updates.</param>
        private void UpdateDeviceSettiingUpdateInfoFile(HONEYENUMS.CalculatorType calculatorType, List<HONEYENTS.Shared.DeviceSettingUpdateInfo> deviceSettingUpdates)
        {
            var calcType = calculatorType;
            // Keyed by calculator type only; the version comes from the first caller-supplied
            // record of that type ignoring case, or null when there is none.
            HONEYENTS.Shared.DeviceSettingUpdateInfo devicesettingUpdateInfo = new HONEYENTS.Shared.DeviceSettingUpdateInfo()
            {
                FileType = "Device Settings",
                DbTypeName = calcType.ToString(),
                DateUpdated = DateTime.UtcNow,
                DataSheetVersion = deviceSettingUpdates.FindAll(x => x.DbTypeName.ToUpper() == calcType.ToString().ToUpper()).FirstOrDefault()?.DataSheetVersion
            };

            // Replaces any existing record whose type text matches exactly, so at most one record
            // per type is added by this method.
            var match = DeviceSettingUpdateInfos.FirstOrDefault(x => x.DbTypeName == calcType.ToString());
            if (match != null)
            {
                DeviceSettingUpdateInfos.Remove(match);
            }
            DeviceSettingUpdateInfos.Add(devicesettingUpdateInfo);
        }

        /// <summary>
        /// Updates the database resource files.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="brandUpdateInfos">The brand update infos.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.InvalidDataException"></exception>
        public ViewModels.DBUpdateStatus UpdateDBResourceFiles(string filePath, List<HONEYENTS.BrandUpdateInfo> brandUpdateInfos)
        {
            ViewModels.DBUpdateStatus dBUpdateStatus = new ViewModels.DBUpdateStatus();
            try
            {
                var uploadedExcelSheetData = dataExtractionFactory.GetUploadedExcelSheetData(filePath);
                // A null parse result is turned into an exception here, so it ends up in the catch
                // block below and yields status 500.
                if (uploadedExcelSheetData == null)
                {
                    logger.Error("Failed to parse the brand information from the excel data.");
                    throw new InvalidDataException("Failed to parse the brand information using the excel file " + filePath + ".");
                }
                dBUpdateStatus.Brand = uploadedExcelSheetData.BrandName;
                dBUpdateStatus.CalculatorType = uploadedExcelSheetData.CalculatorType.ToString();
                // Order matters: if writing the brand data throws, the timestamp record is never
                // updated.
                CreateBrandResourceFile(uploadedExcelSheetData);
                UpdateDBModificationDates(filePath, brandUpdateInfos);
                // 200 marks success. Any exception, including the InvalidDataException above, is
                // caught and reported as 500, so callers see only the status and never the
                // exception.
                dBUpdateStatus.UpdateStatus = 200;
            }
            catch (Exception exp)
            {
                logger.Error($"Unexpected exception occured while updating DB Files: {exp.Message}.  {exp.StackTrace}");
                dBUpdateStatus.UpdateStatus = 500;
            }
            return dBUpdateStatus;
        }

        /// <summary>
        /// Updates the device setting data.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="deviceSettingUpdates">The device setting updates.</param>
        /// <param name="calculatorType">Type of the calculator.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.InvalidDataException"></exception>
        public ViewModels.DBUpdateStatus UpdateDeviceSettingData(IWorkbook workbook, List<HONEYENTS.Shared.DeviceSettingUpdateInfo> deviceSettingUpdates, HONEYENUMS.CalculatorType calculatorType)
        {
            ViewModels.DBUpdateStatus dBUpdateStatus = new ViewModels.DBUpdateStatus();
            try
            {
                HONEYENTS.DeviceSettings<HONEYENTS.Shared.ToolDeviceSettings> deviceSettingdata = new HONEYENTS.DeviceSettings<HONEYENTS.Shared.ToolDeviceSettings>
                {
                    Devices = new List<HONEYENTS.Shared.ToolDeviceSettings>()
                };
                // Extracted devices are appended to a fresh list, so no data is carried over from
                // earlier calls.
                deviceSettingdata.Devices.AddRange(dataExtractionFactory.ExtractDeviceSettingData(workbook, calculatorType));
                dBUpdateStatus.CalculatorType = calculatorType.ToString();
                dBUpdateStatus.FileType = "Device Settings";
                if (deviceSettingdata.Devices == null)
                {
                    logger.Error("Failed to parse the device Setting information from the excel data.");
                    throw new InvalidDataException($"Failed to parse the device Setting information from the excel data for {calculatorType}.");
                }
                // The repository receives the full device list for this calculator type; only
                // after it succeeds is the update record refreshed.
                deviceSettingRepository.UpdateDeviceSettingData(calculatorType, deviceSettingdata);
                UpdateDeviceSettiingUpdateInfoFile(calculatorType, deviceSettingUpdates);
                dBUpdateStatus.UpdateStatus = 200;
            }
            catch (Exception exp)
            {
                // Message and stack trace are logged, and the failure is returned as status 500
                // instead of being rethrown.
                logger.Error($"Unexpected exception occured while updating device setting Files: {exp.Message}.  {exp.StackTrace}");
                dBUpdateStatus.UpdateStatus = 500;
            }
            return dBUpdateStatus;
        }
    }
}
