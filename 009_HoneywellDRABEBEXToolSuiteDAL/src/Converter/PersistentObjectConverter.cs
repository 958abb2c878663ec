using System;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.DAL.Extensions;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Converter
{
    public abstract class PersistentObjectConverter<T> : IConverter<T> 
        where T : PersistentObject, new() 
    {
        protected readonly IIdView _idView;
        protected readonly IDateTimeHelper _dateTimeHelper;
        protected ILogger Logger { get; }
        /// <summary>
        /// Set per closed generic type, so the message carries the full namespace-qualified name of
        /// T.
        /// </summary>
        protected readonly string _failedToObject = "Cannot convert dictionary to " + typeof(T).FullName + ".";
        protected const string NotFound = "Referenced parent object is not in db!";
        protected const string NoSchemaversion = "No SchemaVersion";
        protected const string SchemaversionInvalid = "Cannot parse SchemaVersion";
        protected const string UnknownSchemaVersion = "Unknown SchemaVersion";
        protected const string FailedToDictionary = "Cannot convert object to dictionary.";
        protected PersistentObjectConverter(ILogger logger, IIdView idView, IDateTimeHelper dateTimeHelper)
        {
            _idView = idView;
            _dateTimeHelper = dateTimeHelper;
            this.Logger = logger;
        }

        /// <summary>
        /// A parse exception from DeserializeObject is rethrown unchanged so it is not wrapped
        /// twice; other data-access errors, the null-argument error and unexpected exceptions are
        /// each wrapped with the conversion message.
        /// </summary>
        public T ToObject(IDictionary<string, object> source)
        {
            try
            {
                if (source == null)
                {
                    Logger.Error("Parameter must not be Null source!");
                    // Thrown inside the try, so the caller receives DataAccessParseException,
                    // never ArgumentNullException; it is logged here, and the matching catch below
                    // does not log again.
                    throw new ArgumentNullException(nameof(source));
                }

                return DeserializeObject(source).Entity;
            }
            catch (DataAccessParseException)
            {
                throw;
            }
            catch (DataAccessException e)
            {
                Logger.Debug(_failedToObject);
                throw new DataAccessParseException(_failedToObject, e);
            }
            catch (ArgumentNullException e)
            {
                throw new DataAccessParseException(_failedToObject, e);
            }
            catch (Exception e)
            {
                var message = "An unknown Error occurred! " + _failedToObject;
                Logger.Fatal(message);
                throw new DataAccessParseException(message, e);
            }
        }


        public virtual IDictionary<string, object> ToDocumentDictionary(T source)
        {
            try
            {
                if (source == null)
                {
                    Logger.Error("Parameter must not be Null source!");
                    throw new ArgumentNullException(nameof(source));
                }
                // Changes the caller's entity, so LastUpdate keeps the new time even when the
                // conversion below fails.
                source.LastUpdate = _dateTimeHelper.UtcNow();
                // DocType is the short type name, e.g. "Project" for a T named Project in any
                // namespace, while the failure messages use the full name.
                var parentDocument = new CbPersistentObject<T>
                {
                    DocType = typeof(T).Name,
                    EntityId = source.Id,
                    Entity = source
                };
                // Resolves to the envelope overload below, because its parameter type matches
                // exactly.
                return ToDictionary(parentDocument);
            }
            catch (DataAccessException e)
            {
                Logger.Debug(FailedToDictionary);
                throw new DataAccessParseException(FailedToDictionary, e);
            }
            catch (ArgumentNullException e)
            {
                throw new DataAccessParseException(FailedToDictionary, e);
            }
            catch (Exception e)
            {
                Logger.Fatal("An unknown Error occurred! " + FailedToDictionary);
                throw new DataAccessParseException("An unknown Error occurred! " + FailedToDictionary, e);
            }
        }
        protected virtual IDictionary<string, object> ToDictionary(CbPersistentObject<T> entity)
        {
            return entity.ToDictionary();
        }

        protected virtual CbPersistentObject<T> DeserializeObject(IDictionary<string, object> dictionary)
        {
            return dictionary.ToObject<CbPersistentObject<T>>();
        }

        protected virtual IDictionary<string, object> ToDictionary(PersistentObject entity)
        {
            return entity.ToDictionary();
        }
    }
}
