using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides access to Data in Views
    /// </summary>
    public interface IIdView
    {
        /// <summary>
        /// Read a single document from a view.
        /// </summary>
        /// <param name="id">Document Id</param>
        /// <returns>IEnumerable for iteration of documents</returns>
        IEnumerable<IDictionary<string, object>> ReadQuery(string id);
    }
}
