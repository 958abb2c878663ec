using DryIoc;
using Honeywell.DRABEBEX.ToolSuite.Core.API;
using Honeywell.DRABEBEX.ToolSuite.Core.API.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Core.Services;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.DAL;
using Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services;

namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Extensions
{
    /// <summary>
    /// Registers services in the Inversion of Control.
    /// </summary>
    public static class ServiceIocExtension
    {
        /// <summary>
        /// Registers the services.
        /// </summary>
        /// <param name="container">DryIoc.Container container.</param>
        public static void RegisterServices(this IContainer container)
        {
            // These registrations use default reuse. Services that need the DataStore types can
            // only be resolved after RegisterDataStore has run.
            container.Register<IToolAggregator, ToolAggregator>();
            container.Register<IProjectService, ProjectService>();
            container.Register<IProjectBackupService, ProjectBackupService>();
            // This repeats the DataStore registration. The container keeps one registration per
            // service, so this one replaces the earlier one.
            container.Register<IProjectRepository, ProjectRepository>();
            container.Register<IRestApiHelper, RestApiHelper>();
            container.Register<ILocalStorageService, LocalStorageService>();
            container.Register<IDesignToolService, DesignToolService>();
            container.Register<IEstimationToolService, EstimationToolService>();
            // The service list has to match what the controllers ask for, or resolving them fails
            // at request time.
            container.Register<IBranchService, BranchService>();
        }
    }
}
