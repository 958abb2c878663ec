/*
 * Stores PersistentObject entities as document dictionaries. Each write checks the id, sets
 * timestamps, converts the entity with the converter and passes the dictionary to the dictionary
 * repository under the entity's id. Create, Update and Delete handle errors the same way: the
 * expected storage failure of each operation is logged at debug level and rethrown unchanged.
 * Other data-access failures become DataAccessOperationFailedException, and anything else is
 * logged as fatal and wrapped the same way.
 */
using System;
using System.Collections.Generic;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.DAL;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Repositories
{
    public class Repository<T> : 
    ReadRepository<T>, IRepository<T> where T : PersistentObject, new()
    {
        private const string ArgumentIsNotAllowed = "Argument is not allowed!";
        private const string CannotConvertTheObject = "Cannot convert the object.";

        protected Repository(ILogger logger, IDictionaryRepository dictionaryRepository, IConverter<T> converter)
            : base(logger, dictionaryRepository, converter)
        {
        }

        public void Create(T entity)
        {
            try
            {
                // Rejects a null entity, a null id and blank ids such as "  ". The exception is
                // thrown inside the try, so it passes through the catch blocks below rather than
                // going straight to the caller.
                if (string.IsNullOrWhiteSpace(entity?.Id))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }

                // Two separate local-offset clock reads, so CreateOn and LastUpdate can differ
                // slightly; a converter derived from PersistentObjectConverter then replaces
                // LastUpdate with its helper's UTC time.
                entity.CreateOn = DateTimeOffset.Now;
                entity.LastUpdate = DateTimeOffset.Now;
                dictionaryRepository.Create(entity.Id, Convert(entity));
            }
            catch (DataAccessMultipleIdException)
            {
                // A duplicate id is passed on unchanged, so callers can tell it apart from other
                // failures.
                var message = "Cannot create the entity with id " + entity?.Id;
                Logger.Debug(message);
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot create the entity with id " + entity?.Id;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception e)
            {
                // Interpolates the entity itself, so the message shows its ToString output rather
                // than its id.
                var message = $"An unknown Error occurred when creating {entity}";
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, e);
            }
        }

        public void Update(T entity)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(entity?.Id))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }

                // Only LastUpdate is refreshed; CreateOn is sent as the entity currently holds it.
                entity.LastUpdate = DateTimeOffset.Now;
                dictionaryRepository.Update(entity.Id, Convert(entity));
            }
            catch (DataAccessNotFoundException)
            {
                Logger.Debug("Cannot update the entity with id " + entity?.Id);
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot update the entity with id " + entity?.Id;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception e)
            {
                var message = "An unknown Error occurred when updating " + entity?.Id;
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, e);
            }
        }

        public void Delete(T entity)
        {
            // Unlike Delete(string), this check is outside any try, so a null entity throws
            // DataAccessInvalidParameterException directly and is not logged.
            if (entity == null)
            {
                throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
            }

            this.Delete(entity.Id);
        }

        public void Delete(string entityId)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(entityId))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }

                dictionaryRepository.Delete(entityId);
            }
            catch (DataAccessNotFoundException)
            {
                Logger.Debug("Cannot delete the entity with id " + entityId);
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot delete the entity with id " + entityId;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception e)
            {
                var message = "An unknown Error occurred when deleting " + entityId;
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, e);
            }
        }

        /// <summary>
        /// Every exception leaving this method is a DataAccessParseException: those from the
        /// converter are rethrown after a debug log, and all others are wrapped.
        /// </summary>
        protected IDictionary<string,object> Convert(T obj)
        {
            try
            {
                return Converter.ToDocumentDictionary(obj);
            }
            catch (DataAccessParseException)
            {
                this.Logger.Debug("Error when converting " + obj?.Id);
                throw;
            }
            catch (Exception e)
            {
                this.Logger.Fatal("Unknown Error when converting " + obj?.Id);
                throw new DataAccessParseException(CannotConvertTheObject,e);
            }
        }
    }
}
