/*
 * Generic wrapper that carries a required list of device entries of type T under the JSON name
 * Devices.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class DeviceSettings<T>
    {
        [JsonProperty("Devices"), Required]
        public List<T> Devices { get; set; }
    }
}
