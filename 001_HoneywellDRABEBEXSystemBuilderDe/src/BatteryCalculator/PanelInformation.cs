namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Panel summary for the output report; PanelBrand and PanelVariant are ids, while PanelType is
    /// a name.
    /// </summary>
    public class PanelInformation
    {
        /// <summary>
        /// Panel Type Selected for battery calculation
        /// </summary>
        public string PanelType { get; set; }

        /// <summary>
        /// Number of the loops attached to the panel
        /// </summary>
        public int NumberofLoops { get; set; }

        /// <summary>
        /// MaxNumberOfDevicesPerLoop allowed per loop
        /// </summary>
        public int NumberOfDevices { get; set; }

        /// <summary>
        /// PanelLabel
        /// </summary>
        public string PanelLabel { get; set; }

        /// <summary>
        /// PanelBrand
        /// </summary>
        public int PanelBrand { get; set; }

        /// <summary>
        /// PanelVariant
        /// </summary>
        public int PanelVariant { get; set; }

        /// <summary>
        /// Over all Validation to be passes
        /// </summary>
        public string OverallResult { get; set; }

        /// <summary>
        /// Slot layout of the panel
        /// </summary>
        public int SlotLayout { get; set; }
    }
}
