/*
 * Shares one client for the design-tools API and asserts the expected status on every call,
 * failing the test with the route and body otherwise. Send unwraps answers that are a JSON string
 * holding JSON, parses arrays and objects, and returns anything else as a plain JValue.
 */
namespace DRABEBEX.Tests.Support
{
    using System.Net.Http;
    using System.Text;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>Calls the design-tools API; answers are JSON (pre-serialized strings unwrapped) or plain text.</summary>
    public static class CalcApi
    {
        private static readonly HttpClient Client = Hosts.DesignTools.CreateClient();

        public static JToken Get(string route) => Send(HttpMethod.Get, route, null);

        public static JToken Post(string route, object body, int status = 200) => Send(HttpMethod.Post, route, Json(body), status);

        public static JToken Delete(string route) => Send(HttpMethod.Delete, route, null);

        public static JToken Send(HttpMethod method, string route, HttpContent content, int status = 200)
        {
            var response = Client.Send(new HttpRequestMessage(method, "api/v1/" + route) { Content = content });
            string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            Assert.True((int)response.StatusCode == status, $"{route} answered {(int)response.StatusCode}: {text}");
            // For example, the quoted body "[1,2]" first becomes [1,2] and then parses as an
            // array, while "ok" ends as the JValue ok. An empty body ends as an empty-string
            // JValue.
            string json = text.StartsWith('"') ? (string)JToken.Parse(text) : text;
            return json.StartsWith('[') || json.StartsWith('{') ? JToken.Parse(json) : new JValue(json);
        }

        private static StringContent Json(object body) => new(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
    }
}
