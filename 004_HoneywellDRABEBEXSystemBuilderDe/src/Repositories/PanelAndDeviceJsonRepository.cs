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

    /// <summary>
    /// The json data structure.
    /// </summary>
    internal class JsonDataStructure
    {
        /// <summary>
        /// The panels data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.PanelElectricalBasics[] Panels;

        /// <summary>
        /// The devices data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.LoopDeviceElectricalData[] Devices;

        /// <summary>
        /// The cables data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.CableType[] Cables;

        /// <summary>
        /// The batteries data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.BatteryType[] Batteries;

        /// <summary>
        /// The panel modules data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.PanelModuleElectricalData[] PanelModules;

        /// <summary>
        /// The validation settings.
        /// </summary>
        public ValidationSettings ValidationSettings;

        /// <summary>
        /// The default config settings.
        /// </summary>
        public DefaultConfigSettings DefaultConfigSettings;
    }

    /// <summary>
    /// The validation settings.
    /// </summary>
    public class ValidationSettings
    {
        /// <summary>
        /// Gets or sets the min number of CPU modules.
        /// </summary>
        public int MinNumberOfCpuModules { get; set; }

        /// <summary>
        /// Gets or sets the max number of CPU modules.
        /// </summary>
        public int MaxNumberOfCpuModules { get; set; }

        /// <summary>
        /// Gets or sets the CPU module identifier.
        /// </summary>
        public string CpuModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the HMI identifier.
        /// </summary>
        public string HmiIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the 6-slot back plane identifier.
        /// </summary>
        public string SixSlotBackPlaneIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the 2-slot back plane identifier.
        /// </summary>
        public string TwoSlotBackPlaneIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the loop module identifier.
        /// </summary>
        public string LoopModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the device minimum voltage.
        /// </summary>
        public float DeviceMinVoltage { get; set; }

        /// <summary>
        /// Gets or sets the single LED current.
        /// </summary>
        public float SingleLedCurrent { get; set; }

        /// <summary>
        /// Gets or sets the OPAL protocol loop duty factor.
        /// </summary>
        public float OpalProtocolLoopDutyFactor { get; set; }

        /// <summary>
        /// Gets or sets the Clip protocol loop duty factor.
        /// </summary>
        public float ClipProtocolLoopDutyFactor { get; set; }

        /// <summary>
        /// Gets or sets the maximum panel module current available.
        /// </summary>
        public float MaxPanelModulesCurrentAvailable { get; set; }

        /// <summary>
        /// Gets or sets the number of concurrent LEDs.
        /// </summary>
        public int NumberOfConcurrentLeds { get; set; }

        /// <summary>
        /// Gets or sets the min number of chargers.
        /// </summary>
        public int MinNumberOfChargers { get; set; }

        /// <summary>
        /// Gets or sets the max number of chargers.
        /// </summary>
        public int MaxNumberOfChargers { get; set; }

        /// <summary>
        /// Gets or sets the charger module identifier.
        /// </summary>
        public string ChargerModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the max number of devices on single loop.
        /// </summary>
        public int MaxNumberOfDevicesOnSingleLoop { get; set; }

        /// <summary>
        /// Gets or sets the padding factor for capacity.
        /// </summary>
        public float PaddingFactorForCapacity { get; set; }

        /// <summary>
        /// Gets or sets the assumed eta for external power outlets.
        /// </summary>
        public float EtaAssumedForExternalPowerOutlets { get; set; }

        /// <summary>
        /// Gets or sets the voltage assumed for loop power calculation.
        /// </summary>
        public float VoltageAssumedForLoopPowerCalc { get; set; }

        /// <summary>
        /// Gets or sets the maximum capacity per charger.
        /// </summary>
        public float MaxCapacityPerCharger { get; set; }

        /// <summary>
        /// Gets or sets the isolator current.
        /// </summary>
        public float IsolatorCurrent { get; set; }

        /// <summary>
        /// Gets or sets the isolator resistance.
        /// </summary>
        public float IsolatorResistance { get; set; }
    }

    /// <summary>
    /// The default config settings.
    /// </summary>
    public class DefaultConfigSettings
    {
        /// <summary>
        /// Gets or sets the default cable length.
        /// </summary>
        public float CableLength { get; set; }

        /// <summary>
        /// Gets or sets the default cable type.
        /// </summary>
        public string CableType { get; set; }
    }
}
