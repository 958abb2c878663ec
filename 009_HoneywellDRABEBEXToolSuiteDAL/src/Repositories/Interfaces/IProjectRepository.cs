using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces
{
    /// <summary>
    /// Store of the tool-suite projects.
    /// </summary>
    public interface IProjectRepository : IRepository<Project>
    {
    }
}
