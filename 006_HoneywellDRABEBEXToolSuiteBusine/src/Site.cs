/*
 * Describes a site by nullable id and name, with untyped custom fields, a customer id, a licence
 * count and its buildings.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class Site
    {
        public int? Id
        {
            get; set;
        }

        public string Name { get; set; }

        public IEnumerable<object> CustomFields { get; set; }  

        public int? CustomerId { get; set; }

        public int? LicenceCount { get; set; }

         public IEnumerable<Building> Buildings { get; set; }
        
    }
}
