using Newtonsoft.Json;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Estimation device Model
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationDevice
    {
        /// <summary>
        /// Hardware type name
        /// </summary>
        [DisplayName("Hardware Type")]
        [JsonProperty("hardwareType")]
        public string HardwareType { get; set; }

        /// <summary>
        /// Nummr of estimation point used
        /// </summary>
        [DisplayName("No of Address Point Used")]
        [JsonProperty("noOfAddressPointUsed")]
        public int AddressPoints { get; set; }

        /// <summary>
        /// Estimation device type name
        /// </summary>
        [DisplayName("Device Type")]
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        /// <summary>
        /// Estimation device category
        /// </summary>
        [DisplayName("Device Category")]
        [JsonProperty("deviceCategory")]
        public string DeviceCategory { get; set; }

        /// <summary>
        /// Device Normal current in mA
        /// </summary>
        [DisplayName("Normal Current (mA)")]
        [JsonProperty("normalCurrent")]
        public double NormalCurrent { get; set; }

        /// <summary>
        /// Device Alarm current in mA
        /// </summary>
        [DisplayName("Alarm Current (mA)")]
        [JsonProperty("alarmCurrent")]
        public double AlarmCurrent { get; set; }

        /// <summary>
        /// Nac Calculation Y/N
        /// </summary>
        [DisplayName("NAC Calculation")]
        [JsonProperty("nacCalculation")]
        public char nacCalculation { get; set; }

        /// <summary>
        /// Speaker Calculation Y/N
        /// </summary>
        [DisplayName("Speaker Calculation")]
        [JsonProperty("speakerCalculation")]
        public char speakerCalculation { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        [DisplayName("Quantity")]
        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// Total Quantity
        /// </summary>
        [DisplayName("Total Quantity")]
        [JsonProperty("totalQuantity")]
        public int totalQuantity { get; set; }

        /// <summary>
        /// Total Current in mA
        /// </summary>
        [DisplayName("Total Current")]
        [JsonProperty("totalCurrent")]
        public double totalCurrent { get; set; }

        /// <summary>
        /// To indicate whether device is custom or not
        /// </summary>

        public bool isCustomDevice { get; set; }
    }
}
