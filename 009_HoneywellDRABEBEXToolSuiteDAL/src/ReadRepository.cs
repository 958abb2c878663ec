/*
 * Reads typed entities by turning the dictionaries from IDictionaryRepository into T through
 * IConverter<T>. Read maps one id to one entity and translates lower-level errors into data-access
 * exceptions. The other readers stream or pick documents by document type, converting each one
 * through the private Convert helper. Convert logs failures and returns null instead of throwing,
 * so FindBy and FindFirstOrNothing treat documents that fail to convert as non-matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class ReadRepository<T> : IReadRepository<T> where T : PersistentObject, new()
{
    private const string ArgumentIsNotAllowed = "Argument is not allowed!";

    protected ILogger Logger { get; }

    protected IConverter<T> Converter { get; }

    protected IDictionaryRepository dictionaryRepository { get; }

    /// <summary>
    /// Protected, so instances exist only through subclasses.
    /// </summary>
    protected ReadRepository(ILogger logger, IDictionaryRepository dictionaryRepository, IConverter<T> converter)
    {
        this.Logger = logger;
        this.Converter = converter;
        this.dictionaryRepository = dictionaryRepository;
    }

    public T Read(string reference)
    {
        try
        {
            // The check sits inside the try, so the exception thrown here passes through the catch
            // clauses below instead of leaving the method directly.
            if (string.IsNullOrWhiteSpace(reference))
            {
                Logger.Error(ArgumentIsNotAllowed);
                throw new DataAccessInvalidParameterException(ArgumentIsNotAllowed);
            }

            return this.Converter.ToObject(dictionaryRepository.Read(reference));
        }
        catch (DataAccessNotFoundException)
        {
            string message = "Cannot read the entity with id " + reference;
            Logger.Debug(message);
            throw;
        }
        catch (DataAccessException exception)
        {
            string message = "Cannot read the entity with id " + reference;
            Logger.Debug(message);
            throw new DataAccessOperationFailedException(message, exception);
        }
        catch (Exception e)
        {
            string message = "An unknown Error occurred when reading " + reference;
            Logger.Fatal(message);
            throw new DataAccessOperationFailedException(message, e);
        }
    }

    public virtual IEnumerable<T> ReadAll(string userOid)
    {
        // Searches documents of type T, keeping those whose UserOid
        // matches.
        return FindBy(a => a.UserOid == userOid, typeof(T).Name);
    }

    public virtual IEnumerable<T> ReadByType(string type)
    {
        var readByType = dictionaryRepository.ReadByType(type);
        foreach (var dict in readByType)
        {
            // Unlike FindBy, a document that fails conversion is yielded here as null.
            yield return Convert(dict);
        }
    }

    public virtual IEnumerable<T> FindBy(Func<T, bool> filter, string DocType)
    {
        // A null filter keeps every document of DocType. Otherwise each dictionary is converted
        // inside the predicate and dropped when conversion fails or the filter rejects it.
        var dicts = filter == null
            ? dictionaryRepository.FindBy(obj => true, DocType)
            : dictionaryRepository.FindBy(dict =>
            {
                try
                {
                    var converted = Convert(dict);
                    return converted != null && filter(converted);
                }
                catch (DataAccessException e)
                {
                    var message = $"Document cannot be converted {dict}: {e}";
                    Logger.Error(message);
                }
                catch (Exception e)
                {
                    var message = $"Document cannot be converted {dict}: {e}";
                    Logger.Fatal(message);
                }

                return false;
            }, DocType);
        foreach (var dict in dicts)
        {
            // Kept documents are converted a second time here, because the predicate only returns
            // a bool.
            var converted = Convert(dict);
            // after we filter by map, we ignore empty entities.
            if (converted != null)
            {
                yield return converted;
            }
        }
    }

    public virtual T FindFirstOrNothing(Func<T, bool> filter)
    {
        var documents = filter == null
            ? dictionaryRepository.FindBy(obj => true, typeof(T).Name)
            : dictionaryRepository.FindBy(dict =>
            {
                try
                {
                    // Only documents whose Entity dictionary has a $$type entry can match; one
                    // without it falls through to return false. A missing or non-dictionary Entity
                    // throws, is caught below and is also rejected. Contains compares against the
                    // full type name, so for T named Project in namespace N the entry must include
                    // N.Project.
                    if ((dict["Entity"] as IDictionary<string, object>).TryGetValue("$$type",
                            out object isType))
                    {
                        if (!isType.ToString().Contains(typeof(T).ToString()))
                        {
                            return false;
                        }

                        var converted = Convert(dict);
                        return converted != null && filter(converted);
                    }
                }

                catch (DataAccessException e)
                {
                    var message = $"Document cannot be converted {dict}: {e}";
                    Logger.Error(message);
                }
                catch (Exception e)
                {
                    var message = $"Document cannot be converted {dict}: {e}";
                    Logger.Fatal(message);
                }

                return false;
            }, typeof(T).Name);
        // When nothing matches, the result is default, which is null because T is constrained to a
        // class.
        return documents.Any() ? Convert(documents.First()) : default;
    }

    private T Convert(IDictionary<string, object> dict)
    {
        // Parse errors are logged at debug level and anything else at fatal. Both cases return
        // null, so one bad document does not stop an enumeration.
        try
        {
            return this.Converter.ToObject(dict);
        }
        catch (DataAccessParseException)
        {
            Logger.Debug($"Error when converting {dict}");
        }
        catch (Exception e)
        {
            Logger.Fatal($"Unknown Error when converting {dict} Exception was {e}");
        }

        return default;
    }
}
