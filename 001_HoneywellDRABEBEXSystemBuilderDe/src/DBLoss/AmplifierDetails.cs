namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss
{
    /// <summary>
    /// ModIel to hold amplifier details
    /// </summary>
    public class AmplifierDetails
    {
        /// <summary>
        /// Amplifier Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Amplifier name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Amplifier masterial number
        /// </summary>
        public string ModelNumber { get; set; }
    }
}
