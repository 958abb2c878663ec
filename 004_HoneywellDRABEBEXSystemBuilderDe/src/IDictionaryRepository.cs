using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Interface for persisting the data passed or retrieving the data to the upper layer
    /// without any serialization or deserialization.
    /// </summary>
    public interface IDictionaryRepository
    {
        /// <summary>
        /// Creates Document in the database. Serialization or Deserialization required 
        /// of entity compared to the entity which is retrived from the interface without any
        /// serialization or deserialization.
        /// </summary>
        /// <param name="id">Unique Id of the document.</param>
        /// <param name="entity">Document to be created.</param>
        void Create(string id, IDictionary<string, object> entity);

        /// <summary>
        /// Retrieves the document from the database. Serialization or Deserialization required 
        ///  of entity compared to the entity which is retrived from the interface without any
        /// serialization or deserialization.
        /// </summary>
        /// <param name="id">Id of the Document to retrieve.</param>
        /// <returns>Data associated with the Id.</returns>
        IDictionary<string, object> Read(string id);
        /// <summary>
        /// Updates the document in the database. Serialization or Deserialization required 
        /// of entity compared to the entity which is retrived from the interface without any
        /// serialization or deserialization.
        /// </summary>
        /// <param name="id">Id of the document.</param>
        /// <param name="entity">Document to be Updated.</param>
        void Update(string id, IDictionary<string, object> entity);

        /// <summary>
        /// Deletes the document from the database.
        /// </summary>
        /// <param name="id">Id of the Document to Delete. </param>
        void Delete(string id);

        /// <summary>
        /// Finds the Documents which matches the filter parameter.
        /// </summary>
        /// <param name="filter">Filter condition.</param>
        /// <returns>Returns the Documents matching the filter parameter.</returns>
        IEnumerable<IDictionary<string, object>> FindBy(
            System.Func<IDictionary<string, object>, bool> filter, string DocType);
    }
}
