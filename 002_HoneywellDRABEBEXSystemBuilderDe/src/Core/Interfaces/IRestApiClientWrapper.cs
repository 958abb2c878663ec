namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Interfaces
{
    /// <summary>
    /// Interface Class for Generic RestApiManager
    /// </summary>
    public interface IRestApiClientWrapper
    {
        /// <summary>
        /// Set the BaseAddress of the clients
        /// </summary>
        void SetBaseAddress(string Url);

        /// <summary>
        /// Invokes a Get HTTP call on given Uri.
        /// </summary>
        /// <param name="requestURI">Request Uri.</param>
        /// <param name="parameters">Request Parameters.</param>
        T Get<T>(string requestURI, params KeyValuePair<string, string>[] parameters);

        /// <summary>
        /// Invokes a Get HTTP call on given Uri.
        /// </summary>
        /// <param name="requestURI">Request Uri.</param>
        /// <param name="parameters">Request Parameters.</param>
        /// <returns>HttpResponseMessage.</returns>
        HttpResponseMessage Get(string requestURI, params KeyValuePair<string, string>[] parameters);

        /// <summary>
        /// Invokes a Post HTTP call on given Uri
        /// </summary>
        HttpResponseMessage Post(string requestUrl, HttpContent? requestContent,
            params KeyValuePair<string, string>[] parameters);

        /// <summary>
        /// Invokes a Put HTTP call on given Uri
        /// </summary>
        void Put<T>(string requestUrl, HttpContent? requestContent);

        /// <summary>
        /// Invokes a Delete HTTP call on given Uri
        /// </summary>
        void Delete<T>(string requestUrl);

        /// <summary>
        /// Add access token to http request.
        /// </summary>
        /// <param name="token">Json Web Token</param>
        void AddAuthorisationToken(string token);

        /// <summary>
        /// Add headers to http request.
        /// </summary>
        /// <param name="name">Header name.</param>
        /// <param name="value">Header value.</param>
        void AddRequestHeaders(string name, string value);
        /// <summary>
        /// Get Web Api Token using bearer in http request.
        /// </summary>
        string GetAuthToken();
    }
}
