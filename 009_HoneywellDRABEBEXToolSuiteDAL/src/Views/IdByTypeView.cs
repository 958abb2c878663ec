/*
 * Finds all documents of one DocType, either as an unexecuted query that the caller runs and
 * disposes, or as a ready list of document dictionaries.
 */
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Views
{
    public class IdByTypeView : BaseView, IIdByTypeView
    {
        public IdByTypeView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
        {
        }

        public IQuery ReadIdByTypeQuery(string docType)
        {
            return QueryBuilder
                .Select(SelectResult.Expression(Meta.ID), SelectResult.All())
                .From(DbContext.Database.AsDataSource())
                .Where(Expression.Property("DocType").EqualTo(Expression.String(docType)));
        }

        public IEnumerable<IDictionary<string, object>> ReadIdByType(string docType)
        {
            using (var query = ReadIdByTypeQuery(docType))
            {
                var queryResults = query.Execute();
                // Column 1 is the SelectResult.All() document (column 0 is its id); ToList runs
                // the query before the using disposes it, and a row lacking the dictionary yields
                // a null entry.
                return queryResults.Select(row => row.GetDictionary(1)?.ToDictionary()).ToList();
            }
        }
    }
}
