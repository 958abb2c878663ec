namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
    using Logging;

    /// <summary>
    /// A class for consuming design tool specific queries on most recent calc file.
    /// </summary>
    /// <typeparam name="T">Result Object.</typeparam>
    public class DesignToolConfigRepository<T> : Repository<T>, IDesignToolConfigRepository<T>
       where T : DesignToolDBConfig, new()
    {
        /// <summary>
        /// These messages go both to the log and into the thrown exceptions.
        /// </summary>
        private const string ArgumentIsNotAllowed = "Argument is not allowed!";
        private const string InvalidParameter = "Invalid parameter!";
        private const string NotFound = "Referenced object is not in db!";
        private readonly IProjectView _projectView;
        private readonly IToolView _toolView;

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignToolConfigRepository{T}"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        /// <param name="dictionaryRepository">Dictionary.</param>
        /// <param name="converter">Dictionary Converter.</param>
        /// <param name="toolView">Tool View.</param>
        /// <param name="projectView">Project View.</param>
        public DesignToolConfigRepository(ILogger logger, IDictionaryRepository dictionaryRepository, IDesignToolConverter<T> converter, IToolView toolView, IProjectView projectView)
            : base(logger, dictionaryRepository, converter)
        {
            _projectView = projectView;
            _toolView = toolView;
        }

        /// <summary>
        /// Reads the unique tools by toolname.
        /// </summary>
        /// <param name="toolName">Name Of tools.</param>
        /// <returns>List of DesignTool.</returns>
        public IEnumerable<T> ReadByToolName(string toolName)
        {
            var result = new List<T>();
            if (string.IsNullOrWhiteSpace(toolName))
            {
                // The lineNumber values are fixed labels passed to the logger, not the lines of
                // this file.
                this.Logger.Error(InvalidParameter, lineNumber: 47);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            try
            {
                // Every failure while reading or converting is reported as not found, and the
                // original exception is dropped.
                foreach (var dict in _toolView.ReadByToolName(toolName))
                {
                    result.Add(this.Converter.ToObject(dict));
                }
            }
            catch (Exception)
            {
                throw new DataAccessOperationFailedException(NotFound);
            }

            return result;
        }

        /// <summary>
        /// This function is explicitly used to get specific property values from all calcs within a project given the tool name. This is a straight JSON approach and doesn't use Converter and model class.
        /// </summary>
        /// <param name="propertyName">Name of the property whose value needs to be fetched.</param>
        /// <param name="toolName">Tool Name.</param>
        /// <param name="projectId">Project Id.</param>
        /// <param name="calculationId">Calculation Id.</param>
        /// <returns>Collection of property values.</returns>
        public IEnumerable<object> ReadSpecificPropertyValues(string propertyName, string toolName, string projectId, string calculationId)
        {
            // Stays null when the view returns no rows, so callers must handle null as well as an
            // empty list.
            IEnumerable<object> result = null;
            if (string.IsNullOrWhiteSpace(propertyName) || string.IsNullOrWhiteSpace(toolName))
            {
                this.Logger.Error(InvalidParameter, lineNumber: 76);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            try
            {
                // projectId and calculationId are not validated here and go to the view as given.
                var list = _toolView.GetToolCalcutionConfigByToolAndProject(toolName, projectId, calculationId);
                if (list.Any())
                {
                    // Rows without the property are skipped, so the result can be shorter than the
                    // number of calcs.
                    result = list
                        .Where(item => item.ContainsKey(propertyName))
                        .Select(item => item[propertyName])
                        .ToList();
                }

                return result;
            }
            catch (Exception)
            {
                throw new DataAccessOperationFailedException(NotFound);
            }
        }

        /// <summary>
        /// Reads all the product with respect to given project id.
        /// </summary>
        /// <param name="projectId">Project Id.</param>
        /// <returns>List of Product.</returns>
        public IEnumerable<IDictionary<string, object>> ReadByProjectId(string projectId)
        {
            if (string.IsNullOrWhiteSpace(projectId))
            {
                this.Logger.Error(InvalidParameter, lineNumber: 107);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            try
            {
                // Only a failure thrown by the call itself is wrapped; a lazily evaluated sequence
                // would fail later, outside this try.
                return _projectView.ReadByProjectId(projectId);
            }
            catch (Exception)
            {
                throw new DataAccessOperationFailedException(NotFound);
            }
        }

        /// <summary>
        /// Reads all the product with respect to given project id and tool name..
        /// </summary>
        /// <param name="projectId">Project Id.</param>
        /// <param name="toolName">tool name.</param>
        /// <returns>List of dictionary of string and objects.</returns>
        public IEnumerable<IDictionary<string, object>> ReadByToolAndProject(string projectId, string toolName)
        {
            if (string.IsNullOrWhiteSpace(projectId) || string.IsNullOrWhiteSpace(toolName))
            {
                this.Logger.Error(InvalidParameter, lineNumber: 127);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            // No try/catch here, unlike the other reads, so view exceptions reach the caller
            // unwrapped.
            return _toolView.GetToolCalcutionConfigByTool(toolName, projectId);
        }

        /// <summary>
        /// Reads the specified reference.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <returns>The resulting object.</returns>
        public override T Read(string reference)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(reference))
                {
                    this.Logger.Error(ArgumentIsNotAllowed, lineNumber: 144);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }

                IDictionary<string, object> dictionary = this.DictionaryRepository.Read(reference);
                return Converter.ToObject(dictionary);
            }
            catch (DataAccessNotFoundException)
            {
                var errorMessage = "Cannot read the entity with id " + reference;
                this.Logger.Debug(errorMessage, lineNumber: 154);
                throw;
            }
            catch (DataAccessException e)
            {
                var errorMessage = "Cannot read the entity with id " + reference;
                this.Logger.Debug(errorMessage, lineNumber: 160);
                throw new DataAccessOperationFailedException(errorMessage, e);
            }
            catch (Exception e)
            {
                var errorMessage = "An unknown Error occurred when reading " + reference;
                this.Logger.Fatal(errorMessage, lineNumber: 166);
                throw new DataAccessOperationFailedException(errorMessage, e);
            }
        }
    }
}
