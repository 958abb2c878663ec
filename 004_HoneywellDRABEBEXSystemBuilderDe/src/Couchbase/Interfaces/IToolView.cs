using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces
{
    /// <summary>
    /// Provides access to documents by tool
    /// </summary>
    public interface IToolView
    {
        /// <summary>
        /// Reads the documents belonging to a tool
        /// </summary>
        /// <param name="toolName">Tool name</param>
        /// <returns>Documents of the tool</returns>
        IEnumerable<IDictionary<string, object>> ReadByToolName(string toolName);

        /// <summary>
        /// Gets the calculation configurations of a tool in a project
        /// </summary>
        /// <param name="toolName">Tool name</param>
        /// <param name="projectId">Project Id</param>
        /// <returns>Matching documents</returns>
        IEnumerable<IDictionary<string, object>> GetToolCalcutionConfigByTool(string toolName, string projectId);

        /// <summary>
        /// Gets the calculation configurations of a tool in a project for a calculation
        /// </summary>
        /// <param name="toolName">Tool name</param>
        /// <param name="projectId">Project Id</param>
        /// <param name="calculationId">Calculation Id</param>
        /// <returns>Matching documents</returns>
        IEnumerable<IDictionary<string, object>> GetToolCalcutionConfigByToolAndProject(string toolName, string projectId, string calculationId);
    }
}
