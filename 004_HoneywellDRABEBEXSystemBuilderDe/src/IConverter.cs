using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Interface for Converters.
    /// </summary>
    /// <typeparam name="T"> Type of object to persist </typeparam>
    public interface IConverter<T> where T : PersistentObject, new()
    {
        /// <summary>
        /// Get the document dictionary to persist from the object.
        /// </summary>
        /// <param name="source"> Object to convert </param>
        /// <returns> Document Dictionary </returns>
        IDictionary<string, object> ToDocumentDictionary(T source);

        /// <summary>
        /// Creates an object from a document dictionary.
        /// </summary>
        /// <param name="source"> Document Dictionary </param>
        /// <returns> Object of type T </returns>
        T ToObject(IDictionary<string, object> source);
    }
}
