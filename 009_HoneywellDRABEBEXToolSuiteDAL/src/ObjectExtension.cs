/*
 * Turns any object into a string-keyed dictionary by serializing it to JSON with UTC dates and
 * parsing that JSON back. Dates come back as DateTimeOffset and nested objects as JObject values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public static class ObjectExtension
{
    public static Dictionary<string, object> ToDictionary(this object obj)
    {
        var json = JsonConvert.SerializeObject(obj, Formatting.Indented, new JsonSerializerSettings
        {
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        });

        return JsonConvert.DeserializeObject<Dictionary<string, object>>(json, new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            DateParseHandling = DateParseHandling.DateTimeOffset,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        });
    }
}
