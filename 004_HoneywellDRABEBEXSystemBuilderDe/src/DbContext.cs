/*
 * Opens the Couchbase Lite database named by the DatabaseName constant inside the manager's
 * directory and wraps it. It then publishes the wrapper on the manager as CurrentDb and creates a
 * value index on the Id property. Database exposes the wrapper, and Dispose disposes it. With a
 * null manager, the constructor opens nothing and leaves Manager and _database unset.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Couchbase.Lite.Query;
using System;
using Database=Couchbase.Lite.Database;
using static Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Constants;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Database manager handlers with views.
    /// </summary>
    public class DbContext : IDbContext, IDisposable
    {     
        #region Constructors and members
        private readonly DatabaseWrapper _database;
        private const string AllViewName = "AllId";

        private DbManager Manager { get; }

        public DbContext(DbManager manager)
        {            
            if (manager != null)
            {
                Manager = manager;
                string dbDirectory = Manager.DbDirectory;
                _database = new DatabaseWrapper(new Database(DatabaseName, new global::Couchbase.Lite.DatabaseConfiguration()
                {
                   Directory = dbDirectory,
                }));  
                manager.CurrentDb = _database;               
                // This must run after _database is assigned, because SetupIndexes reaches the
                // database through the Database property, which returns _database.
                SetupIndexes();
            }
        }

        private void SetupIndexes()
        {
            IValueIndex idIndex = IndexBuilder.ValueIndex(ValueIndexItem.Property("Id"));
            Database.CreateIndex(AllViewName, idIndex);            
        }
        #endregion

        #region IDatabaseContext Members

        public IDatabaseWrapper Database => _database;

        #region IDisposable Members

        public void Dispose()
        {
            _database.Dispose();
        }
        #endregion
        #endregion
    }
}
