/*
 * A cable type option: its display name and a flag marking the default choice.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class CableTypeViewModel
    {
        public string DisplayName { get; set; }
        public bool IsDefault { get; set; }
    }
}
