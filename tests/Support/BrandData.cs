/*
 * Runs the admin flow that loads reference data. A workbook is uploaded as multipart form data,
 * the pending-update endpoint must then list it, and UpdateDB applies it. Load first looks the
 * brand up through getAllbrands, because the update calls are keyed by its FATBrandName while the
 * upload and the returned id use the master name. Every POST goes through Send, which turns a
 * non-success status into an exception carrying the route and body, so a failing step stops the
 * ones after it.
 */
namespace DRABEBEX.Tests.Support
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using ClosedXML.Excel;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Loads master data and device settings the way an admin does: upload to the cloud
    /// stand-in through the design-tools API, check for updates, then apply them.
    /// </summary>
    public static class BrandData
    {
        /// <summary>Uploads a brand's master-data workbook and applies it; returns the brand's id.</summary>
        public static int Load(string brand, XLWorkbook workbook)
        {
            using var client = Hosts.DesignTools.CreateClient();
            // First throws InvalidOperationException when no brand has exactly this
            // BrandMasterName; this match is case-sensitive, unlike the isdbupdate check below.
            var master = JToken.Parse(client.GetStringAsync("api/v1/common/getAllbrands").GetAwaiter().GetResult())
                .First(b => (string)b["BrandMasterName"] == brand);
            Send(client, $"api/v1/admin/CloudFileUpload?Selectedbrand={Uri.EscapeDataString(brand)}", Upload(workbook, brand + ".xlsx"));
            // Builds a one-element JSON array as text; for example, a FATBrandName of ABC gives
            // ["ABC"].
            string fat = "[\"" + (string)master["FATBrandName"] + "\"]";
            string pending = Send(client, "api/v1/admin/isdbupdate", Json(fat));
            if (!JToken.Parse(pending).Any(u => string.Equals(Field(u, "BrandName"), brand, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException($"isdbupdate lists no update for {brand}: {pending}");
            }
            Update(client, fat);
            return (int)master["BrandMasterId"];
        }

        /// <summary>Uploads a device-setting workbook for a calculator and applies it.</summary>
        public static void LoadDeviceSetting(CalculatorType type, XLWorkbook workbook)
        {
            using var client = Hosts.DesignTools.CreateClient();
            Send(client, $"api/v1/admin/UploadDeviceSettingFiles?dbType={type}", Upload(workbook, type + ".xlsx"));
            // The device-setting check is posted an empty body, and UpdateDB is then given an
            // empty brand list. DbTypeName must equal the enum name exactly, including case.
            string pending = Send(client, "api/v1/admin/isdeviceSettingUpdate", Json(""));
            if (!JToken.Parse(pending).Any(u => Field(u, "DbTypeName") == type.ToString()))
            {
                throw new InvalidOperationException($"isdeviceSettingUpdate lists no update for {type}: {pending}");
            }
            Update(client, "[]");
        }

        private static void Update(HttpClient client, string fatBrands)
        {
            string statuses = Send(client, "api/v1/admin/UpdateDB", Json(fatBrands));
            // Any entry whose UpdateStatus is not the string 200 fails the whole load, and so does
            // an entry that lacks the field, since it reads as null. An empty array passes.
            if (JToken.Parse(statuses).Any(s => Field(s, "UpdateStatus") != "200"))
            {
                throw new InvalidOperationException("UpdateDB failed for some files: " + statuses);
            }
        }

        /// <summary>
        /// Matches the property name ignoring case, so BrandName and brandname both count. The cast
        /// throws if the item is not a JSON object.
        /// </summary>
        private static string Field(JToken item, string name) => (string)((JObject)item).GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static MultipartFormDataContent Upload(XLWorkbook workbook, string fileName)
        {
            return new MultipartFormDataContent { { new ByteArrayContent(Workbooks.ToBytes(workbook)), "file", fileName } };
        }

        private static StringContent Json(string body) => new StringContent(body, Encoding.UTF8, "application/json");

        private static string Send(HttpClient client, string route, HttpContent content)
        {
            var response = client.PostAsync(route, content).GetAwaiter().GetResult();
            string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"{route} answered {(int)response.StatusCode}: {body}");
            }
            return body;
        }
    }
}
