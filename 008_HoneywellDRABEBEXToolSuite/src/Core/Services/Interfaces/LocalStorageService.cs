/*
 * Saves objects as JSON files under a per-user folder in LocalApplicationData and reads them back.
 * StoreData serializes and writes asynchronously, creating the parent directory when the path
 * passes character checks. ReadLocalData reads and deserializes while holding a Monitor lock on
 * AccessLockObject. Both methods log exceptions and swallow them: a failed write only logs, and a
 * failed read returns default(T).
 */
using System;
using Newtonsoft.Json;
using System.IO;
using System.Threading.Tasks;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    public class LocalStorageService : ILocalStorageService
    {
        private readonly string LocalStoragePath;
        /// <summary>
        /// Holds the raw text of the most recent read. It is assigned only while the lock is held.
        /// </summary>
        private string data;
        private readonly ILogger _logger;
        private readonly object AccessLockObject;
        public LocalStorageService(ILogger logger)
        {
            AccessLockObject = new object();
            // Callers pass a path relative to "<LocalAppData>/DRABEBEXToolSuite", for example "x.json".
            LocalStoragePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABEBEXToolSuite");
            _logger = logger;
        }

        public async Task StoreData<T>(T dataObj, String filepath)
        {
            // If filepath is rooted, Path.Combine discards the storage folder and uses filepath as
            // given.
            string fullPath = Path.Combine(LocalStoragePath, filepath);
            // The directory is created only when these character checks pass. The write below is
            // attempted either way.
            if (!String.IsNullOrEmpty(fullPath) &&
                fullPath.IndexOfAny(Path.GetInvalidPathChars()) < 0 &&
                Path.GetFileNameWithoutExtension(fullPath).IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
            {
                bool isDirectoryExists = System.IO.Directory.Exists(Path.GetDirectoryName(fullPath));
                if (!isDirectoryExists)
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
                }
            }
            try
            {
                var cache = JsonConvert.SerializeObject(dataObj);
                // Replaces any existing file with the new JSON.
                await File.WriteAllTextAsync(fullPath, cache);

            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while storing the customer data locally" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
        }

        public T ReadLocalData<T>(string filePath)
        {
            T dataObj = default(T);
            string fullPath = Path.Combine(LocalStoragePath, filePath);
            bool enteredSemaphore = false;
            try
            {
                // This overload sets enteredSemaphore only once the lock is actually taken, so
                // finally releases it only when it is held.
                System.Threading.Monitor.Enter(AccessLockObject, ref enteredSemaphore);
                data = File.ReadAllText(fullPath);
                // A missing file or invalid JSON is caught below, and dataObj stays default(T).
                dataObj = JsonConvert.DeserializeObject<T>(data);

            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while fetching locally stored customer data " + ex.Message + " StackTrace:" + ex.StackTrace);
            }
            finally
            {
                if (enteredSemaphore)
                {
                    System.Threading.Monitor.Exit(AccessLockObject);
                }
            }
            return dataObj;
        }
    }
}
