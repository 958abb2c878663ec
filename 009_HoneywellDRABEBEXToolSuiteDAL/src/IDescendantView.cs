/*
 * Queries over documents under a given id: all descendants, descendants of one type, their count,
 * and a last-update time that may be absent.
 */
using System;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    public interface IDescendantView
    {
        IQuery GetDescendantsQuery(string id);
        IQuery GetDescendantsByTypeQuery(string id, string docType);
        uint GetCount(string id, string docType);
        DateTimeOffset? GetLastUpdate(string id);
    }
}
