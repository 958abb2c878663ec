using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop
{
    /// <summary>
    /// Stored as XML under the name DeviceSettings, which is not the same as the class name.
    /// </summary>
    [XmlType("DeviceSettings")]
    public class VoltageDropDeviceSettings
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Position of Device attached in the circuit
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Type of device
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// Distance of the device from Power Source
        /// </summary>
        public float Distance { get; set; }

        public string Candela { get; set; }

        public string Pattern { get; set; }

        public string Volume { get; set; }

        public string Tone { get; set; }

        /// <summary>
        /// Used together with Distance along the circuit to work out the voltage at the device.
        /// </summary>
        public float CurrentDrawn { get; set; }

        public double Voltage { get; set; }

        public bool isCustom { get; set; }
    }
}
