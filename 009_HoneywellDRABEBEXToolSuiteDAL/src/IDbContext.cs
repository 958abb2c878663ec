using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// IDbContext
    /// </summary>
    public interface IDbContext{
        /// <value>IDatabaseWrapper</value>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Database", Justification = "Database is a proper name.")]
        IDatabaseWrapper Database { get; }
    }
}
