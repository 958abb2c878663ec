/*
 * Reports one project's import outcome as a status text alongside its id and name.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class ImportProjectStatus
    {
        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string ImportStatus { get; set; }
    }
}
