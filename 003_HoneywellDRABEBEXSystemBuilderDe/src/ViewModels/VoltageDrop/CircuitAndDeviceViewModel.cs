using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    /// <summary>
    /// Circuit and device view model.
    /// </summary>
    public class CircuitAndDeviceViewModel
    {
        /// <summary>
        /// Gets or sets the brand identifier.
        /// </summary>
        /// <value>
        /// The brand identifier.
        /// </value>
        public int BrandId { get; set; }

        /// <summary>
        /// Gets or sets the serial no.
        /// </summary>
        /// <value>
        /// The serial no.
        /// </value>
        public string SerialNo { get; set; }

        /// <summary>
        /// Gets or sets the name of the power source.
        /// </summary>
        /// <value>
        /// The name of the power source.
        /// </value>
        public string PowerSourceName { get; set; }

        /// <summary>
        /// Gets or sets the power supply details.
        /// </summary>
        /// <value>
        /// The power supply details.
        /// </value>
        public PowerSupplyDetails PowerSupplyDetails { get; set; }

        /// <summary>
        /// Gets or sets the nominal voltage.
        /// </summary>
        /// <value>
        /// The nominal voltage.
        /// </value>
        public float NominalVoltage { get; set; }

        /// <summary>
        /// Gets or sets the minimum device voltage.
        /// </summary>
        /// <value>
        /// The minimum device voltage.
        /// </value>
        public float MinimumDeviceVoltage { get; set; }

        /// <summary>
        /// Gets or sets the measurement.
        /// </summary>
        /// <value>
        /// The measurement.
        /// </value>
        public string measurement { get; set; }

        /// <summary>
        /// Gets or sets the size of the wire gauge.
        /// </summary>
        /// <value>
        /// The size of the wire gauge.
        /// </value>
        public KeyValData WireGaugeSize { get; set; }

        /// <summary>
        /// Gets or sets the type of the wire gauge.
        /// </summary>
        /// <value>
        /// The type of the wire gauge.
        /// </value>
        public KeyValData WireGaugeType { get; set; }

        /// <summary>
        /// Gets or sets the type of the wire.
        /// </summary>
        /// <value>
        /// The type of the wire.
        /// </value>
        public KeyValData WireType { get; set; }

        /// <summary>
        /// Gets or sets the class.
        /// </summary>
        /// <value>
        /// The class.
        /// </value>
        public KeyValData WireClass { get; set; }

        /// <summary>
        /// Gets or sets the power source current drawn.
        /// </summary>
        /// <value>
        /// The power source current drawn.
        /// </value>
        public float PowerSourceCurrentDrawn { get; set; }

        /// <summary>
        /// Gets or sets the circuits.
        /// </summary>
        /// <value>
        /// The circuits.
        /// </value>
        public CircuitDetails[] Circuits { get; set; }
    }

    /// <summary>
    /// Circuit detail.
    /// </summary>
    public class CircuitDetails
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the amps.
        /// </summary>
        /// <value>
        /// The amps.
        /// </value>
        public float Amps { get; set; }

        /// <summary>
        /// Gets or sets the size of the wire gauge.
        /// </summary>
        /// <value>
        /// The size of the wire gauge.
        /// </value>
        public KeyValData WireGaugeSize { get; set; }

        /// <summary>
        /// Gets or sets the type of the wire gauge.
        /// </summary>
        /// <value>
        /// The type of the wire gauge.
        /// </value>
        public KeyValData WireGaugeType { get; set; }

        /// <summary>
        /// Gets or sets the type of the wire.
        /// </summary>
        /// <value>
        /// The type of the wire.
        /// </value>
        public KeyValData WireType { get; set; }

        /// <summary>
        /// Gets or sets the class.
        /// </summary>
        /// <value>
        /// The class.
        /// </value>
        public string  ? WireClass { get; set; }

        /// <summary>
        /// Gets or sets the circuit current drawn.
        /// </summary>
        /// <value>
        /// The circuit current drawn.
        /// </value>
        public float CircuitCurrentDrawn { get; set; }

        /// <summary>
        /// Gets or sets the voltage drop.
        /// </summary>
        /// <value>
        /// The voltage drop.
        /// </value>
        public double VoltageDrop { get; set; }

        /// <summary>
        /// Gets or sets the type of the volt calc.
        /// </summary>
        /// <value>
        /// The type of the volt calc.
        /// </value>
        public BusinessEntities.Enumerations.voltCalcType voltCalcType { get; set; }

        /// <summary>
        /// Gets or sets the devices.
        /// </summary>
        /// <value>
        /// The devices.
        /// </value>
        public DevicesViewModel[] Devices { get; set; }
        /// <summary>
        /// Defaults to 0 when absent from the input. It is a double, unlike the float currents
        /// above.
        /// </summary>
        public double RushCurrent { get; set; }
    }

    /// <summary>
    /// Device details view model
    /// </summary>
    public class DeviceDetailViewModel
    {
        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public string DeviceType { get; set; }

        /// <summary>
        /// Gets the candela.
        /// </summary>
        /// <value>
        /// The candela.
        /// </value>
        public string Candela { get; set; }

        /// <summary>
        /// Gets the pattern.
        /// </summary>
        /// <value>
        /// The pattern.
        /// </value>
        public string Pattern { get; set; }

        /// <summary>
        /// Gets the volume.
        /// </summary>
        /// <value>
        /// The volume.
        /// </value>
        public string Volume { get; set; }

        /// <summary>
        /// Gets the tone.
        /// </summary>
        /// <value>
        /// The tone.
        /// </value>
        public string Tone { get; set; }

        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>
        /// The current.
        /// </value>
        public string current { get; set; }
    }

    /// <summary>
    /// Device view model
    /// </summary>
    public class DevicesViewModel
    {
        /// <summary>
        /// One device on a circuit. The order along the wire comes from Sequence, not from the
        /// array index.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Position of the device along the circuit. Distance is measured from the previous device,
        /// so reordering changes every voltage downstream.
        /// </summary>
        public int Sequence { get; set; }

        public string DeviceType { get; set; }

        /// <summary>
        /// Length of wire from the previous device, or from the source for the first device, in the
        /// circuit's measurement unit.
        /// </summary>
        public float Distance { get; set; }

        /// <summary>
        /// Candela, Pattern, Volume and Tone are kept as the text chosen in the UI, not as numbers.
        /// </summary>
        public string Candela { get; set; }

        public string Pattern { get; set; }

        public string Volume { get; set; }

        public string Tone { get; set; }

        /// <summary>
        /// Current drawn by this device. The circuit's total current is built from these values.
        /// </summary>
        public float CurrentDrawn { get; set; }

        /// <summary>
        /// Voltage computed at this device, as a double.
        /// </summary>
        public double Voltage { get; set; }

        /// <summary>
        /// Marks a device entered by hand rather than picked from the catalogue.
        /// </summary>
        public bool isCustom { get; set; }

    }

}
