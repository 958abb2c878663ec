using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Extensions;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Generic type to provide the dictionary <=> object conversion for <see cref="PersistentObject"/> inherited classes.
    /// </summary>
    /// <typeparam name="T">Expected domain entity.</typeparam>
    public class PersistentObjectConverter<T> : IConverter<T> where T : PersistentObject, new()
    {
        #region Ctor
        private ILogger Logger { get; }

        public PersistentObjectConverter(ILogger logger)
        {
            Logger = logger;
        }
        #endregion

        #region Members
        /// <summary>
        /// This is built once per instance from T's full name. For a type Foo in namespace N it
        /// reads "Cannot convert dictionary to N.Foo.".
        /// </summary>
        protected readonly string _failedToObject = $"Cannot convert dictionary to {typeof(T).FullName}.";
        protected const string FailedToDictionary = "Cannot convert object to dictionary.";
        #endregion

        #region Methods
        /// <summary>
        /// Converts the <see cref="IDictionary{TKey,TValue}"/> to the domain entity.
        /// </summary>
        /// <param name="source">Document data needs to be parsed.</param>
        /// <returns>T</returns>
        public virtual T ToObject(IDictionary<string, object> source)
        {
            try
            {
                if (source == null)
                {
                    Logger.Error("Parameter must not be Null source!");
                    throw new ArgumentNullException(nameof(source));
                }

                // Only the wrapped Entity is returned, and the stored DocType is not checked
                // against T here.
                return DeserializeObject(source).Entity;
            }
            catch (DataAccessParseException)
            {
                throw;
            }
            catch (DataAccessException dae)
            {
                Logger.Debug(_failedToObject);
                throw new DataAccessParseException(_failedToObject, dae);
            }
            catch (ArgumentNullException ane)
            {
                throw new DataAccessParseException(_failedToObject, ane);
            }
            catch (Exception ex)
            {
                var message = "An unknown Error occurred! " + _failedToObject;
                Logger.Fatal(message);
                throw new DataAccessParseException(message, ex);
            }
        }

        /// <summary>
        /// Converts the domain entity to <see cref="IDictionary{TKey,TValue}"/>.
        /// </summary>
        /// <param name="source">Domain entity needs to be converted.</param>
        /// <returns></returns>
        public virtual IDictionary<string, object> ToDocumentDictionary(T source)
        {
            try
            {
                if (source == null)
                {
                    Logger.Error("Parameter must not be Null source!");
                    throw new ArgumentNullException(nameof(source));
                }

                // The timestamp is set on the caller's own object, so it stays changed even if the
                // conversion below fails.
                source.LastUpdate = DateTimeOffset.UtcNow;
                // DocType uses the simple type name without its namespace, unlike the error
                // messages, which use the full name.
                var entity = new CbPersistentObject<T>
                {
                    DocType = typeof(T).Name,
                    Entity = source
                };

                return ToDictionary(entity);
            }
            catch (DataAccessException dae)
            {
                Logger.Debug(FailedToDictionary);
                throw new DataAccessParseException(FailedToDictionary, dae);
            }
            catch (ArgumentNullException ane)
            {
                throw new DataAccessParseException(FailedToDictionary, ane);
            }
            catch (Exception ex)
            {
                Logger.Fatal("An unknown Error occurred! Cannot convert object to dictionary.");
                throw new DataAccessParseException("An unknown Error occurred! Cannot convert object to dictionary.", ex);
            }
        }
        #endregion

        /// <summary>
        /// Subclasses can override this to change how the wrapper becomes a document. The base
        /// version delegates to a ToDictionary extension on the wrapper.
        /// </summary>
        protected virtual IDictionary<string, object> ToDictionary(CbPersistentObject<T> entity)
        {
            return entity.ToDictionary();
        }

        /// <summary>
        /// This is the reverse hook used by ToObject. Exceptions thrown here are mapped to
        /// DataAccessParseException by the caller.
        /// </summary>
        protected virtual CbPersistentObject<T> DeserializeObject(IDictionary<string, object> dictionary)
        {
            return dictionary.ToObject<CbPersistentObject<T>>();
        }
    }
}
