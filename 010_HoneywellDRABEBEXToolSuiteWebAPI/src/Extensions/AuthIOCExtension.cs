using DryIoc;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services;
using Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces;
using Honeywell.FTS.Auth.Services;
using Microsoft.Extensions.Configuration;
using Honeywell.FTS.Auth.Services.Interfaces;

namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Extensions
{
    /// <summary>
    /// Registers Auth services in the Inversion of Control.
    /// </summary>
    public static class AuthIocExtension
    {
        /// <summary>
        /// Registers the authentication services.
        /// </summary>
        /// <param name="container">DryIoc Container.</param>
        public static void RegisterAuthServices(this IContainer container)
        {
            // Registered without a reuse argument, so these services follow the container's
            // default reuse instead of being shared like the DbContext.
            container.Register<IAuthService, AuthService>();
            container.Register<IUpdateService, UpdateService>();
            container.Register<IOfflineTokenValidator, OfflineTokenValidator>();


            // Token handling comes from a separate Auth namespace from the validator above, so
            // both using directives must be kept.
            container.Register<ITokenHandlingService, TokenHandlingService>();
        }
    }
}
