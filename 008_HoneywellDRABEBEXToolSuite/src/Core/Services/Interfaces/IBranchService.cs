/*
 * Declares how branch assignment details are saved locally and read back as a list.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    public interface IBranchService
    {
        Task StoreBranchDetailsLocally(List<OrgAssignmentDetails> branchDetails);

        Task<List<OrgAssignmentDetails>> GetBranchDetails();
    }
}
