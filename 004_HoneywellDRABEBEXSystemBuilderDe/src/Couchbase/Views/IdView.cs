/*
 * Finds the stored documents whose nested Entity.Id property equals a given string and returns
 * each whole document as a plain dictionary. The query runs against the database exposed by the
 * DbContext given to the base class, and any failure is logged before it propagates.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Couchbase.Lite;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views
{
    public class IdView : BaseView, IIdView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IdView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="dbContext">The database context.</param>
        public IdView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
        {
        }

        /// <summary>
        /// Reads the by query.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public IEnumerable<IDictionary<string, object>> ReadQuery(string id)
        {
            // Null, empty or whitespace-only ids are refused before any query is built.
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                // SelectResult.All() puts the whole document into one column, which is why each
                // row is read at index 0 below.
                using (var query = QueryBuilder.Select(SelectResult.All())
                                            .From(this.DbContext.Database.AsDataSource())
                                            .Where(Expression.Property("Entity.Id").EqualTo(Expression.String(id))))
                {
                    // Both ToList calls run inside the using block, so every row is read before
                    // the query is disposed.
                    var records = query.Execute().ToList().Select(row => row.GetDictionary(0).ToDictionary()).ToList();
                    return records;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown with throw; so callers still get the
                // original exception and stack trace.
                Logger.Fatal("Unexpected error '" + ex.Message + "' when read query was called.", 55, "ReadQuery");
                throw;
            }
        }
    }
}
