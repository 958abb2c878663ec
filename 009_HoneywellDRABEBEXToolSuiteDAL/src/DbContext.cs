/*
 * Opens the application's Couchbase Lite database in the manager's directory and wraps it. During
 * construction it also sets that wrapper as the manager's current database and makes sure the
 * lookup index exists.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    using global::Couchbase.Lite.Query;

    public class DbContext : IDbContext
    {
        private readonly DatabaseWrapper _database;
        private bool isDisposed;
        private DbManager Manager { get; }
        private const string AllViewName = "AllId";
        
        public DbContext(DbManager manager)
        {
            Manager = manager;
            var directory = Manager.DbDirectory;
            _database = new DatabaseWrapper(new global::Couchbase.Lite.Database(Constants.DatabaseName, new global::Couchbase.Lite.DatabaseConfiguration{Directory = directory}));
            if (manager != null)
            {
                manager.CurrentDb = _database;
            }
            
            SetupIndexes();

        }

        private void SetupIndexes()
        {
            var indexAll = IndexBuilder.ValueIndex(
                ValueIndexItem.Property("DocType"),
                ValueIndexItem.Property(Constants.Id)
            );

            // CreateIndex skips names that already exist, so building a context over an already
            // indexed database does not recreate AllId.
            Database.CreateIndex(AllViewName, indexAll);
        }

        public IDatabaseWrapper Database => _database;


        public void Dispose()
        {
            Dispose(true);
        }
        
        ~DbContext()
        {
            Dispose(false);
        }

        protected virtual void Dispose( bool disposing )
        {
            // Repeated calls return here. The finalizer passes false, so it only marks the context
            // disposed and leaves the wrapper untouched.
            if(isDisposed) { return; }
            
            if ( disposing )
            {
                _database.Dispose();
            }
            
            isDisposed = true;
        }
    }
}
