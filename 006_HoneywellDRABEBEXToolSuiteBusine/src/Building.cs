/*
 * Describes a building by nullable id, type id and name, with untyped custom fields and a site id.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class Building
    {
        public int? Id
        {
            get;set;
        }

        public int? BuildingTypeId
        {
            get; set;
        }

        public string Name { get; set; }

        public IEnumerable<object> CustomFields { get; set; }

        /// <summary>
        /// Nullable, so an unset site id stays null instead of becoming zero.
        /// </summary>
        public int? SiteId { get; set; }
        
        
    }
}
