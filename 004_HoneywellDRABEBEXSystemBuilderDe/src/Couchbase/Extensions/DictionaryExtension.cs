using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Extensions
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Generate Object from dictionary Obj
        /// </summary>
        /// <typeparam name="T">Type of generate Object</typeparam>
        /// <param name="dic">dictioanary Object to be convert</param>
        /// <returns>An object of dictionary values</returns>
        public static T ToObject<T>(this IDictionary<string, object> dic) where T : class
        {
            JsonSerializerSettings settings = new()
            {
                // bug 37966 Export/Import .. Records batch and schedule start dates changed while import/export
                // This fix make convert string to DateTimeOffset from JSON without offset convert to DateTimeOffset with local time zone offset.
                DateParseHandling = Newtonsoft.Json.DateParseHandling.DateTimeOffset,
                DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc
            };
            
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(dic), settings);
        }
    }
}
