/*
 * Two flat data types: battery defaults (derating, spare capacity, default size, default alarm
 * value) with a list of available sizes, and a single size entry.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryDetailsViewModel
    {
        public float DeratingFactor { get; set; }
        public float SpareCapacity { get; set; }
        public float DefaultBatterySize { get; set; }
        public List<BatterySizeResponse> BatterySizes { get; set; }
        public double DefaultAlarmValue { get; set; }
    }

    public class BatterySizeResponse
    {
        /// <summary>
        /// Each JsonProperty name fixes the JSON key, so renaming the C# property leaves the key
        /// unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "BatteryCapacity")]
        public float BatteryCapacity { get; set; }

        [JsonProperty(PropertyName = "BatteryName")]
        public string BatteryName { get; set; }
    }
}
