namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop
{
    /// <summary>
    /// VoltageDrop Device
    /// </summary>
    public class Devices
    {
        public int Id { get; set; }

        /// <summary>
        /// Position of Device attached in the circuit
        /// </summary>
        public int Sequence { get; set; }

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
        /// The current is numeric here, unlike the string fields in the sheet rows.
        /// </summary>
        public float CurrentDrawn { get; set; }

        public double Voltage { get; set; }

        public bool isCustom { get; set; }
    }
}
