/*
 * Report payload for a dB loss calculation: amplifier identity and model, circuit count, system
 * voltage and wattage, maximum and overall loss figures, and the circuit list. NoOfCircuits is a
 * separate field, so nothing here keeps it equal to the count of Circuits, and MaximumDbLoss and
 * TotalMaximumdBLoss are separate values too.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    public class dbLossCalcReportResponseViewModel
    {
        public int Id { get; set; }
        public int BrandId { get; set; }
        public string SerialNo { get; set; }
        public string AmplifierName { get; set; }
        public string AmplifierModel { get; set; }
        public int NoOfCircuits { get; set; }
        public float SystemVoltage { get; set; }
        public float SystemWattage { get; set; }
        public double MaximumDbLoss { get; set; }

        public double OverallWatts { get; set; }
        public double OveralldBLoss { get; set; }
        public double TotalMaximumdBLoss { get; set; }

        public List<SpeakerCircuitConfig> Circuits { get; set; }
        public string MeasurementType { get; set; }
    }
}
