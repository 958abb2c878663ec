namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides access to a domain database.
    /// </summary>
    public interface IDbContext
    {
        /// <summary>
        /// Gets the database.
        /// </summary>
        IDatabaseWrapper Database { get; }
    }
}
