/*
 * Contract for turning stored dictionaries into entities of type T, and entities back into
 * document dictionaries.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    public interface IConverter<T> where T : PersistentObject, new()
    {
        T ToObject(IDictionary<string, object> source);

        IDictionary<string, object> ToDocumentDictionary(T source);
    }
}
