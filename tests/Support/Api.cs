/*
 * Sends one request to the design-tools API under the api/v1/ prefix and returns the status with
 * the raw body. Json and Get build on Send by parsing that body, so they throw whenever the answer
 * is not JSON, whatever its status.
 */
namespace DRABEBEX.Tests.Support
{
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>Requests to the design-tools API: objects go as JSON, strings as they are.</summary>
    public static class Api
    {
        public static (HttpStatusCode Status, string Body) Send(HttpMethod method, string route, object body = null, string type = "application/json")
        {
            using var client = Hosts.DesignTools.CreateClient();
            // A string body is sent unchanged and any other object is serialized with Json.NET.
            // Null sends no content at all, so type only matters when there is a body.
            string text = body as string ?? (body == null ? null : JsonConvert.SerializeObject(body));
            var request = new HttpRequestMessage(method, "api/v1/" + route) { Content = text == null ? null : new StringContent(text, Encoding.UTF8, type) };
            var response = client.SendAsync(request).GetAwaiter().GetResult();
            return (response.StatusCode, response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        public static JToken Json(HttpMethod method, string route, object body = null) => JToken.Parse(Send(method, route, body).Body);

        public static JToken Get(string route) => Json(HttpMethod.Get, route);
    }
}
