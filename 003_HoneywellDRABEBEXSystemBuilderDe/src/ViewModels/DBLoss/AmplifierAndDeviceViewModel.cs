using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    /// <summary>
    /// Amplifier and device view model.
    /// </summary>
    public class AmplifierAndDeviceViewModel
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
        /// Gets or sets the name of the amplifier.
        /// </summary>
        /// <value>
        /// The name of the amplifier.
        /// </value>
        public string AmplifierName { get; set; }

        /// <summary>
        /// Gets or sets the amplifier details.
        /// </summary>
        /// <value>
        /// The amplifier details.
        /// </value>
        public AmplifierDetails AmplifierDetails { get; set; }

        /// <summary>
        /// Gets or sets the system voltage.
        /// </summary>
        /// <value>
        /// The system voltage.
        /// </value>
        public float SystemVoltage { get; set; }

        /// <summary>
        /// Gets or sets the measurement.
        /// </summary>
        /// <value>
        /// The measurement.
        /// </value>
        public string measurement { get; set; }

        /// <summary>
        /// Gets or sets the maximum dB loss.
        /// </summary>
        /// <value>
        /// The maximum dB loss.
        /// </value>
        public float MaximumdBLoss { get; set; }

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
        /// Gets or sets the system wattage.
        /// </summary>
        /// <value>
        /// The system wattage.
        /// </value>
        public float SystemWattage { get; set; }

        /// <summary>
        /// Gets or sets the circuits.
        /// </summary>
        /// <value>
        /// The circuits.
        /// </value>
        public dBCircuitDetails[] Circuits { get; set; }
    }
}
