/*
 * Finds the stored documents whose top-level ProjectId property equals a given string and returns
 * each whole document as a dictionary. Unlike the Entity.Id lookup, this match is on a root
 * property. Blank input throws before any query is built, and query failures are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Couchbase.Lite;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views
{
    /// <summary>
    /// Project reads by project identifier.
    /// </summary>
    /// <seealso cref="Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.BaseView" />
    /// <seealso cref="Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces.IProjectView" />
    public class ProjectView : BaseView, IProjectView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="dbContext">The database context.</param>
        public ProjectView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
        {
        }

        /// <summary>
        /// Reads the by project identifier.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns></returns>
        public IEnumerable<IDictionary<string, object>> ReadByProjectId(string projectId)
        {
            // The return below is reached only after the list is created, because any exception
            // leaves the method through the rethrow.
            List<IDictionary<string, object>>? records = null;

            if (string.IsNullOrWhiteSpace(projectId))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                using (var query = QueryBuilder.Select(SelectResult.All())
                                            .From(this.DbContext.Database.AsDataSource())
                                            .Where(Expression.Property("ProjectId").EqualTo(Expression.String(projectId))))
                {
                    // Created before execution so that a project with no documents yields an empty
                    // list rather than null.
                    records = new List<IDictionary<string, object>>();
                    var listResults = query.Execute().ToList();
                    // With no matching rows the loop is skipped and the empty list is returned.
                    if (listResults != null && listResults.Any())
                    {
                        foreach (var row in listResults)
                        {
                            // Column 0 holds the full document selected by SelectResult.All().
                            records.Add(row.GetDictionary(0).ToDictionary());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, then rethrown with throw; so callers keep the original
                // stack trace.
                Logger.Fatal("Unexpected error '" + ex.Message + "' when read query was called.", 55, "ReadByProjectId");
                throw;
            }

            // The list was filled inside the using block, before the query was disposed.
            return records;
        }
    }
}
