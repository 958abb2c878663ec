namespace Honeywell.DRABEBEX.ToolSuite.WebAPI.Server
{
    /// <summary>
    /// Class is responsible for addressing version issue in Swagger UI (after versioning support has been added).
    /// </summary>
    /// <seealso cref="Swashbuckle.AspNetCore.SwaggerGen.IDocumentFilter" />
    public class ReplaceVersionWithExactValueInPath : Swashbuckle.AspNetCore.SwaggerGen.IDocumentFilter
    {
        /// <summary>
        /// Applies the specified swagger document.
        /// </summary>
        /// <param name="swaggerDoc">The swagger document.</param>
        /// <param name="context">The context.</param>
        public void Apply(Microsoft.OpenApi.Models.OpenApiDocument swaggerDoc, Swashbuckle.AspNetCore.SwaggerGen.DocumentFilterContext context)
        {
            // Turns "v{version}" into the document's version, e.g. "api/v{version}/tool" with
            // version "v1" becomes "api/v1/tool". Two paths that end up the same would make
            // ToDictionary throw.
            var paths = swaggerDoc.Paths.ToDictionary(path => path.Key.Replace("v{version}", swaggerDoc.Info.Version), path => path.Value);
            // The keys have to be rebuilt because a path's key cannot be renamed in place.
            swaggerDoc.Paths.Clear();

            foreach (var path in paths)
            {
                swaggerDoc.Paths.Add(path.Key, path.Value);
            }
        }
    }
}
