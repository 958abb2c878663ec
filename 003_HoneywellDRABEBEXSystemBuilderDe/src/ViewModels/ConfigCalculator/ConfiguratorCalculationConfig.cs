/*
 * Input for a configurator calculation on the CalculationConfig base: panel and brand identity,
 * with ids as strings, plus the chosen input parameters as a list of string pairs, which, unlike a
 * dictionary, keeps order and allows repeated keys.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class ConfiguratorCalculationConfig : CalculationConfig
    {
        public string Id { get; set; }
        public int SerialNo { get; set; }
        public string panelVariantUniqueName { get; set; }
        public string BrandId { get; set; }
        public string BrandName { get; set; }
        public string PanelVariantName { get; set; }
        public string PanelVariantId { get; set; }
        public List<KeyValuePair<string, string>> SelectedInputParameters { set; get; }
    }
}
