namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server
{
    /// <summary>
    /// Class is responsible for addressing version issue in Swagger UI (after versioning support has been added).
    /// </summary>
    /// <seealso cref="Swashbuckle.AspNetCore.SwaggerGen.IOperationFilter" />
    public class RemoveVersionFromParameter : Swashbuckle.AspNetCore.SwaggerGen.IOperationFilter
    {
        /// <summary>
        /// Applies the specified operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="context">The context.</param>
        public void Apply(Microsoft.OpenApi.Models.OpenApiOperation operation, Swashbuckle.AspNetCore.SwaggerGen.OperationFilterContext context)
        {
            // Single throws unless exactly one parameter is named "version", so every operation
            // this filter runs on must carry that route parameter once.
            var versionParameter = operation?.Parameters.Single(p => p.Name == "version");
            // Removing it keeps the UI from asking for a version that is already fixed in the
            // path.
            operation.Parameters.Remove(versionParameter);
        }
    }
}
