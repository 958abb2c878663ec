namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
    using Newtonsoft.Json;

    /// <inheritdoc />
    public class PanelAndDeviceJsonRepository : IPanelAndDeviceRepository
    {
        /// <summary>
        /// Static caches keyed by file path, shared by all instances and guarded by
        /// AccessLockObject.
        /// </summary>
        private static readonly Dictionary<string, DateTime> DictionaryWithSyncTimestamps = new Dictionary<string, DateTime>();
        private static readonly Dictionary<string, JsonDataStructure> DictionaryWithSyncedData = new Dictionary<string, JsonDataStructure>();

        private static readonly object AccessLockObject = new object();

        private JsonDataStructure data;

        /// <summary>
        /// Gets or sets the path to the .Json file.
        /// </summary>
        internal string PathToJsonFile { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelAndDeviceJsonRepository()
        {
            PathToJsonFile = FilePathConstants.PanelAndDeviceDataJson;
        }

        private void EnsureInitialization()
        {
            var forceReload = false;
            // With a single argument Path.Combine returns the path unchanged, so relative paths
            // resolve against the working directory.
            var fullPath = Path.Combine(this.PathToJsonFile);

            // The existence check runs outside the lock, so the file can still vanish before it is
            // read.
            if (!File.Exists(fullPath))
            {
                throw new ArgumentException("Json file " + fullPath + " not found");
            }

            var lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(AccessLockObject, ref lockTaken);
                var lastModified = File.GetLastWriteTimeUtc(fullPath);

                if (DictionaryWithSyncTimestamps.ContainsKey(fullPath))
                {
                    DateTime? value = DictionaryWithSyncTimestamps[fullPath];
                    // The cache is reused only when it was loaded after the file's last write; a
                    // newer file triggers a reload.
                    if (value != null && value > lastModified)
                    {
                        this.data = DictionaryWithSyncedData[fullPath];
                        // Despite its name, true here means the cached data was used and the
                        // reload is skipped.
                        forceReload = true;
                    }
                }

                if (!forceReload)
                {
                    // Timestamps are taken with UtcNow after parsing, so a write made during
                    // parsing can still look older than the cache.
                    this.data = JsonConvert.DeserializeObject<JsonDataStructure>(File.ReadAllText(fullPath));
                    DictionaryWithSyncTimestamps.Remove(fullPath);
                    DictionaryWithSyncedData.Remove(fullPath);
                    // Remove before Add keeps exactly one entry per path.
                    DictionaryWithSyncTimestamps.Add(fullPath, DateTime.UtcNow);
                    DictionaryWithSyncedData.Add(fullPath, this.data);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(AccessLockObject);
                }
            }
        }

        /// <inheritdoc />
        public T[] GetAllObjects<T>()
        {
            this.EnsureInitialization();
            if (this.data != null)
            {
                // Matches on the simple type name only, so another type with one of these names
                // also hits a case, and the 'as' cast then yields null.
                var typeName = typeof(T).Name;
                switch (typeName)
                {
                    case "PanelModuleElectricalData":
                        if (this.data.PanelModules != null)
                        {
                            return this.data.PanelModules as T[];
                        }

                        break;
                    case "CableType":
                        if (this.data.Cables != null)
                        {
                            return this.data.Cables as T[];
                        }

                        break;
                    case "LoopDeviceElectricalData":
                        if (this.data.Devices != null)
                        {
                            return this.data.Devices as T[];
                        }

                        break;
                    case "PanelElectricalBasics":
                        if (this.data.Panels != null)
                        {
                            return this.data.Panels as T[];
                        }

                        break;
                    case "BatteryType":
                        if (this.data.Batteries != null)
                        {
                            return this.data.Batteries as T[];
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Cannot provide you with objects of type " + typeof(T).Name + " since it is unknown to me");
                }
            }

            // Also returned when the matching array is null; unknown types throw only once the
            // data is loaded.
            return Array.Empty<T>();
        }

        /// <inheritdoc />
        public ValidationSettings GetValidationSettings()
        {
            this.EnsureInitialization();
            if (this.data != null)
            {
                return this.data.ValidationSettings;
            }

            return null;
        }

        /// <inheritdoc />
        public DefaultConfigSettings GetDefaultConfigSettings()
        {
            this.EnsureInitialization();
            if (this.data != null)
            {
                return this.data.DefaultConfigSettings;
            }

            return null;
        }
    }
}
