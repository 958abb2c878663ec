/*
 * Names a strobe option with a string value and an integer candela rating.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    public class StrobeTypeViewModel
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public int Candela { get; set; }
    }
}
