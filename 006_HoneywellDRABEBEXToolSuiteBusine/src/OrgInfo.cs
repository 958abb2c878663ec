/*
 * Holds only an organization's name, with no id or other fields.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class OrgInfo{
        public string OrganizationName {get;set;}
    }
}
