/*
 * Wraps one BranchInfo under a property named OrgAssignmentDetails.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class BranchDetails {
        public BranchInfo OrgAssignmentDetails{get;set;}
    }
}
