using System.Collections;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides access to the domain data.
    /// </summary>
    /// <typeparam name="T">Type of entity to persist.</typeparam>
    public interface IRepositoryBase<T> : IReadRepository<T> where T : class
    {
        /// <summary>
        /// Read all.
        /// </summary>
        /// <returns>Enumeration of entities.</returns>
        IEnumerable GetAll();
        /// <summary>
        /// Gets the entity by the ID.
        /// </summary>
        /// <param name="id">Entity ID</param>
        /// <returns>The entity.</returns>
        T GetById(int id);
        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Create(T entity);
        /// <summary>
        /// Removes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Delete(T entity);
        /// <summary>
        /// Removes the entity by the ID.
        /// </summary>
        /// <param name="id">Entity ID</param>
        void Delete(int id);
        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Update(T entity);
    }
}
