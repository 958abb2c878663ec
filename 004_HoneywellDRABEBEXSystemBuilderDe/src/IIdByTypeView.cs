using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides access to Data in Views
    /// </summary>
    public interface IIdByTypeView
    {
        /// <summary>
        /// Gets documents in DictionaryObject by documents Type
        /// </summary>
        /// <param name="docType">document Type</param>
        /// <returns>List of  IDictionary by document Type</returns>
        List<IDictionary<string, object>> ReadByType(string docType);
    }
}
