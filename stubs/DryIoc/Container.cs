// Stand-in for the DryIoc package (not served here): a container that builds services by constructor injection.
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// Container holding one registration per service type; the container itself is registered as IContainer.
    /// </summary>
    public class Container : IContainer
    {
        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();

        public Container()
        {
            this.Use<IContainer>(this);
        }

        /// <inheritdoc/>
        public void Register<TService, TImplementation>(Reuse reuse = null) where TImplementation : TService
        {
            // Any reuse other than Reuse.Singleton, such as Reuse.Scoped, gives a new instance on
            // every resolve in this stub, where DryIoc keeps one instance per open scope; a second
            // registration of a service type also replaces the first, where DryIoc by default
            // appends it.
            this.registrations[typeof(TService)] = new Registration(typeof(TImplementation), reuse == Reuse.Singleton, null);
        }

        /// <inheritdoc/>
        public void Use<TService>(TService instance)
        {
            this.registrations[typeof(TService)] = new Registration(typeof(TService), true, instance);
        }

        /// <inheritdoc/>
        public TService Resolve<TService>()
        {
            return (TService)this.Resolve(typeof(TService));
        }

        private object Resolve(Type serviceType)
        {
            if (!this.registrations.TryGetValue(serviceType, out var registration))
            {
                throw new InvalidOperationException($"Unable to resolve {serviceType}: it is not registered.");
            }
            if (!registration.IsSingleton)
            {
                return this.Create(registration.ImplementationType);
            }
            lock (registration)
            {
                return registration.Instance ??= this.Create(registration.ImplementationType);
            }
        }

        /// <summary>
        /// Calls the constructor with the most parameters whose parameter types are all registered.
        /// </summary>
        private object Create(Type implementationType)
        {
            var constructor = implementationType.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => this.registrations.ContainsKey(p.ParameterType)));
            if (constructor == null)
            {
                throw new InvalidOperationException($"Unable to resolve {implementationType}: no constructor has all its parameters registered.");
            }
            var arguments = constructor.GetParameters().Select(p => this.Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private sealed class Registration
        {
            public Registration(Type implementationType, bool isSingleton, object instance)
            {
                this.ImplementationType = implementationType;
                this.IsSingleton = isSingleton;
                this.Instance = instance;
            }

            public Type ImplementationType { get; }

            public bool IsSingleton { get; }

            public object Instance { get; set; }
        }
    }
}
