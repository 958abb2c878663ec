/*
 * Describes an organization by id and name, flags whether it is a parent, and lists its customers.
 */
using System.Collections.Generic;
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class OrgAssignmentDetails {
        public string OrgId {get;set;}
        public string OrgName {get;set;}
        public bool IsParentOrg {get;set;}
        public IEnumerable<CustomerDetails> customers{get;set;}
    }
}
