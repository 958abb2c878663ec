// Stand-in for the DryIoc package (not served here): the container members 008 and 010 call.
namespace DryIoc
{
    /// <summary>
    /// Registers services and resolves them. A later registration of a service replaces the earlier one.
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        /// Registers TImplementation for TService: a new instance per resolve, or one shared instance with Reuse.Singleton.
        /// </summary>
        void Register<TService, TImplementation>(Reuse reuse = null) where TImplementation : TService;

        /// <summary>
        /// Registers a ready-made instance for TService.
        /// </summary>
        void Use<TService>(TService instance);

        /// <summary>
        /// Returns the registered TService, building it and its constructor parameters as needed.
        /// </summary>
        TService Resolve<TService>();
    }
}
