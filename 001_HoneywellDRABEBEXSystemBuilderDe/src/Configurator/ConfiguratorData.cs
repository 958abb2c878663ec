/*
 * Extends BaseCalculator with the list of configurator panels.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    public class ConfiguratorData:BaseCalculator
    {
        public List<ConfiguratorPanel> ConfiguratorPanels { get; set; }     
    }
}
