using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Restores an earlier data-sheet version from the cloud, as the downgrade controller calls it.
    /// </summary>
    public interface IDowngradeDBService
    {
        List<DBUpdateStatus> DowngradeDB(IList<DowngradeRequestEntity> downgradeDB);
        IEnumerable<DowngradeDBEntity> FetchAllDBVersions(string brandname, string calculatortype);
    }
}
