/*
 * Summarizes a sync run with success and total counts alongside per-project ProjectSyncStatus
 * entries.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class SyncedProjectsDetail
    {
        public int SuccessfullProjectsCount { get; set; }

        public int TotalProjectsCount { get; set; }

        public List<ProjectSyncStatus> projectSyncDetails { get; set; }
    }
}
