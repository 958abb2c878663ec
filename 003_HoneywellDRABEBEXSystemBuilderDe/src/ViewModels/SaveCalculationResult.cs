namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using System.Collections.Generic;

    /// <summary>
    /// Save Calculation Result.
    /// </summary>
    public class SaveCalculationResultViewModel
    {
        /// <summary>
        /// Gets or sets the calculation identifier.
        /// </summary>
        /// <value>
        /// The calculation identifier.
        /// </value>
        public string CalculationId { get; set; }

        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        /// <value>
        /// The ids.
        /// </value>
        public List<SerialNoDetails> Ids { get; set; }
    }

    /// <summary>
    /// Maps an old serial number to a new one, so callers can relink references after a save
    /// assigns new numbers.
    /// </summary>
    public class SerialNoDetails
    {
        public string OldSerialNo { get; set; }
        public string NewSerialNo { get; set; }
    }
}
