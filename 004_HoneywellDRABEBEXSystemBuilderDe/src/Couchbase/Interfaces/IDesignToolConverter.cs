using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces
{
    /// <summary>
    /// Converter for the design tools' saved calculation configurations.
    /// </summary>
    /// <typeparam name="T"> Type of configuration to persist </typeparam>
    public interface IDesignToolConverter<T> : IConverter<T> where T : DesignToolDBConfig, new()
    {
    }
}
