namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// Device Type
    /// </summary>
    public class DeviceType
    {
        #region properties
        /// <summary>
        /// device type Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// device type name
        /// </summary>
        public string Value { get; set; }
        #endregion
    }
}
