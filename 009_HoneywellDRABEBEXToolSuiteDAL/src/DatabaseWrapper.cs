/*
 * Routes document creation, lookup, replacement, deletion and indexing to the default collection
 * of one Couchbase Lite database, and exposes that database as a query source. The wrapper owns
 * the database, so disposing the wrapper disposes it.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    using global::Couchbase.Lite;
    using global::Couchbase.Lite.Query;
    using Exceptions;
    using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;

    public class DatabaseWrapper : IDatabaseWrapper
    {
        public DatabaseWrapper(Database db)
        {
            // A null database is rejected at construction, so every member can use Database
            // without a null check.
            Database = db ?? throw new DataAccessInvalidParameterException(nameof(db));
        }

        public Database Database { get; }

        public void CreateIndex(string name, IIndex id)
        {
            // The index name is checked first, so repeated setup calls do nothing; an existing
            // index with this name is kept even if its definition differs from id.
            if (Database.GetDefaultCollection().GetIndexes().Contains(name))
            {
                return;
            }

            Database.GetDefaultCollection().CreateIndex(name, id);
        }

        public void Create(string docId, IDictionary<string, object> data)
        {
            var doc = new MutableDocument(docId, data);
            Database.GetDefaultCollection().Save(doc);
        }

        public void Update(string docId, IDictionary<string, object> data)
        {
            // Delete throws when docId is absent, so Update fails before Create runs rather than
            // inserting a new document.
            Delete(docId);
            Create(docId, data);
        }

        public void Delete(string docId)
        {
            var doc = Database.GetDefaultCollection().GetDocument(docId)?.ToMutable();
            Database.GetDefaultCollection().Delete(doc ?? throw new DataAccessInvalidParameterException());
        }

        public IDictionary<string, object> GetDocument(string docId)
        {
            return (Dictionary<string, object>)Database.GetDefaultCollection().GetDocument(docId)?.ToDictionary();
        }

        public void InBatch(Action action)
        {
            Database.InBatch(action);
        }

        public IDataSourceAs AsDataSource()
        {
            return DataSource.Database(Database);
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose( bool disposing )
        {
            if ( disposing )
            {
                Database?.Dispose();
            }
        }

        public MutableDocument CreateDocument()
        {
            // No id is given, so Couchbase Lite generates one; the saved document is returned so
            // callers can read that id.
            var doc = new MutableDocument(new PersistentObject().ToDictionary());
            Database.GetDefaultCollection().Save(doc);
            return doc;
        }
    }
}
