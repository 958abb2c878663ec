/*
 * Ties a project id and name to a calculation id, with power sources held as untyped objects.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class HotFireProjectData
    {
        public string ProjectId { get; set; }

        public string CalculationId { get; set; }

        public string ProjectName { get; set; }

        public object[] PowerSources { get; set; }
      
    }
}
