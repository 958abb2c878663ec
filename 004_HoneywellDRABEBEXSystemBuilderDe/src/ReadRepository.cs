/*
 * Reads entities of type T from a dictionary-based document store, turning each stored dictionary
 * into an object through the injected converter. Read fetches one document by reference and
 * translates store failures into data-access exceptions, but lets not-found pass through
 * unchanged. ReadAll and FindBy list the documents of a type, optionally filtered on the converted
 * objects. Documents that fail to convert are logged and skipped rather than stopping the listing.
 */
using Couchbase.Lite;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// T must be a PersistentObject with a parameterless constructor; subclasses reuse the
    /// protected logger, converter and store exposed below.
    /// </summary>
    public class ReadRepository<T> : IReadRepository<T>
        where T : PersistentObject, new()
    {
        private const string ArgumentIsNotAllowed = "Argument is not allowed!";

        protected ILogger Logger { get; }

        protected IConverter<T> Converter { get; }

        protected IDictionaryRepository DictionaryRepository { get; }

        public ReadRepository(ILogger logger, IDictionaryRepository dictionaryRepository,
            IConverter<T> converter)
        {
            Logger = logger;
            Converter = converter;
            DictionaryRepository = dictionaryRepository;
        }

        public virtual T Read(string reference)
        {
            try
            {
                
                // Null, empty or whitespace references are rejected before the store is touched;
                // the exception thrown here is caught by the handlers below, so the caller gets it
                // wrapped in DataAccessOperationFailedException unless it is a
                // DataAccessNotFoundException.
                if (string.IsNullOrWhiteSpace(reference))
                {
                    Logger.Error(ArgumentIsNotAllowed);
                    throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
                }
                return Converter.ToObject(DictionaryRepository.Read(reference));
            }
            catch (DataAccessNotFoundException)
            {
                var message = "Cannot read the entity with id " + reference;
                Logger.Debug(message);
                // Rethrown as-is so callers can tell a missing document apart from other failures,
                // which are wrapped below.
                throw;
            }
            catch (DataAccessException e)
            {
                var message = "Cannot read the entity with id " + reference;
                Logger.Debug(message);
                // Other data-access failures are wrapped, keeping the original as the inner
                // exception.
                throw new DataAccessOperationFailedException(message, e);
            }
            catch (Exception exception)
            {
                // Anything else, including an exception from the converter, is logged at Fatal
                // level and wrapped the same way.
                var message = "An unknown Error occurred when reading " + reference;
                Logger.Fatal(message);
                throw new DataAccessOperationFailedException(message, exception);
            }

        }
       
        public IEnumerable<T> ReadAll(string docType)
        {
            // A null filter makes FindBy match every document of docType.
            return FindBy(null, docType);
        }

        /// <summary>
        /// This is an iterator, so nothing, not even the store query, runs until the caller starts
        /// enumerating the result.
        /// </summary>
        public virtual IEnumerable<T> FindBy(System.Func<T, bool> filter, string docType)
        {
            // With no filter the store is asked to match everything; otherwise each raw dictionary
            // is converted inside the predicate so the caller's filter can test the typed object.
            var records = filter == null
                            ? DictionaryRepository.FindBy(obj => true, docType)
                            : DictionaryRepository.FindBy(dict =>
                                {
                                    try
                                    {
                                        var t = Convert(dict);
                                        // A document that converts to null never reaches the
                                        // filter and is excluded.
                                        return t != null && filter(t);
                                    }
                                    catch (DataAccessException e)
                                    {
                                        // Ignore the exceptions if a single/few records fail
                                        // We log the error here and continue with the remaining validation on the dictionary
                                        var message = $"Document cannot be converted {dict}: {e}";
                                        Logger.Error(message);
                                    }
                                    catch (Exception e)
                                    {
                                        // Ignore the exceptions if a single/few records fail
                                        // We log the error here and continue with the remaining validation on the dictionary
                                        var message = $"Document cannot be converted {dict}: {e}";
                                        Logger.Fatal(message);
                                    }

                        // Reached only after a conversion exception inside the predicate;
                        // returning false drops that one document.
                        return false;
                    }, docType);

            foreach (var dictionary in records)
            {
                // Matching documents are converted a second time here; null results are skipped,
                // so the sequence never yields null.
                var result = Convert(dictionary);
                if (result != null)
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Returns default(T), which is null because T is a class, on any conversion failure
        /// instead of throwing; parse errors are logged at Debug, other errors at Fatal.
        /// </summary>
        private T Convert(IDictionary<string, object> dict)
        {
            try
            {
                return Converter.ToObject(dict);
            }
            catch (DataAccessParseException)
            {
                Logger.Debug($"Error when converting {dict}");
            }
            catch (Exception e)
            {
                Logger.Fatal($"Unknown Error when converting {dict} Exception was {e}");
            }

            return default(T);
        }
    }
}
