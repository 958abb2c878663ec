namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Loop cable type; SpecificResistance is combined with cable length to give the loop's cable
    /// resistance.
    /// </summary>
    public class CableType
    {
        /// <summary>
        /// Cable Type Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Cable Type Value
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Cable Type Name to Display
        /// </summary>
        public string DisplayName { get; set; }

        public string DisplayNameTranslationKey { get; set; }


        /// <summary>
        /// Cable Type Specific Resistance
        /// </summary>
        public float SpecificResistance { get; set; }


        /// <summary>
        /// IsDefault Cable type
        /// </summary>

        public bool IsDefault { get; set; }
    }
}
