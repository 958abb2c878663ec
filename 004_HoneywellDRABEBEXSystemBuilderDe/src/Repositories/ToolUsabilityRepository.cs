/*
 * Reads and writes two lists of ToolUsabilityEntity, usability records and milestone records, each
 * kept in its own JSON file. Each method picks its path on every call: the path given to the
 * second constructor if it is not null, otherwise one under the app-data folder taken from
 * FilePathConstants. Before reading or writing, each method creates the file empty if it does not
 * exist yet.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    using System.IO;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
    using Newtonsoft.Json;

    /// <inheritdoc/>
    public class ToolUsabilityRepository : IToolUsability
    {
        private IJsonOperations jsonOperations;
        /// <summary>
        /// Null when the one-argument constructor is used, which makes every method fall back to
        /// the app-data path.
        /// </summary>
        private string toolUsabilityTestPath;
        private string toolUsabilityMileStoneTestPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolUsabilityRepository"/> class.
        /// </summary>
        /// <param name="jsonReader">jsonReader.</param>
        public ToolUsabilityRepository(IJsonOperations jsonReader)
        {
            // Leaves both path fields null, so every method uses the app-data paths.
            this.jsonOperations = jsonReader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolUsabilityRepository"/> class.
        /// </summary>
        /// <param name="jsonReader">jsonReader.</param>
        /// <param name="toolUsabilitypath">toolUsabilitypath.</param>
        /// <param name="milestonePath">milestonePath.</param>
        public ToolUsabilityRepository(IJsonOperations jsonReader, string toolUsabilitypath, string milestonePath)
        {
            this.jsonOperations = jsonReader;
            this.toolUsabilityTestPath = toolUsabilitypath;
            this.toolUsabilityMileStoneTestPath = milestonePath;
        }

        /// <inheritdoc/>
        public System.Collections.Generic.List<ToolUsabilityEntity> ReadLocalToolUsability()
        {
            // Example: built with paths a and b, this reads a; built with only jsonReader, it
            // resolves ToolUsabilityfilePath under app data.
            var toolUsabilityfilePath = toolUsabilityTestPath ?? this.jsonOperations.GetAppDataFilePath(FilePathConstants.ToolUsabilityfilePath);
            if (!File.Exists(toolUsabilityfilePath))
            {
                // File.Create returns an open FileStream; disposing it at once releases the handle
                // so GetJsonData can open the file next.
                using (File.Create(toolUsabilityfilePath))
                {
                }
            }

            // The whole file is parsed into a new list on each call.
            return JsonConvert.DeserializeObject<System.Collections.Generic.List<ToolUsabilityEntity>>(this.jsonOperations.GetJsonData(toolUsabilityfilePath));
        }

        /// <inheritdoc/>
        public System.Collections.Generic.List<ToolUsabilityEntity> ReadLocalToolUsabilityMilestone()
        {
            // Same steps as the usability read, but on the milestone path and file.
            var toolUsabilityMilestonefilePath = toolUsabilityMileStoneTestPath ?? this.jsonOperations.GetAppDataFilePath(FilePathConstants.ToolUsabilityMilestonefilePath);
            if (!File.Exists(toolUsabilityMilestonefilePath))
            {
                // Creates the missing milestone file and closes it at once, before it is read.
                using (File.Create(toolUsabilityMilestonefilePath))
                {
                }
            }

            return JsonConvert.DeserializeObject<System.Collections.Generic.List<ToolUsabilityEntity>>(this.jsonOperations.GetJsonData(toolUsabilityMilestonefilePath));
        }

        /// <inheritdoc/>
        public void WriteToolUsabilityLocally(System.Collections.Generic.List<ToolUsabilityEntity> toolUsabilityEntities)
        {
            // Resolves the same path as ReadLocalToolUsability, so a write followed by a read
            // reaches the same file.
            var toolUsabilityPath = toolUsabilityTestPath ?? this.jsonOperations.GetAppDataFilePath(FilePathConstants.ToolUsabilityfilePath);
            if (!File.Exists(toolUsabilityPath))
            {
                // Creates an empty file first and closes it at once, so the write opens a file
                // this method no longer holds open.
                using (File.Create(toolUsabilityPath))
                {
                }
            }

            // Replaces the whole file with the given list; nothing is merged with what was there.
            this.jsonOperations.WriteJsonDataToFile(toolUsabilityPath, toolUsabilityEntities);
        }

        /// <inheritdoc/>
        public void WriteToolUsabilityMilestoneLocally(System.Collections.Generic.List<ToolUsabilityEntity> toolUsabilityEntities)
        {
            // Resolves the same path as ReadLocalToolUsabilityMilestone.
            var toolUsabilityMilestonePath = toolUsabilityMileStoneTestPath ?? this.jsonOperations.GetAppDataFilePath(FilePathConstants.ToolUsabilityMilestonefilePath);
            if (!File.Exists(toolUsabilityMilestonePath))
            {
                using (File.Create(toolUsabilityMilestonePath))
                {
                }
            }

            // Replaces the whole milestone file with the given list.
            this.jsonOperations.WriteJsonDataToFile(toolUsabilityMilestonePath, toolUsabilityEntities);
        }
    }
}
