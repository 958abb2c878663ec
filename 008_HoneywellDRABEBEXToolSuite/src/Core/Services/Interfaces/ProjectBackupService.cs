using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Honeywell.DRABEBEX.ToolSuite.CommonUtility;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    /// <summary>
    /// Moves XML project files from the older calculator folders in the user profile into the
    /// project database through the design-tool service, then moves each imported file into a
    /// backup folder.
    /// </summary>
    public class ProjectBackupService : IProjectBackupService
    {
        private readonly IAuthService _authService;
        private readonly ILogger _logger;
        private readonly IConfiguration _configuration;
        private readonly IProjectRepository _projectRepository;
        private readonly string designToolAPIUrl;
        private const string VDCalculatorProjectsFolder = "/VoltageCalculator";
        private const string batteryCalculatorProjectsFolder = "/BatteryCalculator";
        private const string DBCalculatorProjectsFolder = "/DblossCalculator";
        private const string ConfigCalculatorProjectsFolder = "/Configurator";
        private readonly string oldProjectsBackupDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuite", "ProjectsBackup");


        public ProjectBackupService(IAuthService authService, ILogger logger, IProjectRepository projectRepository, IConfiguration configuration)
        {
            _authService = authService;
            _logger = logger;
            _projectRepository = projectRepository;
            _configuration = configuration;
            designToolAPIUrl = _configuration.GetConnectionString("designToolsAPIUrl");
        }

        /// <summary>
        /// ProjectBackupService method' to restore all the projects from old tools and saving it to database
        /// </summary>
        public async void RestoreLegacyToolProjects()
        {
            try
            {
                // Folders are processed one after another in this order. An exception stops the
                // remaining folders and is only logged.
                List<string> toolFolders = new List<string> { batteryCalculatorProjectsFolder, VDCalculatorProjectsFolder, DBCalculatorProjectsFolder, ConfigCalculatorProjectsFolder };
                foreach (var toolFolder in toolFolders)
                {
                    await RestoreToolProjects(toolFolder);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error Occured whicle Importing old Projects {ex.Message} StackTrace {ex.StackTrace}");
            }
        }

        /// <summary>
        /// ProjectBackupService method' to restore xml files based on calculation tools and saving it to database and backup folder
        /// </summary>
        public async Task RestoreToolProjects(string toolProjectFolder)
        {
            string oid = _authService.GetUserOid();

            // The folder constants begin with a slash, so simple concatenation gives
            // "<UserProfile>/VoltageCalculator".
            var filepath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + toolProjectFolder;

            if (Directory.Exists(filepath))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(filepath);
                // Only *.xml files directly in the folder are read. Subfolders are not searched.
                List<FileInfo> files = directoryInfo.GetFiles("*.xml").Select(file => file).ToList();
                foreach (var projectfile in files)
                {
                    await SaveProjectFileToDatabase(toolProjectFolder, oid, projectfile);
                }
            }
        }

        /// <summary>
        /// ProjectBackupService method' to restore xml files based on calculation tools and saving it to database
        /// </summary>
        private async Task SaveProjectFileToDatabase(string toolProjectFolder, string oid, FileInfo projectfile)
        {
            // A file that is not valid XML throws here and ends the whole restore run.
            XDocument projectFileContent = XDocument.Load(projectfile.FullName);
            // Files without a ProjectName element are skipped and left where they are, so they are
            // seen again on every run.
            XElement projectNameElement = projectFileContent.Descendants("ProjectName").FirstOrDefault();
            if (projectNameElement != null)
            {
                // A project with the same name for this user is reused, so files sharing a name
                // land in one project.
                Project project = GetOrCreateNewProject(oid, projectNameElement, out bool isNewProject);
                var toolType = GetToolType(toolProjectFolder);
                XDocument updatedProjectDoc = FormatProjectDocument(projectFileContent, project.Id, toolType);
                var isSaved = await RestoreOldProjectData(updatedProjectDoc, toolType);
                // The file is moved only after the service accepts the data. If the move fails,
                // the file stays and is imported again on the next run.
                if (isSaved)
                {
                    try
                    {
                        SaveToBackUpFolder(toolProjectFolder, projectfile);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Error occured while importing {project?.ProjectName} in {toolType} : Error Details {ex.Message}StackTrace: {ex.StackTrace}");
                    }
                }
                else if (isNewProject)
                {
                    // When the service rejects the data, a newly created project is deleted. One
                    // found by name is kept.
                    _projectRepository.Delete(project.Id);
                }
            }
        }

        /// <summary>
        /// ProjectBackupService method to return project details or to create new and return project details database
        /// </summary>
        /// <returns>project details</returns>
        private Project GetOrCreateNewProject(string oid, XElement projectNameElement, out bool isNewProject)
        {
            var projectName = projectNameElement?.Value;
            // The first match wins when this user already has several projects with the same name.
            var project = _projectRepository.ReadAll(oid).FirstOrDefault(a => a.ProjectName == projectName);
            isNewProject = project is null;
            if (isNewProject)
            {
                project = new Project();
                project.ProjectName = projectNameElement?.Value;
                project.Id = Guid.NewGuid().ToString();
                project.UserOid = oid;
                _projectRepository.Create(project);
            }
            return project;
        }

        /// <summary>
        /// ProjectBackupService method' to save project file to backup folder based on Tool type
        /// </summary>
        private void SaveToBackUpFolder(string toolProjectFolder, FileInfo projectfile)
        {
            // toolProjectFolder starts with a slash, so it is appended as a subfolder.
            var backupDirectory = oldProjectsBackupDirectory + toolProjectFolder;
            if (!Directory.Exists(backupDirectory))
            {
                Directory.CreateDirectory(backupDirectory);
            }
            // A file of the same name already in the backup folder is never overwritten. The moved
            // file gets a timestamp prefix instead.
            if (!File.Exists(Path.Combine(backupDirectory, projectfile.Name)))
            {
                projectfile.MoveTo(Path.Combine(backupDirectory, projectfile.Name));
            }
            else
            {
                projectfile.MoveTo(Path.Combine(backupDirectory, DateTime.Now.ToString("yyyyMMddHHmmffff") + "_" + projectfile.Name));
            }
        }

        /// <summary>
        ///  ProjectBackupService method to format the xml as per design tool requirements
        /// </summary>
        /// <returns>Formatted xml</returns>
        private XDocument FormatProjectDocument(XDocument projectDoc, string projectId, CalculatorType calculator)
        {
            // The calculation id is sent empty.
            XElement projectIdElement = new XElement(Constants.ProjectId, projectId);
            XElement calculationIdElement = new XElement(Constants.CalculationId, string.Empty);
            XElement inputConfigElement;
            switch (calculator)
            {
                case CalculatorType.Battery:
                case CalculatorType.Configurator:
                    // These tools already store ExportInputConfig under the root, so it is reused
                    // as it is. If it is absent, null is passed, which XElement ignores.
                    inputConfigElement = projectDoc.Root.Element(Constants.ExportInputConfig);
                    break;
                case CalculatorType.dBLoss:
                    // If no config element is found, an empty one is sent so the payload still
                    // contains a config for the service.
                    var dblosselement = projectDoc.Root.Descendants(Constants.dblossConfig).Count() > 0 ? projectDoc.Root.Descendants(Constants.dblossConfig) : new List<XElement>() { new XElement(Constants.dblossConfig, "") };
                    inputConfigElement = new XElement(Constants.ExportInputConfig, dblosselement);
                    break;
                case CalculatorType.VoltageDrop:
                    var vdElement = projectDoc.Root.Descendants(Constants.vdconfig).Count() > 0 ? projectDoc.Root.Descendants(Constants.vdconfig) : new List<XElement>() { new XElement(Constants.vdconfig, "") };
                    inputConfigElement = new XElement(Constants.ExportInputConfig, vdElement);
                    break;
                default:
                    inputConfigElement = new XElement("", "");
                    break;
            }
            // The payload has the shape ExportImportProjectInfo > ProjectId, CalculationId,
            // ExportInputConfig.
            XElement importProjectInfo = new XElement(Constants.ExportImportProjectInfo, projectIdElement, calculationIdElement, inputConfigElement);

            XDocument projectInfoDoc = new XDocument(importProjectInfo);
            return projectInfoDoc;
        }

        /// <summary>
        /// ProjectBackupService method to map tool type calculation based on folder name
        /// </summary>
        /// <returns>Tool type</returns>
        private CalculatorType GetToolType(string toolProjectFolder)
        {

            // Matching is exact against the constants, including the leading slash.
            switch (toolProjectFolder)
            {
                case batteryCalculatorProjectsFolder:
                    return CalculatorType.Battery;

                case VDCalculatorProjectsFolder:
                    return CalculatorType.VoltageDrop;

                case DBCalculatorProjectsFolder:
                    return CalculatorType.dBLoss;

                case ConfigCalculatorProjectsFolder:
                    return CalculatorType.Configurator;
            }
            // Any folder not listed falls back to Battery.
            return CalculatorType.Battery;
        }

        /// <summary>
        /// ProjectBackupService method to return rest API enadpoint defined in ApiRoutes.cs file
        /// </summary>
        /// <returns>API rout for Project Restore</returns>
        private string GetProjectRestoreAPIPath(CalculatorType calculatorType)
        {
            // An unmapped type yields an empty route, so the post goes to the base URL alone.
            string result = string.Empty;
            switch (calculatorType)
            {
                case CalculatorType.VoltageDrop:
                    result = ApiRoutes.saveoldvoltagedropprojects;
                    break;
                case CalculatorType.Battery:
                    result = ApiRoutes.savebatteryCalculation;
                    break;
                case CalculatorType.dBLoss:
                    result = ApiRoutes.saveolddblossprojects;
                    break;
                case CalculatorType.Configurator:
                    result = ApiRoutes.saveConfiguratorCalculation;
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// ProjectBackupService method redirect based on the calculator type, to point the proper design tool API
        /// </summary>
        /// <returns>Sucess or Filure </returns>
        public virtual async Task<bool> RestoreOldProjectData(XDocument projectDoc, CalculatorType calculatorType)
        {
            try
            {
                var apiResult = GetProjectRestoreAPIPath(calculatorType);
                using (HttpClient httpClient = new HttpClient())
                {
                    // Sent as XML. A null document throws here and is caught below as a failure.
                    HttpContent content = new StringContent(projectDoc?.ToString(), Encoding.UTF8, "application/xml");
                    HttpResponseMessage response = await httpClient.PostAsync(designToolAPIUrl + apiResult, content);
                    // Only the status code decides success. The response body is not read.
                    if (response.IsSuccessStatusCode)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Every exception becomes false, which makes SaveProjectFileToDatabase delete a
                // newly created project.
                _logger.Error("Error while saving the project: " + ex.Message + "  " + ex.StackTrace);
                return false;
            }

        }
    }


}
