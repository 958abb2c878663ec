using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// Read operations shared by all repositories. Entities are addressed by the string id they
    /// were stored under.
    /// </summary>
    public interface IReadRepository<T> where T: class
    {
        /// <summary>
        /// Returns the entity with the given reference.
        /// </summary>
        /// <param name="reference">the unique id used to store the entity</param>
        /// <returns>the entity if the entity exists, null otherwise</returns>
        /// <exception cref="DataAccessMultipleIdException">Multiple documents with same Id</exception>
        /// <exception cref="DataAccessNotFoundException">No document with such Id</exception>
        T Read(string reference);

        /// <summary>
        /// Returns all configurations in the database for the application.
        /// </summary>
        /// <returns>a list of all persistent entities</returns>
        /// <param name="userOid">Belongs to a specific user if the list is not null</param>
        IEnumerable<T> ReadAll(string userOid);

        /// <summary>
        /// Returns all requests in the database matching a filter.
        /// </summary>
        /// <param name="filter">Lambda expression.</param>
        /// <param name="DocType">DocType of entity</param>
        /// <returns>an entity</returns>
        IEnumerable<T>FindBy(
            Func<T, bool> filter, string DocType);
    }
}
