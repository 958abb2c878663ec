/*
 * Holds a branch flag, the user's active org and a list of OrgAssignmentDetails entries.
 */
using System.Collections.Generic;
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class BranchInfo {
        public bool IsBranchOrg {get;set;}
        public string ActiveOrgOfUser {get;set;}
        public List<OrgAssignmentDetails> OrgAssignmentDetails {get;set;}
    }
}
