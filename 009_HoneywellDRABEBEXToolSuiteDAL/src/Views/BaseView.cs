/*
 * Base for view classes; its protected constructor stores the logger and database context, which
 * subclasses read through protected properties.
 */
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Views
{
    public class BaseView
    {
        protected BaseView(ILogger logger, IDbContext dbContext)
        {
            this.Logger = logger;
            this.DbContext = dbContext;
        }

        protected IDbContext DbContext { get; }

        protected ILogger Logger { get; }
    }
}
