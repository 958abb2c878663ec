/*
 * Queries the document database by tool name and project to return either whole documents or the
 * calculation-configuration entries they hold. ReadByToolName matches the root ToolName property
 * and returns each matching document as a dictionary. The two configuration readers select only
 * the column named by Constants.ToolCalcutionConfig, expect it to hold an array, and flatten the
 * dictionaries from every matching row into one list; one of them also requires Entity.Id to equal
 * a calculation id. Each method checks only toolName for blank input, runs its query inside a
 * using block, and logs then rethrows any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Couchbase.Lite;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views
{
    /// <summary>
    /// Tool reads by tool name.
    /// </summary>
    public class ToolView : BaseView, IToolView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="dbContext">The database context.</param>
        public ToolView(ILogger logger, IDbContext dbContext) : base(logger, dbContext)
        {
        }

        /// <summary>
        /// Reads the by tool name.
        /// </summary>
        /// <param name="toolName">The tool name.</param>
        /// <returns></returns>
        public IEnumerable<IDictionary<string, object>> ReadByToolName(string toolName)
        {
            List<IDictionary<string, object>>? records = null;

            if (string.IsNullOrWhiteSpace(toolName))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                using (var query = QueryBuilder.Select(SelectResult.All())
                                            .From(this.DbContext.Database.AsDataSource())
                                            .Where(Expression.Property("ToolName").EqualTo(Expression.String(toolName))))
                {
                    // Created before execution, so a tool with no documents returns an empty list
                    // rather than null.
                    records = new List<IDictionary<string, object>>();
                    var listResults = query.Execute().ToList();
                    if (listResults != null && listResults.Any())
                    {
                        foreach (var row in listResults)
                        {
                            // Index 0 is the whole document produced by SelectResult.All().
                            records.Add(row.GetDictionary(0).ToDictionary());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown with throw; so the caller sees the original exception.
                Logger.Fatal("Unexpected error '" + ex.Message + "' when read query was called.", 50, "ReadByToolName");
                throw;
            }
            
            // Reached only after the list was created; any exception has already left the method.
            return records;
        }

        /// <summary>
        /// Gets the tool calcution configuration by tool and project.
        /// </summary>
        /// <param name="toolName">Name of the tool.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <param name="calculationId">The calculation identifier.</param>
        /// <returns></returns>
        public IEnumerable<IDictionary<string, object>> GetToolCalcutionConfigByToolAndProject(string toolName,string projectId, string calculationId)
        {
            List<IDictionary<string, object>>? records = null;

            // Only toolName is checked; projectId and calculationId go into the filter as given.
            if (string.IsNullOrWhiteSpace(toolName))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                // Selects a single column instead of the whole document, so each row carries just
                // the configuration value. All three conditions are joined with And, so a row must
                // match tool, project and Entity.Id together.
                using (var query = QueryBuilder.Select(SelectResult.Expression(Expression.Property(Constants.ToolCalcutionConfig).From("Entity")))
                                            .From(this.DbContext.Database.AsDataSource())
                                            .Where(Expression.Property("ToolName").EqualTo(Expression.String(toolName)).And(Expression.Property("ProjectId").EqualTo(Expression.String(projectId))).And(Expression.Property("Entity.Id").EqualTo(Expression.String(calculationId)))))

                {
                    records = new List<IDictionary<string, object>>();
                    // The result set is enumerated inside the using block, before the query is
                    // disposed.
                    var listResults = query.Execute();
                    if (listResults != null)
                    {
                        foreach (var row in listResults.AsEnumerable())
                        {
                            // GetArray returns null when the column holds no array, and such rows
                            // are skipped.
                            var array = row?.GetArray(0);

                            if (array != null)
                            {
                                for (int i = 0; i < array.Count; i++)
                                {
                                    // Every array element becomes its own record: two matching
                                    // rows holding three entries each give six dictionaries. The !
                                    // assumes each element is a dictionary; if one is not,
                                    // ToDictionary fails and the catch below logs and rethrows.
                                    records.Add(array.GetDictionary(i)!.ToDictionary());
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Same log-then-rethrow handling as ReadByToolName.
                Logger.Fatal("Unexpected error '" + ex.Message + "' when read query was called.", 96, "GetToolCalcutionConfigByToolAndProject");
                throw;
            }
            // Empty when no row matched or no row held an array.
            return records;
        }

        /// <summary>
        /// Gets the tool calcution configuration.
        /// </summary>
        /// <param name="toolName">Name of the tool.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <returns></returns>
        public IEnumerable<IDictionary<string, object>> GetToolCalcutionConfigByTool(string toolName, string projectId)
        {
            List<IDictionary<string, object>>? records = null;

            if (string.IsNullOrWhiteSpace(toolName))
            {
                throw new DataAccessInvalidParameterException();
            }

            try
            {
                // Same as the method above minus the Entity.Id condition, so configuration entries
                // from every document matching the tool and project are merged into one list.
                using (var query = QueryBuilder.Select(SelectResult.Expression(Expression.Property(Constants.ToolCalcutionConfig).From("Entity")))
                                            .From(this.DbContext.Database.AsDataSource())
                                            .Where(Expression.Property("ToolName").EqualTo(Expression.String(toolName)).And(Expression.Property("ProjectId").EqualTo(Expression.String(projectId)))))

                {
                    records = new List<IDictionary<string, object>>();
                    var listResults = query.Execute();
                    if (listResults != null)
                    {
                        foreach (var row in listResults.AsEnumerable())
                        {
                            // Rows whose column is not an array contribute nothing.
                            var array = row?.GetArray(0);

                            if (array != null)
                            {
                                for (int i = 0; i < array.Count; i++)
                                {
                                    // Entries from one array keep their array order.
                                    records.Add(array.GetDictionary(i)!.ToDictionary());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal("Unexpected error '" + ex.Message + "' when read query was called.", 140, "GetToolCalcutionConfigByTool");
                throw;
            }
            // An empty list, not null, when the tool and project match nothing.
            return records;
        }
    }
}
