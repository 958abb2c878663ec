/*
 * Tracks the directory where the local database lives and the currently open database wrapper.
 */
using System;
using System.IO;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase
{
    public class DbManager
    {
        private static DbManager _instance;
        private string _dbPath;
        private DbManager()
        {
            // The shared instance uses a DRABEBEXToolSuiteDB folder under local application data;
            // the public constructor accepts any path instead.
            DbDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuiteDB");
        }

        public DbManager(string path)
        {
            DbDirectory = path;
        }

        public DatabaseWrapper CurrentDb { get; set; }

        public static DbManager SharedInstance => _instance ?? (_instance = new DbManager());

        /// <summary>
        /// Directory where Database with Data will be created.
        /// </summary>
        public string DbDirectory
        {
            get
            {
                return _dbPath;
            }
            set
            {
                _dbPath = value;
                // The setter creates a missing directory at once; a zero-length path skips
                // creation, and a null path throws on Length.
                if (_dbPath.Length > 0 && !Directory.Exists(_dbPath))
                {
                    Directory.CreateDirectory(_dbPath);
                }
            }
        }
    }
}
