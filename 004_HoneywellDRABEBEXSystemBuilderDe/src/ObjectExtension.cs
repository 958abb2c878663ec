using System;
using System.Collections.Generic;
using System.Data.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Converts any object to a dictionary by a JSON round trip, so nested objects become
    /// JSON-shaped values rather than the original types.
    /// </summary>
    public static class ObjectExtension
    {
        public static Dictionary<string, object> ToDictionary(this object obj)
        {
            try
            {
                // Dates are written as UTC; on reading back they parse as DateTimeOffset, so
                // DateTime members come back as DateTimeOffset values.
                string serialized = JsonConvert.SerializeObject(obj, Formatting.Indented, new JsonSerializerSettings()
                {
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc
                }); //to serialize object;

                return JsonConvert.DeserializeObject<Dictionary<string, object>>(serialized, new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    DateParseHandling = DateParseHandling.DateTimeOffset,
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc
                }); // deserilaze as dictionary
            }
            catch (Exception)
            {
                // Any serialization failure is passed on to the caller, so it is never
                // mistaken for an object with no members.
                throw;
            }
        }
    }
}
