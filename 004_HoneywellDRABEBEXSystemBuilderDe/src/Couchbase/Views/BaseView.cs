/*
 * Base for views, holding the logger and database context that a derived class supplies through
 * the protected constructor.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views
{
    public class BaseView
    {
        protected BaseView(ILogger logger, IDbContext dbContext)
        {
            Logger = logger;
            DbContext = dbContext;
        }

        protected IDbContext DbContext { get; }
        protected ILogger Logger { get; }
    }
}
