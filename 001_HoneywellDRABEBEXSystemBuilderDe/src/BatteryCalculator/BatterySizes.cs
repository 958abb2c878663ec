/*
 * Maps one battery size record from JSON onto C# properties, where keys contain spaces, such as
 * "Battery Size", which binds to BatteryCapacity. Each remaining string property holds the battery
 * box for one brand or regional column, so adding a brand needs both a new property and its exact
 * JSON key.
 */
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatterySizes
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [JsonProperty("Battery Size")]
        public float BatteryCapacity { get; set; }

        [JsonProperty("Name")]
        public string BatteryName { get; set; }

        [JsonProperty("Voltage")]
        public float Voltage { get; set; }

        [JsonProperty("Notifier Ul")]
        public string NotifierBox { get; set; }

        [JsonProperty("Firelite")]
        public string FireLiteBox { get; set; }

        [JsonProperty("Silentknight")]
        public string SilentknightBox { get; set; }

        [JsonProperty("Fike")]
        public string FikeBox { get; set; }

        [JsonProperty("Morley")]
        public string MorleyBox { get; set; }

        [JsonProperty("Triga")]
        public string TrigaBox { get; set; }

        [JsonProperty("Farenhyt")]
        public string FarenhytBox { get; set; }

        /// <summary>
        /// The JSON column "Gamewell FCI" binds to GWFCIBox, so the property name does not follow
        /// the key text.
        /// </summary>
        [JsonProperty("Gamewell FCI")]
        public string GWFCIBox { get; set; }

        [JsonProperty("FireLite AUS")]
        public string FireLiteAUSBox { get; set; }

        [JsonProperty("Honeywell AUS")]
        public string HoneywellAUSBox { get; set; }

        [JsonProperty("Honeywell NZ")]
        public string HoneywellNZBox { get; set; }

        [JsonProperty("Notifier AUS")]
        public string NotifierAUSBox { get; set; }

        [JsonProperty("Notifier NZ")]
        public string NotifierNZBox { get; set; }

        [JsonProperty("Honeywell UL")]
        public string HoneywellULBox { get; set; }
    }
}
