/*
 * Describes one power source with JSON and display names. The name, model, circuit count, wire
 * class, voltage and current fields are all strings marked Required. Unlike PowerSourceInfo, which
 * has one string per strobe rating, this type groups the LED1Cap and Xenon ratings into lists of
 * StrobeType. Each StrobeType gives a name, a value string and an integer candela.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class PowerSource
    {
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
        /// IsCustomPowerSource and the two strobe lists have no JsonProperty, so they serialize
        /// under their own property names.
        /// </summary>
        public bool IsCustomPowerSource { get; set; }

        public List<StrobeType> LED1Cap { get; set; }

        public List<StrobeType> Xenon { get; set; }

    }

    /// <summary>
    /// Object Model to hold Strobe details
    /// </summary>
    public class StrobeType
    {
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Candela is an int, while Value stays a string, so only the candela figure is typed as a
        /// number.
        /// </summary>
        public int Candela { get; set; }
    }
}
