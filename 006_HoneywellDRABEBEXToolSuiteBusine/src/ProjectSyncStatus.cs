/*
 * Records one project's sync result as a pass or fail flag with a reason text.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class ProjectSyncStatus
    {
        public string ProjectName { get; set; }

        public string Reason { get; set; }

        public bool Status { get; set; }
    }
}
