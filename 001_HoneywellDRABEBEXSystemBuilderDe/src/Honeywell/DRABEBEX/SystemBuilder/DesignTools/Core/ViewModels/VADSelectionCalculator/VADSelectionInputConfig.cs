/*
 * Carries the inputs of one VAD selection: brand id, serial number, brand and panel names, and
 * height, width and length as floats. It also holds system, mounting and flash color enums, an
 * integer intensity, and flags for ambient and direct light.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator
{
    public class VADSelectionInputConfig
    {
        public int BrandId { get; set; }

        public string SerialNo { get; set; }

        public string BrandName { get; set; }

        public string PanelName { get; set; }

        public float Height { get; set; }

        public float Width { get; set; }

        public float Length { get; set; }

        public SystemType Type { get; set; }

        public MountingType MountingType { get; set; }

        public FlashColor FlashColor { get; set; }        

        public int Intensity { get; set; }

        public bool IsAmbientLight { get; set; }

        public bool IsDirectLight { get; set; }
    }
}
