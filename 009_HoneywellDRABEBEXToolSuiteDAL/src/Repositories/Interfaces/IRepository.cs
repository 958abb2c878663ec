/*
 * Read-write repository contract for PersistentObject entities, adding create, update and delete
 * to the inherited read operations.
 */
using System.Diagnostics.CodeAnalysis;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Repositories.Interfaces
{
    public interface IRepository<T> : IReadRepository<T> where T : PersistentObject
    {
        void Create(T entity);

        void Update(T entity);

        /// <summary>
        /// Obsolete, so callers get a compiler warning; the string overload below is the
        /// replacement.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "There are no separate method to set.")]
        [System.Obsolete("Delete(T) is deprecated, please use Delete(string) instead.")]
        void Delete(T entity);

        void Delete(string entityId);
    }
}
