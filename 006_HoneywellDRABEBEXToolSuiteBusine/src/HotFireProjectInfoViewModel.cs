/*
 * Carries just a project's id and name, both as strings.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class HotFireProjectInfoViewModel
    {
        public string ProjectId { get; set; }

        public string ProjectName { get; set; }
    }
}
