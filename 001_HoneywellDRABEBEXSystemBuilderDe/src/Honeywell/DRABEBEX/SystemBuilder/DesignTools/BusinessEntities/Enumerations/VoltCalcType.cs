namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    /// <summary>
    /// Voltage Drop calculation types
    /// </summary>
    public enum voltCalcType
    {
        /// <summary>
        /// Point-to-point voltage drop calculation
        /// </summary>
        pointToPoint,
        /// <summary>
        /// N-Load Voltage Drop calculation
        /// </summary>
        nLoad,
        /// <summary>
        /// Centeral Load Drop calculation
        /// </summary>
        centralLoad
    }
}
