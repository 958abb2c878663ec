/*
 * Result of a dB loss calculation on the CalculationResult base: serial number, amplifier name and
 * wattage, the maximum dB loss, and the speaker circuit configs.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    public class DBLossCalculationResult : CalculationResult
    {
        public string SerialNo { get; set; }
        public string AmplifierName { get; set; }
        public double AmplifierWatts { get; set; }
        public float MaxdBloss { get; set; }
        public SpeakerCircuitConfig[] dBLossCircuits { get; set; }
    }
}
