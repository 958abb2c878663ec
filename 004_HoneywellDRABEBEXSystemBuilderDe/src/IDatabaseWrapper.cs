using System.Collections.Generic;
using Couchbase.Lite;
using Couchbase.Lite.Query;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides an abstraction of a CouchBase database for a specific domain.
    /// </summary>
    public interface IDatabaseWrapper
    {
        /// <summary>
        /// Create Index file.
        /// </summary>
        /// <param name="name">Name of the Index</param>
        /// <param name="id">Id of the Properties to Create Index</param>
        void CreateIndex(string name, IIndex id);

        /// <summary>
        /// Creates a new document in the database.
        /// </summary>
        /// <param name="docId">Document ID.</param>
        /// <param name="data">Dictionary containing document data.</param>
        void Create(string docId, IDictionary<string, object> data);

        /// <summary>
        /// Updates a document in the database.
        /// </summary>
        /// <param name="docId">Document ID.</param>
        /// <param name="data">Dictionary containing updated document data.</param>
        void Update(string docId, IDictionary<string, object> data);

        /// <summary>
        /// Deletes a document from the database.
        /// </summary>
        /// <param name="docId">Document ID.</param>
        void Delete(string docId);

        /// <summary>
        /// Gets a document from the database.
        /// </summary>
        /// <param name="docId">Document ID.</param>
        /// <returns>A dictionary.</returns>
        IDictionary<string, object> GetDocument(string docId);

        /// <summary>
        /// Execute the given action inside a db batch (transaction).
        /// </summary>
        /// <param name="action"> The action to be executed </param>
        void InBatch(System.Action action);

        /// <summary>
        ///  Gets the data source from the database.
        /// </summary> 
        /// <returns>IDataSourceAs</returns>
        IDataSourceAs AsDataSource();
    }
}
