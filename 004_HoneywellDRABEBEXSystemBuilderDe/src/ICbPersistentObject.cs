using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Marker for all the objects to be persisted.
    /// </summary>
    public interface ICbPersistentObject
    {
    }

    /// <summary>
    /// Interface to be implemented for all the objects to be persisted.
    /// </summary>
    /// <typeparam name="T"> Type of object to persist </typeparam>
    public interface ICbPersistentObject<out T> : ICbPersistentObject where T : PersistentObject
    {
        /// <summary>
        /// Gets the entity object.
        /// </summary>
        T Entity { get; }
    }
}
