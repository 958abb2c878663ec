/*
 * Reads document rows for an id and lists ancestors starting from a given id.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    public interface IIdView
    {
        IEnumerable<IDictionary<string, object>> ReadQuery(string id);

        IEnumerable<Ancestor> QueryAncestors(string firstAncestorId);
    }
}
