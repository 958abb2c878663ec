using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// PersistentObject 
    /// </summary>
    public class PersistentObject
    {
        #region properties

        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Date time value for creation
        /// </summary>
        public DateTimeOffset CreatedOn { get; set; }

        /// <summary>
        /// Date time value for updated
        /// </summary>
        public DateTimeOffset LastUpdate { get; set; }

        #endregion properties
    }
}
