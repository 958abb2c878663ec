namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// A master brand record paired with its FAT brand name.
    /// </summary>
    public class BrandMasterData
    {
        /// <summary>
        /// Gets or sets the brand master name.
        /// </summary>
        public string BrandMasterName { get; set; }

        /// <summary>
        /// Gets or sets the brand master identifier.
        /// </summary>
        public int BrandMasterId { get; set; }

        /// <summary>
        /// Gets or sets the FAT Brand name.
        /// </summary>
        public string FATBrandName { get; set; }
    }
}
