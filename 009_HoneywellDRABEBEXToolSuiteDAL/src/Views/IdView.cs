/*
 * Reads persistent objects by id: QueryAncestors builds an ancestor chain from one object's
 * DocType and stored ancestor array, and ReadQuery returns every document whose EntityId matches.
 * Results are copied into lists before each query is disposed.
 */
using Couchbase.Lite;
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.ToolSuite.DAL.Extensions;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Views
{
    /// <summary>
    /// View of all PersistentObjects by id
    /// </summary>
    public class IdView : BaseView, IIdView
    {
        public IdView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
        {
        }

        /// <summary>
        /// Queries the ancestors of a persistent object.
        /// </summary>
        /// <param name="firstAncestorId">The first ancestor id.</param>
        /// <returns>The queried ancestors</returns>
        public IEnumerable<Ancestor> QueryAncestors(string firstAncestorId)
        {
            var ancestors = new List<Ancestor>();
            // A blank id yields an empty list without touching the database.
            if (String.IsNullOrWhiteSpace(firstAncestorId))
            {
                return ancestors;
            }

            using (var query = QueryBuilder
                .Select(SelectResult.Expression(Expression.Property("DocType")), SelectResult.Expression(Expression.Property(Constants.Ancestors)))
                .From(DbContext.Database.AsDataSource())
                .Where(Expression.Property(Constants.Id).EqualTo(Expression.String(firstAncestorId))))
            {
                var queryResults = query.Execute();
                // Single throws InvalidOperationException when no document or several documents
                // carry this id, so the id must be present and unique.
                var persistent = queryResults.Single();
                // The object itself comes first; for example, id "a" with DocType "Project" and
                // two stored ancestors gives three entries, "a" and then the two in stored order.
                ancestors.Add(new Ancestor
                {
                    DocType = persistent.GetString("DocType"),
                    Id = firstAncestorId
                });
                ancestors.AddRange(persistent.GetArray(Constants.Ancestors).Cast<DictionaryObject>().Select(ancestor => ((Dictionary<string, object>)ancestor.ToDictionary()).ToObject<Ancestor>()));
            }

            return ancestors;
        }
        /// <summary>
        /// Return a list of entities with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <exception cref="DataAccessInvalidParameterException">Exception thrown if the id is invalid.</exception>
        public IEnumerable<IDictionary<string, object>>  ReadQuery(string id)
        {
            // Checked before the try, so this case is not logged as fatal.
            if (String.IsNullOrWhiteSpace(id))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                using (var query = QueryBuilder
                    .Select(SelectResult.All())
                    .From(DbContext.Database.AsDataSource())
                    .Where(Expression.Property("EntityId").EqualTo(Expression.String(id))))
                {
                    var queryResults = query.Execute();
                    // Column 0 is the whole document; ToList materializes rows before disposal. No
                    // match gives an empty list, and a shared EntityId gives several entries.
                    return queryResults.Select(row => row.GetDictionary(0).ToDictionary()).ToList();
                }
            }
            catch (Exception e)
            {
                // Any failure is logged, then rethrown with a bare throw so the original stack
                // trace is kept.
                Logger.Fatal("Unexpected error '" + e.Message + "' when read query was called.", 91, nameof(ReadQuery));
                throw;
            }
        }


    }
}
