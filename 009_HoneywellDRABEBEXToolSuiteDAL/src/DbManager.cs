/*
 * Lazily created singleton holding the database folder and the currently open Couchbase Lite
 * database. The constructor points DbDirectory at a folder under local application data, and the
 * setter creates that folder. CreateDatabase opens the database there and stores it as CurrentDb,
 * which AllOpenDatabases reads, so CurrentDb must be set first.
 */
using System;
using System.IO;
using Couchbase.Lite;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class DbManager
{
    private static DbManager _instance;

    private string _dbPath;

    private DbManager()
    {
        this.DbDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuiteDB");
    }


    public static DbManager SharedInstance => _instance ?? (_instance = new DbManager());

    public string DbDirectory
    {
        get => _dbPath;
        set
        {
            this._dbPath = value;

            // An empty path skips directory creation.
            if (this._dbPath.Length > 0)
            {
                Directory.CreateDirectory(this._dbPath);
            }
        }
    }

    public DatabaseWrapper CurrentDb { get; set; }

    public DatabaseWrapper CreateDatabase(string name)
    {
        CurrentDb = new DatabaseWrapper(new Database(Constants.DatabaseName,
            new DatabaseConfiguration {Directory = this.DbDirectory}));

        return CurrentDb;
    }

    public Database AllOpenDatabases()
    {
        return CurrentDb.Database;
    }
}
