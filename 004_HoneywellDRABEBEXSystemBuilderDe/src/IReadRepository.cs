using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{

    /// <summary>
    /// Interface for read operations in the data access layer.
    /// </summary>
    /// <typeparam name="T">Type of object to persist.</typeparam>
    public interface IReadRepository<T> where T : class
    {
        /// <summary>
        /// Retrieves the document from the database.
        /// </summary>
        /// <param name="reference">Reference to the document.</param>
        /// <returns>Document associated with the reference.</returns>
        T Read(string reference);

        /// <summary>
        /// Reads all the documents in the database. 
        /// </summary>
        /// <returns>Documents associated with the ReferenceId </returns>
        IEnumerable<T> ReadAll(string docType);

        /// <summary>
        /// Finds the Documents which matches the filter parameter. 
        /// </summary>
        /// <param name="filter">Filter condition.</param>
        /// <returns>Returns the Documents matching the filter parameter.</returns>
        IEnumerable<T> FindBy(System.Func<T, bool> filter, string DocType);
    }
}
