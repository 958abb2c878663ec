/*
 * One device row for the voltage drop tool, extending ToolDeviceSettings with JSON and display
 * names. Only DeviceType is required. Every field except Id is kept as a string, including the
 * current and the two strobe flags.
 */
using System.ComponentModel;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class VoltageDropDeviceSettingDetails : ToolDeviceSettings
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [DisplayName("Device Type/Model"), JsonProperty("Device Type"), Required(ErrorMessage = "Device Type required.")]
        public string DeviceType { get; set; }

        [DisplayName("Candela"), JsonProperty("Candela")]
        public string Candela { get; set; }

        [DisplayName("Pattern"), JsonProperty("Pattern")]
        public string Pattern { get; set; }

        [DisplayName("Volume"), JsonProperty("Volume")]
        public string Volume { get; set; }

        [DisplayName("Tone"), JsonProperty("Tone")]
        public string Tone { get; set; }

        /// <summary>
        /// The display label CurrentDraw differs from the JSON key Device Current, so the shown
        /// name and the serialized name do not match.
        /// </summary>
        [DisplayName("CurrentDraw"), JsonProperty("Device Current")]
        public string DeviceCurrent { get; set; }

        /// <summary>
        /// IsLed1Cap and IsXenon are strings rather than bools, so any true or false reading has to
        /// parse them.
        /// </summary>
        [DisplayName("IsLed1Cap"), JsonProperty("IsLed1Cap")]
        public string IsLed1Cap { get; set; }

        [DisplayName("IsXenon"), JsonProperty("IsXenon")]
        public string IsXenon { get; set; }
    }
}
