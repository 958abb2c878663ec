/*
 * A second writable repository over the same read base: it converts entities and creates them in
 * the dictionary store, and can also return raw JSON text loaded through an injected
 * IJsonOperations reader. Create uses the same id check, conversion and exception translation as
 * Repository, but sets no creation time and takes its messages from the shared Constants.
 */
using Couchbase.Lite;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System.IO;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    public class RepositoryBase<T> : ReadRepository<T>, IRepositoryBase<T>
        where T : PersistentObject, new()
    {
        /// <summary>
        /// Used in the shown code only by GetAllObjects.
        /// </summary>
        private readonly IJsonOperations jsonReader;
             
        public RepositoryBase(ILogger logger,IDictionaryRepository dictionaryRepository,IJsonOperations jsonReader,
            IConverter<T> converter)
            : base(logger, dictionaryRepository, converter)
        {
            this.jsonReader = jsonReader;
        }

        public IEnumerable GetAll()
        {
            throw new NotImplementedException();
        }

        public T GetById(int id)
        {
            throw new NotImplementedException();
        }

        public void Create(T entity)
        {
            try
            {
                // A null entity or blank id is rejected here; the exception thrown is caught below
                // and wrapped unless it is a DataAccessMultipleIdException.
                if (string.IsNullOrWhiteSpace(entity?.Id))
                {
                    Logger.Error(Constants.ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(Constants.ArgumentIsNotAllowed);
                }
                // No CreatedOn stamp here; the entity is stored with whatever value it already
                // holds.
                DictionaryRepository.Create(entity.Id, Convert(entity));
            }
            catch (DataAccessMultipleIdException)
            {
                var message = "Cannot create the entity with id " + entity?.Id;
                Logger.Debug(message);
                // A duplicate id is rethrown unchanged; other failures are wrapped below.
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot create the entity with id " + entity?.Id;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception exception)
            {
                var message = $"An unknown Error occurred when creating {entity}";
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, exception);
            }
        }
        
        public void Delete(T entity)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            throw new NotImplementedException();
        }

        public void Update(T entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Public here, so callers can get the document dictionary directly; parse errors are
        /// rethrown and anything else is wrapped in DataAccessParseException.
        /// </summary>
        public IDictionary<string, object> Convert(T obj)
        {
            try
            {
                return Converter.ToDocumentDictionary(obj);
            }
            catch (DataAccessParseException)
            {
                Logger.Debug("Error when converting " + obj.Id);
                throw;
            }
            catch (Exception exception)
            {
                Logger.Fatal("Unknown Error when converting " + obj.Id);
                throw new DataAccessParseException(Constants.CannotConvertTheObject, exception);
            }
        }
        /// <summary>
        /// Passes the path straight to the reader and returns its text unchanged; no parsing or
        /// conversion to T happens here.
        /// </summary>
        public string GetAllObjects(string pathToJsonFile)
        {
            var jsonData = jsonReader.GetJsonData(pathToJsonFile);
            return jsonData;
        }
        

    }
}
