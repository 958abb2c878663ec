/*
 * Common record fields: a string id, a user oid, and creation and last-update time offsets.
 */
using System;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class PersistentObject {

        public string Id { get; set; }
        public string UserOid { get; set; }
        public DateTimeOffset CreateOn { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
        /// <summary>
        /// Virtual with a protected setter, so only derived classes can set or override it.
        /// </summary>
        public virtual string DocType { get; protected set; }
    }
}
