/*
 * Binds one configurator panel from JSON: its variant name, its loop capacity, and a DataTable of
 * part rows read from the key "Configurator Part Details". ConfiguratorPartDetails describes one
 * part with its number, description, quantity, current drawn as text and two sheet links.
 */
using Newtonsoft.Json;
using System.Data;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    public class ConfiguratorPanel
    {
        [JsonProperty("PanelVariant")]
        public string PanelVariant { get; set; }
        [JsonProperty("loopCapacity")]
        public int LoopCapacity { get; set; }
        [JsonProperty("Configurator Part Details")]
        public DataTable ConfiguratorParts { get; set; }
    }

    public class ConfiguratorPartDetails
    {
        public string PartNumber { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public string CurrentDrawn { get; set; }
        public string DataSheetUrl { get; set; }
        public string InstallSheetUrl { get; set; }
    }
}
