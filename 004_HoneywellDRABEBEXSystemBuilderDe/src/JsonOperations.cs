/*
 * Reads and writes JSON text files, keeping an in-memory cache of file text keyed by path.
 * GetJsonData returns the cached text while the cache entry is newer than the file's last write
 * time. Otherwise it rereads the file and re-caches it with the current UTC time.
 * WriteJsonDataToFile serializes an object, writes it and evicts that path from the cache. Both
 * methods take the same lock object, so reads and writes on one instance never overlap.
 * GetAppDataFilePath maps a relative path into the local application data folder, creating the
 * folder and an empty JSON array file when they are missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    public class JsonOperations : IJsonOperations
    {
        #region Private Properties
        /// <summary>
        /// A shared field; its value is copied to a local while the lock is held, and that copy is
        /// returned.
        /// </summary>
        private string? data;
        private ILogger? _logger;
        /// <summary>
        /// This maps each cached path to the UTC time its text was read. It is paired key-for-key
        /// with DictionaryWithSyncedData.
        /// </summary>
        public Dictionary<string, DateTime> DictionaryWithSyncTimestamps;
        private Dictionary<string, string> DictionaryWithSyncedData;
        private object AccessLockObject;  
        #endregion

        public JsonOperations(ILogger logger)
        {
            _logger = logger;
            DictionaryWithSyncTimestamps = new Dictionary<string, DateTime>();
            DictionaryWithSyncedData = new Dictionary<string, string>();
            AccessLockObject = new object();
        }

        public string? GetJsonData(string fileLocation)
        {
            bool isFileTimestampIsLatest = false;
            string? result = null;

            CommonHelper.CheckFilePath(fileLocation);

            bool acquiredLock = false;
            try
            {
                Monitor.Enter(this.AccessLockObject, ref acquiredLock);
                DateTime fileLastWriteTime = File.GetLastWriteTimeUtc(fileLocation);

                if (DictionaryWithSyncTimestamps.ContainsKey(fileLocation))
                {
                    DateTime? existingSynctime = DictionaryWithSyncTimestamps[fileLocation];
                    // The comparison is strict. If the text was cached at 10:00:05 and the file
                    // was last written at 10:00:00, the cache is used. If the file is changed at
                    // 10:01:00, it is reread. Equal times also cause a reread.
                    if (existingSynctime != null && existingSynctime > fileLastWriteTime)
                    {
                        data = DictionaryWithSyncedData[fileLocation];
                        isFileTimestampIsLatest = true;
                    }
                }

                if (!isFileTimestampIsLatest)
                {
                    data = File.ReadAllText(fileLocation);
                    // Both entries are removed before Add, because Dictionary.Add throws on an
                    // existing key.
                    DictionaryWithSyncTimestamps.Remove(fileLocation);
                    DictionaryWithSyncedData.Remove(fileLocation);
                    // Stores the read time; a write through WriteJsonDataToFile drops the entry.
                    DictionaryWithSyncTimestamps.Add(fileLocation, DateTime.UtcNow);
                    DictionaryWithSyncedData.Add(fileLocation, data);
                }
                result = data;
            }
            finally
            {
                if (acquiredLock)
                {
                    Monitor.Exit(this.AccessLockObject);
                }
            }

            return result;
        }
        public void WriteJsonDataToFile<T>(string filePath, T dataObj)
        {
            // Path.Combine returns filePath unchanged when it is rooted, such as the full path
            // from GetAppDataFilePath. The evicted key then equals the key GetJsonData cached
            // under, while a relative path is resolved against the application base directory.
            var completeFilePath = Path.Combine(AppContext.BaseDirectory, filePath);
            // The directory is created only when the combined path is non-empty, has no invalid
            // path or file-name characters and its directory does not yet exist.
            if (!string.IsNullOrEmpty(completeFilePath) && completeFilePath.IndexOfAny(Path.GetInvalidPathChars()) < 0 &&
                Path.GetFileNameWithoutExtension(completeFilePath).IndexOfAny(Path.GetInvalidFileNameChars()) < 0 &&
                !Directory.Exists(Path.GetDirectoryName(completeFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(completeFilePath));
            }

            bool acquiredLock = false;
            try
            {
                Monitor.Enter(this.AccessLockObject, ref acquiredLock);
                var dataStringToWrite = JsonConvert.SerializeObject(dataObj);
                // Written under the same lock, so GetJsonData never reads a half-written file from
                // this instance; the cached text of the path is dropped, so the next read goes to the file.
                File.WriteAllText(completeFilePath, dataStringToWrite);
                DictionaryWithSyncTimestamps.Remove(completeFilePath);
                DictionaryWithSyncedData.Remove(completeFilePath);
            }
            finally
            {
                if (acquiredLock)
                {
                    Monitor.Exit(this.AccessLockObject);
                }
            }            
        }

        public string? GetAppDataFilePath(string path)
        {
            try
            {
                // Plain concatenation, so the path must start with a separator, for example
                // "/DesignTools/X.json".
                FileInfo fileToCreate = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create) + path);
                if (!Directory.Exists(fileToCreate.DirectoryName))
                {
                    Directory.CreateDirectory(fileToCreate.DirectoryName!);
                }
                if (!fileToCreate.Exists)
                {
                    // Create a file to write to.
                    using (FileStream fs = File.Create(fileToCreate.FullName))
                    {
                        using StreamWriter writer = new StreamWriter(fs);
                        // Serializing an empty object array writes "[]", so callers that
                        // deserialize a fresh file into a list get an empty list.
                        new JsonSerializer().Serialize(writer, new object[] { });
                    }
                }
                return fileToCreate.FullName;
            }
            catch (Exception e)
            {
                // On any failure the error is logged and execution falls through to return the
                // input path unchanged, so callers receive the relative form.
                _logger!.Error($"Error:{e.Message} -Stack Trace {e.StackTrace}");
            }
            return path;
        }
    }
}
