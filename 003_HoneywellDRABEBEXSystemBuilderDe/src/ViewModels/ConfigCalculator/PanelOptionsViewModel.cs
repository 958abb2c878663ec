/*
 * Panel variant id and name; shares its class name with a battery calculator type.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class PanelOptionsViewModel
    {
        public int PaneVariantlId { get; set; }
        public string PanelVariantName { get; set; }
    }
}
