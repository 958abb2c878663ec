using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// Any stored envelope, whatever entity it wraps.
    /// </summary>
    public interface ICbPersistentObject
    {
    }

    /// <summary>
    /// Typed envelope exposing the wrapped entity. Covariant, so envelopes of derived entities fit.
    /// </summary>
    public interface ICbPersistentObject<out T> : ICbPersistentObject where T : PersistentObject
    {
        T Entity { get; }
    }
}
