/*
 * Wraps a Couchbase Lite database and works on documents in its default collection: it creates,
 * reads, replaces and deletes them by id, adds named indexes, runs actions in batches, and exposes
 * the database as a query data source. The wrapper owns the database: disposing the wrapper also
 * disposes the database.
 */
using Couchbase.Lite;
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;

public class DatabaseWrapper : IDatabaseWrapper, IDisposable
{
    public DatabaseWrapper(Database db)
    {
        // Null is rejected here, so the other members can use Database without checking for null.
        Database = db ?? throw new DataAccessInvalidParameterException(nameof(db));
    }

    /// <summary>The database</summary>
    public Database Database { get; }

    public void CreateIndex(string name, IIndex id)
    {
        // Existing names are skipped, so repeated calls are harmless, but an existing index with a
        // different definition is kept unchanged.
        if (this.Database.GetDefaultCollection().GetIndexes().Contains(name)) return;
        this.Database.GetDefaultCollection().CreateIndex(name,id);
    }

    public void Create(string docId, IDictionary<string, object?> data)
    {
        var docData = new MutableDocument(docId, data);
        this.Database.GetDefaultCollection().Save(docData);
    }
    public void Update(string docId, IDictionary<string, object?> data)
    {
        var docData = new MutableDocument(docId, data);

        // The stored document is deleted and a new one is saved with only the given data, so
        // properties missing from data are dropped. If no document exists, this behaves like
        // Create.
        var document = this.Database.GetDefaultCollection().GetDocument(docId)?.ToMutable();
        if (document != null)
        {
            this.Database.GetDefaultCollection().Delete(document);
        }

        this.Database.GetDefaultCollection().Save(docData);
    }

    public void Delete(string docId)
    {
        var document = this.Database.GetDefaultCollection().GetDocument(docId)?.ToMutable();
        // A missing id raises DataAccessInvalidParameterException instead of passing null to
        // Delete.
        this.Database.GetDefaultCollection().Delete(document ?? throw new DataAccessInvalidParameterException());
    }

    public IDictionary<string, object?> GetDocument(string docId)
    {
        // Returns null when no document has this id.
        return this.Database.GetDefaultCollection().GetDocument(docId)?.ToDictionary();
    }
    public void InBatch(Action action)
    {
        this.Database.InBatch(action);
    }

    public IDataSourceAs AsDataSource()
    {
        return DataSource.Database(this.Database);
    }

    #region Disposable Methods

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Only the managed path disposes the database.
        if (disposing)
            Database?.Dispose();
    }

    #endregion
    public MutableDocument CreateDocument()
    {
        // No id is given, so Couchbase generates one; the new document starts with a new
        // PersistentObject's properties.
        var docData = new MutableDocument(new PersistentObject().ToDictionary());
        this.Database.Save(docData);
        return docData;
    }
}
