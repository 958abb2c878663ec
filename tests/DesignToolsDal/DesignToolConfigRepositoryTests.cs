/*
 * Runs the generic saved-calculation repository, closed over the voltage-drop config type, on a
 * DbContext backed by its own temporary folder. The constructor wires the same logger, ToolView
 * and ProjectView into both the DictionaryRepository and the config repository, so both see the
 * same views. One test walks create, the read variants, update and delete. The other pins which
 * exception each kind of bad call raises. Dispose releases the context after every test.
 */
namespace DRABEBEX.Tests.DesignToolsDal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Converter;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Xunit;

    /// <summary>
    /// The saved-calculation store on the database replacement in a temp folder.
    /// </summary>
    public class DesignToolConfigRepositoryTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a new Guid folder, so stored documents never leak between tests.
        /// </summary>
        private readonly DbContext context = new DbContext(new DbManager(Path.Combine(Path.GetTempPath(), "DesignToolsDal-" + Guid.NewGuid())));
        private readonly DesignToolConfigRepository<VoltageDropCalculatorDBConfig> configs;

        public DesignToolConfigRepositoryTests()
        {
            var logger = new Logger(NullLoggerFactory.Instance);
            var tools = new ToolView(logger, this.context);
            var projects = new ProjectView(logger, this.context);
            var dictionaries = new DictionaryRepository(this.context, logger, new IdView(logger, this.context), new IdByTypeView(logger, this.context), tools, projects);
            // The converter and the repository are both closed over VoltageDropCalculatorDBConfig.
            // The tool name "VoltageDrop" used in the queries below comes from that type, not from
            // anything the test passes in.
            this.configs = new DesignToolConfigRepository<VoltageDropCalculatorDBConfig>(logger, dictionaries, new DesignToolConfigConverter<VoltageDropCalculatorDBConfig>(logger), tools, projects);
        }

        public void Dispose() => this.context.Dispose();

        /// <summary>
        /// Builds one calculation with a single variant whose power source name is derived from the
        /// serial: "VD-1" gives "PS-VD-1".
        /// </summary>
        private static VoltageDropCalculatorDBConfig Config(string id, string project, string serialNo) => new()
        {
            Id = id,
            ProjectId = project,
            voltageDropCalculationConfigs = new List<VoltageDropCalculationConfig> { new() { SerialNo = serialNo, PowerSourceName = "PS-" + serialNo } },
        };

        [Fact]
        public void CalculationsAreStoredReadQueriedUpdatedAndDeleted()
        {
            this.configs.Create(Config("c1", "p1", "VD-1"));
            this.configs.Create(Config("c2", "p1", "VD-2"));
            this.configs.Create(Config("c3", "p2", "VD-3"));

            Assert.Equal("PS-VD-1", this.configs.Read("c1").voltageDropCalculationConfigs.Single().PowerSourceName);
            Assert.Equal(2, this.configs.ReadByProjectId("p1").Count());
            // Querying by tool name spans projects and returns all three calculations. The ids are
            // sorted because the store's order is not relied on.
            Assert.Equal(new[] { "c1", "c2", "c3" }, this.configs.ReadByToolName("VoltageDrop").Select(c => c.Id).OrderBy(id => id));
            // Note the order of the arguments here: project first, then tool.
            Assert.Equal(2, this.configs.ReadByToolAndProject("p1", "VoltageDrop").Count());
            // Returns the SerialNo values inside calculation c2 of project p1, as a list of
            // objects.
            Assert.Equal(new object[] { "VD-2" }, this.configs.ReadSpecificPropertyValues("SerialNo", "VoltageDrop", "p1", "c2"));

            var config = this.configs.Read("c2");
            config.voltageDropCalculationConfigs[0].PowerSourceName = "Changed";
            // Update replaces the stored document, and a fresh Read sees the change.
            this.configs.Update(config);
            Assert.Equal("Changed", this.configs.Read("c2").voltageDropCalculationConfigs[0].PowerSourceName);

            this.configs.Delete("c2");
            Assert.Single(this.configs.ReadByProjectId("p1"));
        }

        [Fact]
        public void MissingBlankAndDuplicateCalculationsAreRefused()
        {
            this.configs.Create(Config("c1", "p1", "VD-1"));

            // Creating a second document with an existing id is refused with a duplicate-id error.
            Assert.Throws<DataAccessMultipleIdException>(() => this.configs.Create(Config("c1", "p1", "VD-1")));
            // A calculation with no project is refused on create.
            Assert.Throws<DataAccessOperationFailedException>(() => this.configs.Create(Config("c9", null, "VD-9")));
            // Reading a missing id raises DataAccessOperationFailedException, while Update and
            // Delete of a missing id raise DataAccessNotFoundException.
            Assert.Throws<DataAccessOperationFailedException>(() => this.configs.Read("none"));
            Assert.Throws<DataAccessNotFoundException>(() => this.configs.Update(Config("none", "p1", "VD-0")));
            Assert.Throws<DataAccessNotFoundException>(() => this.configs.Delete("none"));
            // Blank names, a single space as well as an empty string, are refused before any query
            // runs.
            Assert.Throws<DataAccessInvalidParameterException>(() => this.configs.ReadByToolName(" "));
            Assert.Throws<DataAccessInvalidParameterException>(() => this.configs.ReadByProjectId(""));
        }
    }
}
