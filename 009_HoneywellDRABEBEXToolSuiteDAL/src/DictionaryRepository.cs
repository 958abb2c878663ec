/*
 * Stores and queries documents as string-keyed dictionaries in the database behind IDbContext, and
 * reports errors through the logger and typed data-access exceptions. Lookups by id go through
 * idView and lookups by document type through idByTypeView. Deletes also remove the rows that
 * descendantView returns for the id. Create, Update and Delete validate input and check existence
 * through ExistsInDb before touching the database. They wrap database errors in
 * DataAccessOperationFailedException, keeping the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class DictionaryRepository : IDictionaryRepository
{
    private const string NotFound = "Referenced object is not in db!";

    private const string MultipleEntities = "Multiple entities with same Id!";

    private const string InvalidParameter = "Invalid parameter!";

    private readonly IDbContext dbContext;

    private readonly ILogger logger;

    private readonly IIdView idView;

    private readonly IIdByTypeView idByTypeView;

    private readonly IDescendantView descendantView;

    public DictionaryRepository(IDbContext dbContext, ILogger logger, IIdView idView, IIdByTypeView idByTypeView,
        IDescendantView descendantView)
    {
        this.logger = logger;
        this.idView = idView;
        this.idByTypeView = idByTypeView;
        this.descendantView = descendantView;
        this.dbContext = dbContext;
    }

    public void Create(string id, IDictionary<string, object> entity)
    {
        // Whitespace ids and null or empty dictionaries are rejected before any query runs.
        if (string.IsNullOrWhiteSpace(id) || entity == null || !entity.Any())
        {
            logger.Error(InvalidParameter);
            throw new DataAccessInvalidParameterException(InvalidParameter);
        }

        // Any existing match blocks creation, including one of several duplicates.
        if (ExistsInDb(id, out _))
        {
            string message = "Another entity with " + id + " already exists!";
            logger.Error(message);
            throw new DataAccessMultipleIdException(message);
        }

        try
        {
            dbContext.Database.Create(id, entity);
        }
        catch (Exception e)
        {
            logger.Fatal("Cannot create the document");
            throw new DataAccessOperationFailedException("Cannot create the document", e);
        }
    }

    public IDictionary<string, object> Read(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            logger.Error(InvalidParameter);
            throw new DataAccessInvalidParameterException(InvalidParameter);
        }

        IEnumerable<IDictionary<string, object>> result = null;
        try
        {
            result = idView.ReadQuery(id);
            // Single returns the only match and throws on zero or several. The catch tells the
            // cases apart: two matches leave result non-empty and give the multiple-id error,
            // while no match gives not found.
            return result.Single();
        }
        catch (Exception)
        {
            if (result != null && result.Any())
            {
                logger.Error(MultipleEntities);
                throw new DataAccessMultipleIdException(MultipleEntities);
            }

            logger.Warn(NotFound);
            throw new DataAccessNotFoundException(NotFound);
        }
    }

    public IEnumerable<IDictionary<string, object>> ReadByType(string type)
    {
        // Because this is an iterator, the check and the view query run only when enumeration
        // starts, not at the call.
        CheckIfEmpty(type);

        // ToList reads every row of the type before the first one is yielded.
        foreach (var document in idByTypeView.ReadIdByType(type).ToList())
        {
            yield return document;
        }
    }

    private static void CheckIfEmpty(string type)
    {
        if (string.IsNullOrEmpty(type))
        {
            throw new ArgumentNullException(nameof(type));
        }
    }


    public IEnumerable<IDictionary<string, object>> FindBy(Func<IDictionary<string, object>, bool> filter,
        string DocType)
    {
        // As in ReadByType, a null filter throws ArgumentNullException only once enumeration
        // starts.
        CheckIfNull(filter);

        foreach (var document in idByTypeView.ReadIdByType(DocType).ToList())
        {
            if (filter != null)
            {
                if (filter(document))
                {
                    yield return document;
                }
            }
        }
    }

    private static void CheckIfNull(Func<IDictionary<string, object>, bool> filter)
    {
        if (filter == null)
        {
            throw new ArgumentNullException(nameof(filter));
        }
    }

    public void Update(string id, IDictionary<string, object> entity)
    {
        if (string.IsNullOrWhiteSpace(id) || entity == null || !entity.Any())
        {
            logger.Error(InvalidParameter);
            throw new DataAccessInvalidParameterException(InvalidParameter);
        }

        // Update requires the id to exist already, so a missing id raises not found instead of
        // creating the document.
        if (!ExistsInDb(id, out var document))
        {
            logger.Warn(NotFound);
            throw new DataAccessNotFoundException(NotFound);
        }

        try
        {
            dbContext.Database.Update(id, entity);
        }
        catch (Exception e)
        {
            logger.Fatal("Cannot update the document");
            throw new DataAccessOperationFailedException("Cannot update the document", e);
        }
    }

    public void Delete(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            logger.Error(InvalidParameter);
            throw new DataAccessInvalidParameterException(InvalidParameter);
        }

        if (!ExistsInDb(id, out _))
        {
            logger.Warn(NotFound);
            throw new DataAccessNotFoundException(NotFound);
        }

        try
        {
            // Descendants are deleted first. If that step throws, the exception is wrapped below
            // and the document itself is not deleted.
            DeleteDescendants(id);
            dbContext.Database.Delete(id);
        }
        catch (Exception e)
        {
            logger.Fatal("Cannot delete the document");
            throw new DataAccessOperationFailedException("Cannot delete the document", e);
        }
    }

    private bool ExistsInDb(string id, out IDictionary<string, object> doc)
    {
        // FirstOrDefault treats one match and several matches alike as present.
        doc = idView.ReadQuery(id).FirstOrDefault();
        return doc != null;
    }

    private void DeleteDescendants(string id)
    {
        try
        {
            // InBatch groups all descendant deletions into one database batch.
            dbContext.Database.InBatch(() =>
            {
                var query = descendantView.GetDescendantsQuery(id);
                var results = query.Execute();
                foreach (Result item in results)
                {
                    // Each result row is expected to carry the document id in a column named id.
                    dbContext.Database.Delete(item["id"].String);
                }
            });
        }
        catch (Exception e)
        {
            logger.Fatal($"Cannot delete all Descendants. Error: {e}");
            // Rethrows unchanged so that Delete wraps it as an operation failure.
            throw;
        }
    }
}
