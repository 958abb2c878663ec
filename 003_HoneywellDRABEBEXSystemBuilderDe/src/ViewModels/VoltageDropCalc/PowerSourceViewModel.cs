/*
 * Flat power source description with its model as a plain string, circuit count, nominal and
 * minimum device voltages and measurement type.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDropCalc
{
    /// <summary>
    /// Powersource View Model
    /// </summary>
    public class PowerSourceViewModel
    {
        public int Id { get; set; }
        public string PowerSourceName { get; set; }
        public string PowerSourceModel { get; set; }
        public int NoOfCircuits { get; set; }
        public float NominalVoltage { get; set; }
        public float MinimumDeviceVoltage { get; set; }

        public string MeasurementType { get; set; }
    }
}
