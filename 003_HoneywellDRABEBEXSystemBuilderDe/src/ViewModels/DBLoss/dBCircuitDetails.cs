/*
 * Describes one speaker circuit for dB loss: consumed and maximum wattage, wire gauge size, gauge
 * type and wire type as KeyValData choices, wire class as text, the dB loss value, the calculation
 * type and the circuit's devices.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    public class dBCircuitDetails
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double ConsumedWatts { get; set; }
        public KeyValData WireGaugeSize { get; set; }
        public KeyValData WireGaugeType { get; set; }
        public KeyValData WireType { get; set; }
        public string WireClass { get; set; }
        public double MaxCircuitWattage { get; set; }
        public double dBLoss { get; set; }
        public DBCalcType dBCalcType { get; set; }
        public dBDevices[] Devices { get; set; }
    }
}
