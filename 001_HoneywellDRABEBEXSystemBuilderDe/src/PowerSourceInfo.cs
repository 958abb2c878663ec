/*
 * Flat form of a power source with one string property per column. Its first eight fields match
 * PowerSource's in JSON name and Required marking. The fourteen strobe columns follow one pattern:
 * LED1Cap or Xenon, followed by one of 15, 30, 75, 95, 110, 135 and 185. Adding a rating therefore
 * means adding a property whose DisplayName and JsonProperty follow the same form.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class PowerSourceInfo
    {
        /// <summary>
        /// Id is the only non-string field and has no Required marking, so a missing Id
        /// deserializes as 0.
        /// </summary>
        [JsonProperty("Id")]
        public int Id { get; set; }

        [DisplayName("Power Source Name"), JsonProperty("Power Source Name"), Required(ErrorMessage = "Power Source Name required.")]
        public string PowerSourceName { get; set; }

        [DisplayName("Power Source Model"), JsonProperty("Power Source Model"), Required]
        public string PowerSourceModel { get; set; }

        [DisplayName("No of circuits"), JsonProperty("No of circuits"), Required]
        public string NoOfCircuits { get; set; }

        [DisplayName("Wire Class"), JsonProperty("Wire Class"), Required]
        public string WireClass { get; set; }

        [DisplayName("Nominal Voltage"), JsonProperty("Nominal Voltage"), Required]
        public string NominalVoltage { get; set; }

        [DisplayName("Power Source Max Current(Amp)"), JsonProperty("Power Source Max Current"), Required]
        public string PowerSourceMaxCurrent { get; set; }

        [DisplayName("Circuit Current(Amps)"), JsonProperty("Circuit Current"), Required]
        public string CircuitCurrent { get; set; }

        [DisplayName("Minimum Device Voltage(Volts)"), JsonProperty("Minimum Device Voltage"), Required]
        public string MinimumDeviceVoltage { get; set; }

        /// <summary>
        /// The LED1Cap columns start here. Each JSON name is the prefix, a space and the number,
        /// while the property name drops the space, e.g. "LED1Cap 15" maps to LED1Cap15. None of
        /// these columns are Required, so a missing one stays null.
        /// </summary>
        [DisplayName("LED1Cap 15"), JsonProperty("LED1Cap 15")]
        public string LED1Cap15 { get; set; }

        [DisplayName("LED1Cap 30"), JsonProperty("LED1Cap 30")]
        public string LED1Cap30 { get; set; }

        [DisplayName("LED1Cap 75"), JsonProperty("LED1Cap 75")]
        public string LED1Cap75 { get; set; }

        [DisplayName("LED1Cap 95"), JsonProperty("LED1Cap 95")]
        public string LED1Cap95 { get; set; }

        [DisplayName("LED1Cap 110"), JsonProperty("LED1Cap 110")]
        public string LED1Cap110 { get; set; }

        [DisplayName("LED1Cap 135"), JsonProperty("LED1Cap 135")]
        public string LED1Cap135 { get; set; }

        [DisplayName("LED1Cap 185"), JsonProperty("LED1Cap 185")]
        public string LED1Cap185 { get; set; }

        /// <summary>
        /// The Xenon columns repeat the same seven numbers as the LED1Cap ones, in the same order.
        /// </summary>
        [DisplayName("Xenon 15"), JsonProperty("Xenon 15")]
        public string Xenon15 { get; set; }

        [DisplayName("Xenon 30"), JsonProperty("Xenon 30")]
        public string Xenon30 { get; set; }

        [DisplayName("Xenon 75"), JsonProperty("Xenon 75")]
        public string Xenon75 { get; set; }

        [DisplayName("Xenon 95"), JsonProperty("Xenon 95")]
        public string Xenon95 { get; set; }

        [DisplayName("Xenon 110"), JsonProperty("Xenon 110")]
        public string Xenon110 { get; set; }

        [DisplayName("Xenon 135"), JsonProperty("Xenon 135")]
        public string Xenon135 { get; set; }

        [DisplayName("Xenon 185"), JsonProperty("Xenon 185")]
        public string Xenon185 { get; set; }
    }
}
