/*
 * Adds create, update and delete on top of the read repository, turning entities into document
 * dictionaries before passing them to the store. Each write checks the entity id, calls the
 * dictionary store keyed by that id, and translates failures. The store's duplicate-id and
 * not-found exceptions pass through unchanged; other data-access errors and unexpected exceptions
 * are logged and wrapped in DataAccessOperationFailedException. Create stamps the creation time
 * before conversion, while Update stores whatever the entity already holds.
 */
using Couchbase.Lite;
using System;
using System.Collections;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    public class Repository<T> : ReadRepository<T>, IRepository<T>
        where T : PersistentObject, new()
    {
        private const string ArgumentIsNotAllowed = "Argument is not allowed!";
        private const string CannotConvertTheObject = "Cannot convert the object.";

        /// <summary>
        /// Protected, so only a subclass can create an instance.
        /// </summary>
        protected Repository(ILogger logger,IDictionaryRepository dictionaryRepository,
            IConverter<T> converter)
            : base(logger, dictionaryRepository, converter)
        {

        }

        public void Create(T entity)
        {
            try
            {
                // The null-conditional makes a null entity fail the same check as a blank id
                // instead of throwing NullReferenceException; the exception thrown here is then
                // caught below and, unless it is a DataAccessMultipleIdException, wrapped in
                // DataAccessOperationFailedException.
                if (string.IsNullOrWhiteSpace(entity?.Id))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }
                // Set before conversion so the stored dictionary carries the timestamp; the
                // caller's entity keeps this value even if the store call then fails.
                entity.CreatedOn = DateTimeOffset.Now;
                DictionaryRepository.Create(entity.Id, Convert(entity));
            }
            catch (DataAccessMultipleIdException)
            {
                var message = "Cannot create the entity with id " + entity?.Id;
                Logger.Debug(message);
                // A duplicate id is rethrown unchanged so callers can react to it specifically.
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
                // This message uses the entity's ToString rather than its id.
                var message = $"An unknown Error occurred when creating {entity}";
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, exception);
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
                
                // Convert throws rather than returning null, so a conversion failure reaches the
                // handlers below and no partial update is sent.
                DictionaryRepository.Update(entity.Id, Convert(entity));
                 
            }
            catch (DataAccessNotFoundException)
            {
                Logger.Debug("Cannot update the entity with id " + entity?.Id);
                // A missing document is rethrown unchanged, matching Read and Delete.
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot update the entity with id " + entity?.Id;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception exception)
            {
                var message = "An unknown Error occurred when updating " + entity?.Id;
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, exception);
            }
            
        }

        

        public void Delete(T entity)
        {
            // Checked outside any try block, so a null entity reaches the caller as an unwrapped
            // DataAccessInvalidParameterException instead of a NullReferenceException from
            // entity.Id.
            if (entity == null)
            {
                throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
            }

            Delete(entity.Id);
        }

        public void Delete(string entityId)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(entityId))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                }
                DictionaryRepository.Delete(entityId);
            }
            catch (DataAccessNotFoundException)
            {
                Logger.Debug("Cannot delete the entity with id " + entityId);
                // Not-found passes through unchanged; other failures are wrapped below.
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot delete the entity with id " + entityId;
                Logger.Debug(message);
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception exception)
            {
                var message = "An unknown Error occurred when deleting " + entityId;
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, exception);
            }
        }
        
        /// <summary>
        /// Unlike the base class's private dictionary-to-object Convert, this direction never
        /// swallows errors: parse errors are rethrown, and anything else is wrapped in
        /// DataAccessParseException with the original as the inner exception.
        /// </summary>
        protected IDictionary<string, object> Convert(T obj)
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
                throw new DataAccessParseException(CannotConvertTheObject, exception);
            }
        }
        
    }
}
