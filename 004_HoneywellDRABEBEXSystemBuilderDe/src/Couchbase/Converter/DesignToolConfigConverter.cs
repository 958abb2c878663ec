using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Extensions;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Converter
{
    public class DesignToolConfigConverter<T> : IDesignToolConverter<T> where T : DesignToolDBConfig, new()
    {
        private readonly ILogger _logger;

        protected const string FailedToDictionary = "Cannot convert object to dictionary.";
        /// <summary>
        /// An instance field rather than a const because the message embeds the full name of the
        /// closed generic type T.
        /// </summary>
        protected readonly string _failedToObject = $"Cannot convert dictionary to {typeof(T).FullName}.";

        public DesignToolConfigConverter(ILogger logger)
        {
            _logger = logger;
        }

        public IDictionary<string, object> ToDocumentDictionary(T source)
        {
            // The argument checks sit inside the try, so their ArgumentNullExceptions reach the
            // handler below and callers see a DataAccessParseException instead.
            try
            {
                if (source == null)
                {
                    _logger.Error("Parameter must not be Null source!");
                    throw new ArgumentNullException(nameof(source));
                }
                if (string.IsNullOrEmpty(source.ProjectId))
                {
                    string message = "Project Id cannot be empty!";
                    _logger.Error(message);
                    throw new ArgumentNullException(message);
                }
                if (string.IsNullOrEmpty(source.Id))
                {
                    string message = "Id cannot be empty!";
                    _logger.Error(message);
                    throw new ArgumentNullException(message);
                }
                // Changes the caller's object before conversion, so LastUpdate stays changed even
                // if the dictionary conversion later fails.
                source.LastUpdate = DateTimeOffset.UtcNow;
                // DocType is always the design tool constant, whatever the entity holds;
                // ProjectId, ToolName and Id are copied out to the document's top level.
                CbPersistentObject<T> persistentObject = new CbPersistentObject<T>
                {
                    ProjectId = source.ProjectId,
                    ToolName = source.ToolName,
                    EntityId = source.Id,
                    DocType = Constants.DesignToolDocType,
                    Entity = source
                };
                return ToDictionary(persistentObject);
            }
            catch (DataAccessException value)
            {
                _logger.Debug(FailedToDictionary);
                throw new DataAccessParseException(FailedToDictionary, value);
            }
            catch(ArgumentNullException ex)
            {
                // The checks above log before throwing, so this handler only wraps.
                throw new DataAccessParseException(FailedToDictionary, ex);
            }
            catch (Exception value2)
            {
                _logger.Fatal("An unknown Error occurred! Cannot convert object to dictionary.");
                throw new DataAccessParseException("An unknown Error occurred! Cannot convert object to dictionary.", value2);
            }
        }

        public T ToObject(IDictionary<string, object> source)
        {
            try
            {
                if (source == null)
                {
                    _logger.Error("Parameter must not be Null source!");
                    throw new ArgumentNullException(nameof(source));
                }
                // The envelope fields are dropped; only the embedded entity is returned.
                return DeserializeObject(source).Entity;
            }
            catch (DataAccessParseException)
            {
                // Rethrown as is, so an already wrapped parse error isn't wrapped again by the
                // handlers below.
                throw;
            }
            catch (DataAccessException value)
            {
                _logger.Debug(_failedToObject);
                throw new DataAccessParseException(_failedToObject, value);
            }
            catch (ArgumentNullException ex)
            {
                throw new DataAccessParseException(_failedToObject, ex);
            }
            catch (Exception value2)
            {
                string text = "An unknown Error occurred! " + _failedToObject;
                _logger.Fatal(text);
                throw new DataAccessParseException(text, value2);
            }
        }

        protected virtual IDictionary<string, object> ToDictionary(CbPersistentObject<T> entity)
        {
            return entity.ToDictionary();
        }

        /// <summary>
        /// The default path serializes the dictionary to JSON and back, parsing dates as
        /// DateTimeOffset and normalizing them to UTC.
        /// </summary>
        protected virtual CbPersistentObject<T> DeserializeObject(IDictionary<string, object> dictionary)
        {
            return dictionary.ToObject<CbPersistentObject<T>>();
        }
    }
}
