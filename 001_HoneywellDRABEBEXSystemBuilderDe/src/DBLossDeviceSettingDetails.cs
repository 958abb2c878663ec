/*
 * Describes one device row for a dB loss tool, extending ToolDeviceSettings with JSON and display
 * names. Only DeviceType is required, and watts and dB rating stay as strings, so they are not
 * checked as numbers here.
 */
using System.ComponentModel;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class DBLossDeviceSettingDetails : ToolDeviceSettings
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [DisplayName("Device Type"), JsonProperty("Device Type"), Required(ErrorMessage = "Device Type required.")]
        public string DeviceType { get; set; }

        [DisplayName("Watts"), JsonProperty("Watts")]
        public string Watts { get; set; }

        [DisplayName("Device dB Rating (in dB)"), JsonProperty("Device dB Rating")]
        public string DevicedBRating { get; set; }
    }
}
