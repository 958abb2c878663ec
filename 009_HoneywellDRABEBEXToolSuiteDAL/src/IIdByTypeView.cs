/*
 * Reads documents of one doc type, either as a query object or as result rows.
 */
using System.Collections.Generic;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    public interface IIdByTypeView
    {
        IQuery ReadIdByTypeQuery(string docType);

        IEnumerable<IDictionary<string, object>> ReadIdByType(string docType);
    }
}
