/*
 * Extends the shared per-category tool contract with design-only calls. These list the enabled
 * tools, change a tool's enable state, and save a hot-fire project with success reported as a
 * bool.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.Core.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    public interface IDesignToolService : IToolService
    {
        Task<List<string>> GetEnabledToolsListAsync();

        Task UpdateEnableStatus(ToolViewModel toolViewModel);

        Task<bool> SaveHotFireCalculation(HotFireProjectData hotFireProjectData);
    }
}
