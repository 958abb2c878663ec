using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// IToolUsability
    /// </summary>
    public interface IToolUsability
    {
        /// <summary>
        /// Reads the local Tool Usability
        /// </summary>
        /// <returns>List&lt;ToolUsabilityEntity&gt;.</returns>
        List<ToolUsabilityEntity> ReadLocalToolUsability();
        /// <summary>
        /// Writes the Tool Usability locally.
        /// </summary>
        /// <param name="toolUsabilityEntities">The list of Tool UsabilityEntity.</param>
        void WriteToolUsabilityLocally(List<ToolUsabilityEntity> toolUsabilityEntities);
        /// <summary>
        /// Reads the LocalToolUsabilityMilestone
        /// </summary>
        /// <returns>List&lt;ToolUsabilityEntity&gt;.</returns>
        List<ToolUsabilityEntity> ReadLocalToolUsabilityMilestone();

        /// <summary>
        /// Writes the Tool Usability locally.
        /// </summary>
        /// <param name="toolUsabilityEntities">The list of Tool UsabilityEntity.</param>
        void WriteToolUsabilityMilestoneLocally(List<ToolUsabilityEntity> toolUsabilityEntities);
    }
}
