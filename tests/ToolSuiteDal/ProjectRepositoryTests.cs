/*
 * Exercises ProjectRepository over a database whose directory is a fresh temporary folder. The
 * tests cover create, read, update, listing by user and delete, reopen to show that data persists,
 * and check the exceptions for missing, blank, null and duplicate ids. Open wires the repository
 * by hand from a context, a logger, the views and a converter, and Dispose deletes the folder.
 */
namespace DRABEBEX.Tests.ToolSuiteDal
{
    using System;
    using System.IO;
    using System.Linq;
    using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
    using Honeywell.DRABEBEX.ToolSuite.DAL;
    using Honeywell.DRABEBEX.ToolSuite.DAL.Couchbase.Converter;
    using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
    using Honeywell.DRABEBEX.ToolSuite.DAL.Views;
    using Honeywell.DRABEBEX.ToolSuite.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Xunit;

    public class ProjectRepositoryTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test's database apart, since xUnit creates one instance per test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ToolSuiteDal-" + Guid.NewGuid());

        [Fact]
        public void ProjectsAreStoredListedByUserUpdatedAndDeletedAcrossReopening()
        {
            var (context, projects) = this.Open();
            projects.Create(new Project { Id = "p1", UserOid = "u1", ProjectName = "Alpha" });
            projects.Create(new Project { Id = "p2", UserOid = "u2", ProjectName = "Beta" });
            var project = projects.Read("p1");
            project.ProjectName = "Alpha 2";
            projects.Update(project);
            Assert.Equal(new[] { "p1" }, projects.ReadAll("u1").Select(p => p.Id));
            // The context is disposed before reopening on the same folder, so the second half
            // reads what the first half wrote.
            context.Dispose();

            (context, projects) = this.Open();
            Assert.Equal("Alpha 2", projects.Read("p1").ProjectName);
            projects.Delete("p1");
            Assert.Empty(projects.ReadAll("u1"));
            Assert.Equal("Beta", projects.ReadAll("u2").Single().ProjectName);
            context.Dispose();
        }

        [Fact]
        public void MissingProjectsAreNotFound()
        {
            var (context, projects) = this.Open();
            Assert.Throws<DataAccessNotFoundException>(() => projects.Read("none"));
            // Update and Delete of an unknown id throw the same not-found exception as Read,
            // rather than creating or ignoring the project.
            Assert.Throws<DataAccessNotFoundException>(() => projects.Update(new Project { Id = "none" }));
            Assert.Throws<DataAccessNotFoundException>(() => projects.Delete("none"));
            context.Dispose();
        }

        [Fact]
        public void BlankNullAndDuplicateIdsAreRejected()
        {
            var (context, projects) = this.Open();
            // A blank id fails as a wrapped operation failure whose inner exception is the
            // invalid-parameter one, while a null project passed to Delete throws
            // invalid-parameter directly.
            var blank = Assert.Throws<DataAccessOperationFailedException>(() => projects.Create(new Project { Id = " " }));
            Assert.IsType<DataAccessInvalidParameterException>(blank.InnerException);
            Assert.Throws<DataAccessInvalidParameterException>(() => projects.Delete((Project)null));
            projects.Create(new Project { Id = "p1" });
            Assert.Throws<DataAccessMultipleIdException>(() => projects.Create(new Project { Id = "p1" }));
            context.Dispose();
        }

        public void Dispose() => Directory.Delete(this.folder, true);

        private (DbContext, ProjectRepository) Open()
        {
            // The folder is set on the shared DbManager before each context is built, so the
            // reopened context in the first test finds the same files.
            DbManager.SharedInstance.DbDirectory = this.folder;
            var context = new DbContext(DbManager.SharedInstance);
            var logger = new Logger(NullLoggerFactory.Instance);
            var idView = new IdView(logger, context);
            // The same id view is used by both the document repository and the project converter.
            var documents = new DictionaryRepository(context, logger, idView, new IdByTypeView(logger, context), new DescendantView(logger, context));
            return (context, new ProjectRepository(logger, documents, new ProjectConverter(logger, idView, new DateTimeHelper())));
        }
    }
}
