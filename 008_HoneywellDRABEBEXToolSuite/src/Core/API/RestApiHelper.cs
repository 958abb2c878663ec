using Honeywell.DRABEBEX.ToolSuite.Core.API.Interfaces;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.API
{
    public class RestApiHelper : IRestApiHelper
    {
        public async Task<T> RetrieveContent<T>(HttpResponseMessage response)
        {
            T content = default(T);

            // Only a reply typed exactly as application/json is read; a reply with no
            // Content-Type header also returns default(T).
            if (response.Content.Headers.ContentType?.MediaType == "application/json")
            {
                content = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }

            return content;
        }
    }
}
