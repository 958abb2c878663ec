/*
 * Sends synchronous HTTP requests built from three pieces of state: a base address, a set of
 * headers kept for the life of the instance, and a list of query parameters that lasts only until
 * the next request. Each verb method queues its own parameters, turns the queue into a full URI
 * and clears it. It then hands the message to Send, which copies the headers onto a new
 * HttpClient, blocks until the reply arrives and throws on any non-success status. SetBaseAddress
 * must be called before any request, and AddParameters must be called before the request it is
 * meant for. Get<T> reads JSON on top of Get, while GetAuthToken fetches a token from a configured
 * address using its own client.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Interfaces;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    /// <summary>
    /// Generic Service utlity methods to handle external api calls
    /// </summary>
    public class RestApiClientWrapper : IRestApiClientWrapper
    {
        /// <summary>
        /// Headers copied onto every request this instance sends; the first value stored under a
        /// name is kept and later ones are ignored.
        /// </summary>
        private readonly Dictionary<string, string> requestHeaders;
        /// <summary>
        /// Cleared once the request address is built, so parameters apply to the next request
        /// only.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> requestParameters;
        /// <summary>
        /// Read only by GetAuthToken, to find the token address.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Base Address Url
        /// </summary>
        public string BaseAddress { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RestApiClientWrapper(IConfiguration configuration)
        {
            requestHeaders = new Dictionary<string, string>();
            requestParameters = new List<KeyValuePair<string, string>>();
            _configuration = configuration;

        }

        /// <summary>
        /// GEt METhod 
        /// </summary>
        public T Get<T>(string requestURI, params KeyValuePair<string, string>[] parameters)
        {
            // Send has already thrown for a non-success status, so only successful replies reach
            // the JSON reading.
            var response = Get(requestURI, parameters);

            // Blocks the calling thread until the body is read; a reply that is not
            // application/json yields default(T), such as null for a class.
            return RetrieveContent<T>(response).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get method
        /// </summary>
        public HttpResponseMessage Get(string requestURI, params KeyValuePair<string, string>[] parameters)
        {
            var httpRequestMessage = new HttpRequestMessage();
            if (parameters != null)
            {
                // Appended to the shared list, which is cleared once this request's address is
                // built.
                requestParameters.AddRange(parameters);
            }
            httpRequestMessage.Method = HttpMethod.Get;

            httpRequestMessage.RequestUri = GetCompleteRequestUri(requestURI);

            return Send(httpRequestMessage);
        }

        private async Task<T> RetrieveContent<T>(HttpResponseMessage response)
        {
            T content = default(T);

            // Only a reply typed exactly as application/json is read; any other media type,
            // including one with a charset that changes MediaType, returns default(T). A reply
            // with no Content-Type header also returns default(T).
            if (response.Content.Headers.ContentType?.MediaType == "application/json")
            {
                // A failed read is rethrown inside the continuation, so the await surfaces the
                // failure instead of returning default(T).
                await response.Content.ReadAsStringAsync().ContinueWith(
                           (Task<string> x) =>
                           {
                               if (x.IsFaulted)
                               {
                                   throw x.Exception;
                               }

                               content = JsonConvert.DeserializeObject<T>(x.Result);
                           });
            }

            return content;
        }
        /// <summary>
        /// Post Method 
        /// </summary>
        public HttpResponseMessage Post(string requestUrl, HttpContent? requestContent, params KeyValuePair<string, string>[] parameters)
        {
            var httpRequestMessage = new HttpRequestMessage();

            if (parameters != null)
            {
                requestParameters.AddRange(parameters);
            }

            // Parameters queued earlier with AddParameters are combined with these into the same
            // query string.
            httpRequestMessage.RequestUri = GetCompleteRequestUri(requestUrl);
            httpRequestMessage.Method = HttpMethod.Post;

            if (requestContent != null)
            {
                httpRequestMessage.Content = requestContent;
            }
            return Send(httpRequestMessage);
        }

        /// <summary>
        /// Put Method
        /// </summary>
        public void Put<T>(string requestUrl, HttpContent? requestContent)
        {
            var httpRequestMessage = new HttpRequestMessage();

            // Put takes no parameters of its own, but any queued with AddParameters still go into
            // this address and are then cleared.
            httpRequestMessage.RequestUri = GetCompleteRequestUri(requestUrl);
            httpRequestMessage.Method = HttpMethod.Put;
            if (requestContent != null)
            {
                httpRequestMessage.Content = requestContent;
            }
            // The reply is dropped, but Send still throws for a non-success status.
            Send(httpRequestMessage);
        }

        /// <summary>
        /// Delete method 
        /// </summary>
        public void Delete<T>(string requestUrl)
        {
            var httpRequestMessage = new HttpRequestMessage();

            // As with Put, any parameters queued with AddParameters are appended here and cleared.
            httpRequestMessage.RequestUri = GetCompleteRequestUri(requestUrl);
            httpRequestMessage.Method = HttpMethod.Delete;
            Send(httpRequestMessage);

        }

        private HttpResponseMessage Send(HttpRequestMessage httpRequest)
        {
            HttpResponseMessage pendingMessage;
            // The client is disposed once the reply arrives; SendAsync buffers the body by
            // default, so callers can still read the content afterwards.
            using (var httpClient = new HttpClient())
            {
                foreach (var header in requestHeaders)
                {
                    // Goes through DefaultRequestHeaders, so content header names such as
                    // Content-Type make Add throw instead of being sent.
                    httpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
                pendingMessage = httpClient.SendAsync(httpRequest).GetAwaiter().GetResult();
            }
            // EnsureSuccessStatusCode throws HttpRequestException for any status outside 200 to
            // 299 and otherwise returns the same response.
            return pendingMessage.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Add Authorisation
        /// </summary>
        public void AddAuthorisationToken(string token)
        {
            // Only the first token is kept: once an Authorization header exists, whether from here
            // or from AddRequestHeaders, later calls change nothing.
            if (!requestHeaders.ContainsKey("Authorization"))
            {
                requestHeaders.Add("Authorization", "Bearer " + token);
            }
        }

        /// <summary>
        /// Add Request Headers
        /// </summary>
        public void AddRequestHeaders(string name, string value)
        {
            if (!requestHeaders.ContainsKey(name))
            {
                requestHeaders.Add(name, value);
            }
        }
        /// <summary>
        /// Generate request string
        /// </summary>
        private string GetQueryString()
        {
            // Example: parameters a=1 and b=2 give "?a=1&b=2&", with a trailing ampersand; keys
            // and values are inserted as given, without URL encoding, and an empty list gives an
            // empty string.
            string queryString = requestParameters.Count == 0 ? string.Empty : "?";
            //query string prameters

            foreach (var requestParameter in requestParameters)
            {
                queryString += requestParameter.Key + "=" + requestParameter.Value + "&";
            }

            return queryString;
        }

        /// <summary>
        /// Add request parameters
        /// </summary>
        public void AddParameters(string name, string value)
        {
            // Queued for the next request only, since building that request's address clears the
            // list.
            requestParameters.Add(new KeyValuePair<string, string>(name, value));
        }
        /// <summary>
        /// Gets Complete Url
        /// </summary>
        private Uri GetCompleteRequestUri(string requestUrl)
        {
            string queryString = GetQueryString();
            // Cleared before the Uri is built, so queued parameters are gone even if the
            // constructor throws.
            requestParameters.Clear();

            // Plain concatenation with no separator added: a base ending in "/api/" and the path
            // "items" give ".../api/items". The result must form an absolute URI, or the Uri
            // constructor throws UriFormatException.
            return new Uri(BaseAddress + requestUrl + queryString);
        }

        /// <summary>
        /// Set Base Address
        /// </summary>
        public void SetBaseAddress(string Url)
        {
            BaseAddress = Url;
        }

        /// <summary>
        /// Gets Auth Token
        /// </summary>
        public string GetAuthToken()
        {
            // Null when the section or key is missing; the request that then fails is reported as
            // the exception below.
            string requesturl = _configuration.GetSection("DRABEBEXToolSuite").GetValue<string>("DrabebexConfigToolgetTokensUrl");
            string token = string.Empty;
            try
            {
                HttpResponseMessage pendingMessage;
                using (var httpClient = new HttpClient())
                {
                    // Uses a client of its own, so the headers stored on this instance, including
                    // any Authorization header, are not sent.
                    pendingMessage = httpClient.GetAsync(requesturl).GetAwaiter().GetResult();
                }
                pendingMessage = pendingMessage.EnsureSuccessStatusCode();
                // Only a 200 reply has its body read; any other 2xx status passes
                // EnsureSuccessStatusCode and returns an empty string.
                if (pendingMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // The raw body is returned as the token; it is not added to the headers, so
                    // callers pass it to AddAuthorisationToken themselves.
                    token = pendingMessage.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception)
            {
                // Every failure, whether a missing address, a network error or a non-success
                // status, becomes this exception, and the original is not kept as its inner
                // exception.
                throw new UnauthorizedAccessException("Invalid Auth Token");
            }
            return token;
        }
    }
}
