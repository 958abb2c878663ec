/*
 * Describes a customer by nullable id and name, with untyped custom fields and its sites; each
 * Site in turn lists Building objects.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class CustomerDetails
    {
        public int? Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public IEnumerable<object> CustomFields
        {
            get;
            set;
        }

        public IEnumerable<Site> Sites
        {
            get;
            set;
        }
    }
}
