/*
 * Fetches the user's branches, meaning organisation assignments, and each branch's customers from
 * a remote service, and caches the result in a local JSON file. GetBranchDetails first reads the
 * cached list and then requests the branch route with a bearer token. If that response carries no
 * assignment list, it builds a single parent-org entry from the user's active org, using a second
 * call to get the org name. It then calls GetCustomerDetails once per branch, which falls back to
 * that branch's cached customers if its own request fails. The merged list is written back to the
 * cache and returned; on an exception the cached list is returned as read.
 */
using Honeywell.DRABEBEX.ToolSuite.Auth.Enumerations;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.API.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services
{
    public class BranchService : IBranchService
    {
        private readonly IConfiguration m_configuration;
        /// <summary>
        /// Read once from the "Licensing" section and used as the base address of every request
        /// below; if the key is missing, new Uri throws inside the callers' try blocks and the
        /// cached data is returned.
        /// </summary>
        private readonly string CmServicesBaseUrl;
        private readonly IAuthService m_authService;
        private readonly ILocalStorageService _localStorageService;
        private readonly IRestApiHelper _restAPIHelper;
        private readonly ILogger _logger;
        /// <summary>
        /// The same file name is used both to read the cache and to write it, so each successful
        /// fetch overwrites the previous cache.
        /// </summary>
        private readonly string branchInfoJson = "BranchInfo.json";
        public BranchService(IConfiguration configuration, IAuthService authService, ILocalStorageService localStorageService, IRestApiHelper restAPIHelper, ILogger logger)
        {
            m_configuration = configuration;
            CmServicesBaseUrl = m_configuration.GetSection("Licensing")
                .GetValue<string>("CmServicesBaseUrl");
            _localStorageService = localStorageService;
            m_authService = authService;
            _restAPIHelper = restAPIHelper;
            _logger = logger;
        }

        /// <summary>
        /// Overwrites the cache with the given list without contacting the service.
        /// </summary>
        public async Task StoreBranchDetailsLocally(List<OrgAssignmentDetails> branchDetails)
        {
            await _localStorageService.StoreData(branchDetails, branchInfoJson);
        }
        public async Task<List<OrgAssignmentDetails>> GetBranchDetails()
        {
            // Read before any network call so it can serve as the fallback result if a later step
            // throws or the branch request is not successful.
            List<OrgAssignmentDetails> branchDetails = _localStorageService.ReadLocalData<List<OrgAssignmentDetails>>(branchInfoJson);
            try
            {

                // The second item of the returned tuple is the token sent in the Authorization
                // header; the first item is not used here.
                var authToken = await m_authService.GetDrabebexCloudCallToken();
                HttpResponseMessage branchInfo;
                // The client is disposed once the response arrives; the response object stays
                // readable afterwards.
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(CmServicesBaseUrl);
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.Item2);
                    httpClient.DefaultRequestHeaders.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
                    branchInfo = await httpClient.GetAsync(ApiRoutes.getBranches);
                }
                // On a non-success status the branch list is left as the cached copy, which is
                // then written back unchanged at the store below.
                if (branchInfo.IsSuccessStatusCode)
                {
                    var branchResult = await _restAPIHelper.RetrieveContent<BranchDetails>(branchInfo);

                    // A missing assignment list means only the user's active org is known, so its
                    // name is fetched separately to build a one-entry list.
                    if (branchResult.OrgAssignmentDetails.OrgAssignmentDetails == null)
                    {
                        string OrgId = branchResult.OrgAssignmentDetails.ActiveOrgOfUser;
                        HttpResponseMessage branchOrgAssignmentInfo;
                        using (var httpClientBranchOrg = new HttpClient())
                        {
                            httpClientBranchOrg.BaseAddress = new Uri(CmServicesBaseUrl);
                            httpClientBranchOrg.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.Item2);
                            // The 10-second timeout applies only to this org lookup; the other
                            // requests keep HttpClient's default timeout.
                            httpClientBranchOrg.Timeout = new TimeSpan(0, 0, 10);
                            string apiUrl = ApiRoutes.getBrancheInfo + OrgId;
                            branchOrgAssignmentInfo = await httpClientBranchOrg.GetAsync(apiUrl);
                        }
                        // The body is parsed as OrgInfo without checking the status code; only
                        // OrganizationName is used.
                        OrgInfo org = JsonConvert.DeserializeObject<OrgInfo>(await branchOrgAssignmentInfo.Content.ReadAsStringAsync());

                        branchResult.OrgAssignmentDetails.OrgAssignmentDetails = new List<OrgAssignmentDetails>();
                        // The single entry is marked as the parent org so the customer loop below
                        // still has one branch to fill.
                        branchResult.OrgAssignmentDetails.OrgAssignmentDetails.Add(new OrgAssignmentDetails { IsParentOrg = true, OrgId = OrgId, OrgName = org.OrganizationName});
                    }

                    // Fetching the customer info for Branch
                    foreach (var (org, i) in branchResult.OrgAssignmentDetails.OrgAssignmentDetails.Select((org, i) => (org, i)))
                    {
                        // The cached list is passed so each branch can fall back to its own
                        // previously cached customers.
                        var customerDetails = await GetCustomerDetails(org.OrgId, branchDetails);
                        branchResult.OrgAssignmentDetails.OrgAssignmentDetails[i].customers = customerDetails;
                    }
                    // Only here does the fresh list replace the cached one.
                    branchDetails = branchResult.OrgAssignmentDetails
                            .OrgAssignmentDetails;

                }
                // Stores whatever the list now holds: fresh data after a successful fetch, or the
                // cached data otherwise.
                await _localStorageService.StoreData(branchDetails, branchInfoJson);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller still gets the list as it
                // stood before the failure, usually the cache.
                _logger.Error($"Error occured while fetching the Branch data:{ex.Message}  " +
                    $"StackTrace :{ex.StackTrace}");
            }
            return branchDetails;
        }

        private async Task<List<CustomerDetails>> GetCustomerDetails(string branchId, List<OrgAssignmentDetails> branchDetails)
        {
            List<CustomerDetails> customers = new List<CustomerDetails>();
            // The fallback is a copy of the cached customers of the first branch with the same
            // OrgId; it is null when there is no cache, no matching branch or no customer list, so
            // the method can return null.
            customers = branchDetails?.Find(x => x.OrgId == branchId)?.customers?.ToList();
            try
            {
                var authToken = await m_authService.GetDrabebexCloudCallToken();
                HttpResponseMessage customerInfo;
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(CmServicesBaseUrl);
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.Item2);
                    httpClient.DefaultRequestHeaders.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
                    // The branch id is appended directly to the customers route.
                    customerInfo = await httpClient.GetAsync(ApiRoutes.getcustomers + branchId);
                }
                // Only a successful response replaces the cached fallback.
                if (customerInfo.IsSuccessStatusCode)
                {
                    var customerResult = await _restAPIHelper.RetrieveContent<List<CustomerDetails>>(customerInfo);
                    customers = customerResult;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the cached fallback is returned instead.
                _logger.Error($"Error occured while fetching the customer data:{ex.Message}  " +
                    $"StackTrace :{ex.StackTrace}");
            }
            return customers;
        }

    }
}
