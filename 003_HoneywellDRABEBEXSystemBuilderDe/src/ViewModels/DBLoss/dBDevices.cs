/*
 * One device on a speaker circuit: its sequence, type, wire length, wattage and dB rating, and
 * whether it is custom.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    public class dBDevices
    {
        public int Id { get; set; }
        public int Sequence { get; set; }
        public string DeviceType { get; set; }
        public float WireLength { get; set; }
        public float Watts { get; set; }
        public double DevicedBRating { get; set; }
        public bool isCustom { get; set; }
    }
}
