/*
 * Carries one device row for the SBUS calculator: its identity, description, quantity, bandwidth
 * used, a maximum value and a validity flag, with no logic of its own.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    public class DeviceDetailViewModel
    {
        public int DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public double BandWidthUsed { get; set; }
        public int MaxValue { get; set; }
        public bool IsValid { get; set; }
    }
}
