using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Interface for implementing data access layer.To be implemented for all the objects to be persisted.
    /// </summary>
    /// <typeparam name="T">Type of object to persist.</typeparam>
    public interface IRepository<T> : IReadRepository<T> where T : PersistentObject
    {
        /// <summary>
        /// Creates Document in the database.
        /// </summary>
        /// <param name="entity">Document to be created.</param>
        void Create(T entity);

        /// <summary>
        /// Deletes the document from the database.
        /// </summary>
        /// <param name="entity">Document to be deleted.</param>
        [Obsolete("Delete(T) is deprecated, please use Delete(string) instead.")]
        void Delete(T entity);

        /// <summary>
        /// Deletes the document from the database.
        /// </summary>
        /// <param name="entityId">Id of Document to be deleted.</param>
        void Delete(string entityId);


        /// <summary>
        /// Updates the document in the database.
        /// </summary>
        /// <param name="entity">Document to be Updated.</param>
        void Update(T entity);
    }
}
