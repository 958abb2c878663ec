using System.Net.Http;
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.API.Interfaces
{
    public interface IRestApiHelper
    {
        /// <summary>
        /// Reads a JSON reply into T; any other media type gives default(T).
        /// </summary>
        Task<T> RetrieveContent<T>(HttpResponseMessage response);
    }
}
