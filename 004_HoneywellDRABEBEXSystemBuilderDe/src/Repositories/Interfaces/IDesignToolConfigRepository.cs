using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    public interface IDesignToolConfigRepository<T> : IReadRepository<T>, IRepository<T> where T : DesignToolDBConfig
    {
        /// <summary>
        /// Redeclared with new, so calls made through this interface resolve to this member, not
        /// the one it hides.
        /// </summary>
        new T Read(string reference);

        IEnumerable<T> ReadByToolName(string toolName);

        /// <summary>
        /// Returns raw documents, not converted entities, so callers must read the stored field
        /// names themselves.
        /// </summary>
        IEnumerable<IDictionary<string, object>> ReadByProjectId(string projectId);

        /// <summary>
        /// Parameter order is project id first, then tool name, which is the reverse of the view
        /// lookup methods.
        /// </summary>
        IEnumerable<IDictionary<string, object>> ReadByToolAndProject(string projectId, string toolName);

        /// <summary>
        /// Read the specific property values based on filter condtion
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="toolName"></param>
        /// <param name="projectId"></param>
        /// <param name="calculationId"></param>
        /// <returns></returns>
        /// <remarks>Used for EPKS (Load Equipment Selection)</remarks>
        IEnumerable<object> ReadSpecificPropertyValues(string propertyName, string toolName, string projectId, string calculationId);
    }
}
