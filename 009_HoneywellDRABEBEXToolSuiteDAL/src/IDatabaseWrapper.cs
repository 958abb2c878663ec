using System;
using System.Collections.Generic;
using Couchbase.Lite;
using Couchbase.Lite.Query;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// IDatabaseWrapper
    /// </summary>
    public interface IDatabaseWrapper
    {
        /// <summary>
        /// Creates an index.
        /// </summary>
        /// <param name="name">The name to use for  the index.</param>
        /// <param name="id">The index to create.</param>
        void CreateIndex(string name, IIndex id);
        
        /// <summary>
        /// Creates a new persistent data entity in the database.
        /// </summary>
        /// <param name="docId">The unique ID of the document to create in the database.</param>
        /// <param name="data">The data to set in the document.</param>
        /// <exception cref="DataAccessNotFoundException">fail to create </exception>
        /// <exception cref="DataAccessMultipleIdException">Multiple documents with same Id</exception>
        void Create(string docId, IDictionary<string, object> data);

        /// <summary>
        /// Updates a persistent data entity in the database.
        /// </summary>
        /// <param name="docId">The unique ID of the document to update in the database.</param>
        /// <param name="data">The data to set in the document.</param>
         /// <exception cref="DataAccessNotFoundException">could not find entity to update</exception>
        void Update(string docId, IDictionary<string, object> data);

        /// <summary>
        /// Deletes a persistent data entity in the database.
        /// </summary>
        /// <param name="docId">The unique ID of the document to delete from the database.</param>
        /// <exception cref="DataAccessNotFoundException">could not find entity to delete</exception>
        void Delete(string docId);

        /// <summary>
        /// Gets an existing bucket document.
        /// </summary>
        /// <param name="docId">The ID of the document to get from the database.</param>
        /// <returns>The document data as a dictionary</returns>
        IDictionary<string, object> GetDocument(string docId);

        /// <summary>
        /// Runs a function containing multiple database modifications and
        /// ensures that they are all committed to the database together, as
        /// an atomic unit, or are aborted together if an error occurs.
        /// </summary>
        /// <param name="action">Action</param>
        void InBatch(Action action);
        
        /// <returns>IDataSourceAs</returns>
        IDataSourceAs AsDataSource();
    }
}
