/*
 * Pairs a panel variant's numeric identifier with its name.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator
{
    public class PanelOptionsViewModel
    {
        public int PanelVariantId { get; set; }
        public string PanelVariantName { get; set; }
    }
}
