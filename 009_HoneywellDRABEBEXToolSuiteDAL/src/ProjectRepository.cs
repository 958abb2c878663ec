/*
 * Repository for Project entities that passes its logger, dictionary repository and converter
 * unchanged to the generic Repository base.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class ProjectRepository : Repository<Project>, IProjectRepository
{
    public ProjectRepository(
        ILogger logger,
        IDictionaryRepository dictionaryRepository,
        IConverter<Project> converter) : base(logger, dictionaryRepository, converter)
    {
    }

    /// <summary>
    /// Adds no behavior; the result is whatever the inherited ReadAll returns for userOid.
    /// </summary>
    public override IEnumerable<Project> ReadAll(string userOid)
    {
        return base.ReadAll(userOid);
    }
}
