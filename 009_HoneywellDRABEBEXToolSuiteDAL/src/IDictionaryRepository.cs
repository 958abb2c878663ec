using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// IDictionaryRepository provides methods to manipulate the database with document dictionaries
    /// </summary>
    [SuppressMessage("Microsoft.Performance",
        "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "Icon should not be suffix.")]
    public interface IDictionaryRepository
    {
        /// <summary>
        /// Creates a new persistent data entity in the database.
        /// </summary>
        /// <param name="id">The unique ID of the document to create in the database.</param>
        /// <param name="entity">The entity to create database for.</param>
        /// <exception cref="DataAccessMultipleIdException">Multiple Id documents in database</exception>
        void Create(string id, IDictionary<string, object> entity);

        /// <summary>
        /// Read a document from database.
        /// </summary>
        /// <param name="id">id of document.</param>
        /// <returns>The document as a dictionary</returns>
        /// <exception cref="DataAccessNotFoundException">Cannot find document.</exception>
        IDictionary<string, object> Read(string id);

        /// <summary>
        /// Updates a persistent data entity in the database.
        /// </summary>
        /// <param name="id">The unique ID of the document to update in the database.</param>
        /// <param name="entity">The existing entity to update in the database.</param>
        /// <exception cref="DataAccessNotFoundException">Could not find entity to update.</exception>
        void Update(string id, IDictionary<string, object> entity);

        /// <summary>
        /// Deletes a persistent data entity from the database.
        /// </summary>
        /// <param name="id">The unique ID of the document to delete from the database.</param>
        /// <exception cref="DataAccessNotFoundException">Could not find entity to delete.</exception>
        void Delete(string id);

        /// <summary>
        /// Using Database query
        /// </summary>
        /// <param name="filter">Func<IDictionary<string,object>, bool></param>
        /// <param name="DocType">string</param>
        /// <returns> IEnumerable<IDictionary<string,object>></returns>
        IEnumerable<IDictionary<string, object>> FindBy(
            Func<IDictionary<string, object>, bool> filter, string DocType);

        /// <summary>
        /// Read all Objects from database with one DocType
        /// </summary>
        /// <param name="type">string</param>
        /// <returns>IEnumerable<IDictionary<string,object>></returns>
        IEnumerable<IDictionary<string, object>> ReadByType(string type);
    }
}
