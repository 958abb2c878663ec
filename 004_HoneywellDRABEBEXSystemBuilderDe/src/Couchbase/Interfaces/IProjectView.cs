using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces
{
    /// <summary>
    /// Provides access to documents by project
    /// </summary>
    public interface IProjectView
    {
        /// <summary>
        /// Reads the documents belonging to a project
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>Documents of the project</returns>
        IEnumerable<IDictionary<string, object>> ReadByProjectId(string projectId);
    }
}
