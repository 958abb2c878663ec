using System.ComponentModel;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Device information
    /// </summary>
    public class DeviceDetail
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Device name
        /// </summary>
        [DisplayName("Device")]
        [JsonProperty("Device")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Device description
        /// </summary>
        [DisplayName("Description")]
        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// first device capacity
        /// </summary>
        [DisplayName("First Device Capacity")]
        [JsonProperty("FirstDeviceCapacity")]
        public double FirstDeviceCapacity { get; set; }

        /// <summary>
        /// second device capacity
        /// </summary>
        [DisplayName("Second Device Capacity")]
        [JsonProperty("SecondDeviceCapacity")]
        public double SecondDeviceCapacity { get; set; }

        /// <summary>
        /// third device capacity
        /// </summary>
        [DisplayName("Third Device Capacity")]
        [JsonProperty("ThirdDeviceCapacity")]
        public double ThirdDeviceCapacity { get; set; }

        /// <summary>
        /// Max Quantity 
        /// </summary>
        [DisplayName("Max Quantity")]
        [JsonProperty("MaxQuantity")]
        public int MaxQuantity { get; set; }

        /// <summary>
        /// isDeviceModule
        /// </summary>
        [DisplayName("IsDeviceModule")]
        [JsonProperty("IsDeviceModule")]
        public bool IsDeviceModule { get; set; }
    }
}
