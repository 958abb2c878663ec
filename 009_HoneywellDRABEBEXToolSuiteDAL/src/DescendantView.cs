/*
 * Builds Couchbase Lite queries for the descendants of a document, meaning every document whose
 * Ancestors array holds an entry with a matching Id. It also runs some of these queries to return
 * a count or the newest update time. GenerateQuery supplies the shared filter as an IWhere, so
 * GetLastUpdate can still append an ordering. Failures in the executed queries are logged as fatal
 * and turned into 0 or null.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    using global::Couchbase.Lite.Query;
    using Honeywell.DRABEBEX.ToolSuite.DAL.Views;
    using Honeywell.DRABEBEX.ToolSuite.Logging;

    public class DescendantView : BaseView, IDescendantView
    {
        /// <summary>
        /// Ancestor names each element of the Ancestors array during ANY ... SATISFIES, and
        /// AncestorId reads that element's Id; for example, Ancestors [{Id:"a"},{Id:"b"}] matches
        /// id "b".
        /// </summary>
        private static readonly IVariableExpression Ancestor = ArrayExpression.Variable("Ancestor");
        private static readonly IVariableExpression AncestorId = ArrayExpression.Variable("Ancestor.Id");

        public DescendantView(ILogger logger, IDbContext dbContext) : base(logger, dbContext) { }

        public IQuery GetDescendantsQuery(string id)
        {
            return GenerateQuery(id);
        }

        public IQuery GetDescendantsByTypeQuery(string id, string docType)
        {
            // Unlike GenerateQuery, this selects the full content alongside the id and also
            // requires DocType to equal docType.
            var idSelect = SelectResult.Expression(Meta.ID);
            var contentSelect = SelectResult.All();
            var query = QueryBuilder.Select(idSelect,
                                       contentSelect)
                                    .From(DbContext.Database.AsDataSource())
                                     .Where(ArrayExpression.Any(Ancestor)
                                                           .In(Expression.Property(Constants.Ancestors))
                                                           .Satisfies(AncestorId.EqualTo(Expression.String(id))).And(Expression.Property("DocType").EqualTo(Expression.String(docType))));
            return query;
        }

        public uint GetCount(string id, string docType)
        {
            try
            {
                var select = SelectResult.Expression(Meta.ID);
                var query = QueryBuilder.Select(select)
                                        .From(DbContext.Database.AsDataSource())
                                        .Where(ArrayExpression.Any(Ancestor)
                                                              .In(Expression.Property(Constants.Ancestors)).Satisfies(
                                                                   AncestorId.EqualTo(
                                                                       Expression.String(id))).And(Expression.Property("DocType").EqualTo(Expression.String(docType))));

                // All matching ids are fetched and counted in memory; a result of 0 can mean
                // either no descendants or a caught failure.
                return (uint)(query.Execute().AllResults().Count);
            }
            catch (Exception ex)
            {
                Logger.Fatal($"Cannot count all {docType} of {id}, Exception was: {ex}");
                return 0;
            }
        }
        
        public DateTimeOffset? GetLastUpdate(string id)
        {
            try
            {
                // Sorting descending on the entity update time puts the newest descendant first,
                // so only the first row is read.
                var descendants = GenerateQuery(id).OrderBy(Ordering.Property(Constants.EntityLastUpdate).Descending()).Execute().ToList();
                DateTime? descendant = descendants.FirstOrDefault()?.GetDate(Constants.LastUpdate).UtcDateTime;
                // The null check covers an empty result; UtcDateTime has Utc kind, so the rebuilt
                // offset is zero.
                return descendant == null ? null : new DateTimeOffset(descendant.GetValueOrDefault());
            } 
            catch (Exception ex)
            {
                Logger.Fatal($"Cannot Get LastUpdate of {id}, Exception was: {ex}");
                return null;
            }
        }

        private IWhere GenerateQuery(string id)
        {
            var idSelect = SelectResult.Expression(Meta.ID);
            var lastupdate = SelectResult.Expression(Expression.Property(Constants.EntityLastUpdate));
            var query = QueryBuilder.Select(idSelect, lastupdate).From(DbContext.Database.AsDataSource()).Where(ArrayExpression.Any(Ancestor).In(Expression.Property(Constants.Ancestors)).Satisfies(AncestorId.EqualTo(Expression.String(id))));
            return query;
        }

    }
}
