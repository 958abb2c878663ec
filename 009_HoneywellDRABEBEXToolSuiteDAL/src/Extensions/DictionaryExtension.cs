/*
 * Turns a string-keyed dictionary into a typed object by serializing it to JSON text with
 * Newtonsoft and deserializing that text as T.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Extensions
{
    public static class DictionaryExtension
    {
        public static T ToObject<T>(this IDictionary<string, object> dic) where T: class
        {
            string jsonString = JsonConvert.SerializeObject(dic);
            // Date strings are read as DateTimeOffset, and DateTime values are converted to UTC.
            var jsonObject = JsonConvert.DeserializeObject<T>(jsonString, new JsonSerializerSettings
            {
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            });
            return jsonObject;
        }
    }
}
