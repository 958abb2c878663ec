/*
 * Finds every document whose DocType property equals the given string, using the database held by
 * the injected context, and returns each document's properties as a dictionary.
 */
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;

public class IdByTypeView : BaseView, IIdByTypeView
{
    public IdByTypeView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
    {
    }
    /// <inheritdoc />
    public List<IDictionary<string, object>?>? ReadByType(string docType)
    {
        // Stays null when nothing matches, so callers get null rather than an empty list.
        List<IDictionary<string, object>?>? docDataList = null;
        var query =
        QueryBuilder.Select(SelectResult.All())
            .From(this.DbContext.Database.AsDataSource())
            .Where(Expression.Property("DocType").EqualTo(Expression.String(docType)));

        var results = query.Execute().ToList();

        if (results.Any())
        {
            docDataList = new List<IDictionary<string, object>?>();

            foreach (var result in results)
            {
                // SelectResult.All() nests each document's properties under one column, so index 0
                // holds the document body; the document id is not part of it.
                docDataList.Add(result.GetDictionary(0)?.ToDictionary());
            }
        }

        return docDataList;
    }
}
