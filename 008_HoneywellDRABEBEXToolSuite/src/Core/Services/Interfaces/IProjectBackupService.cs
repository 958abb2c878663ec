/*
 * Declares restoring of earlier tool projects from a legacy location, from a given folder, or from
 * one parsed XML document for a calculator type, reporting success.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    public interface IProjectBackupService
    {
        void RestoreLegacyToolProjects();

        Task RestoreToolProjects(string toolProjectFolder);

        Task<bool> RestoreOldProjectData(XDocument projectDoc, CalculatorType calculatorType);
    }
}
