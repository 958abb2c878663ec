using DryIoc;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL;
using Honeywell.DRABEBEX.ToolSuite.DAL.Couchbase.Converter;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;

namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Extensions
{
    /// <summary>
    /// Registers DataStore services in the Inversion of Control.
    /// </summary>
    public static class DataStoreIocExtension
    {
        /// <summary>
        /// Registers the datastore services.
        /// </summary>
        /// <param name="container">DryIoc.Container Container.</param>
        public static void RegisterDataStore(this IContainer container)
        {
            // The shared DbManager instance goes to the container as a ready-made object, so every
            // resolve returns that one instance and the container never builds another.
            container.Use(CreateDatabaseManager());

            // One DbContext for the whole application; repositories resolved later all get this
            // same context.
            container.Register<IDbContext, DbContext>(Reuse.Singleton);
            // ServiceIocExtension registers IProjectRepository as well; the later registration
            // replaces this one, and both name ProjectRepository.
            container.Register<IProjectRepository, ProjectRepository>();
            container.Register<IDictionaryRepository, DictionaryRepository>();
            container.Register<IIdView, DAL.Views.IdView>();
            container.Register<IIdByTypeView, DAL.Views.IdByTypeView>();
            container.Register<IDescendantView, DescendantView>();
            container.Register<IDateTimeHelper, DateTimeHelper>();

            // Converts Project entities for Couchbase storage.
            container.Register<IConverter<Project>, ProjectConverter>();
        }

        /// <summary>
        /// Creates the database manager.
        /// </summary>
        /// <returns>DbManager</returns>
        internal static DbManager CreateDatabaseManager()
        {
            // A separate method so the source of the manager can be changed in one place.
            return DbManager.SharedInstance;
        }
    }
}
