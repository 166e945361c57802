// Stand-in for Unity 2 (Microsoft.Practices.Unity, not served): only the members this project calls.
// The work is handed on to the served Unity 5 container (namespace Unity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    /// <summary>Unity 2 container interface as the client's views and view-models use it.</summary>
    public interface IUnityContainer : IDisposable
    {
        T Resolve<T>(params ResolverOverride[] overrides);
        T Resolve<T>(string name, params ResolverOverride[] overrides);
        object Resolve(Type type, string name);
        IEnumerable<object> ResolveAll(Type type);
        IUnityContainer RegisterType<TFrom, TTo>(string name = null) where TTo : TFrom;
        IUnityContainer RegisterType<TFrom, TTo>(string name, LifetimeManager lifetimeManager) where TTo : TFrom;
        IUnityContainer RegisterInstance<T>(T instance);
        IUnityContainer RegisterInstance<T>(string name, T instance);
    }

    /// <summary>Override of a resolved value; none is made by this project, so no kind is offered.</summary>
    public abstract class ResolverOverride
    {
        internal abstract global::Unity.Resolution.ResolverOverride Inner { get; }
    }

    /// <summary>How long a registered type's object lives; the client shell keeps named view-models one per container.</summary>
    public abstract class LifetimeManager
    {
        internal abstract global::Unity.Lifetime.ITypeLifetimeManager Inner { get; }
    }

    /// <summary>One object per container: every Resolve of the registration returns the first one made.</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        internal override global::Unity.Lifetime.ITypeLifetimeManager Inner
        {
            get { return new global::Unity.Lifetime.ContainerControlledLifetimeManager(); }
        }
    }

    /// <summary>A Unity 5 container behind the Unity 2 interface; it resolves itself as IUnityContainer.</summary>
    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer inner = new global::Unity.UnityContainer();

        public UnityContainer()
        {
            global::Unity.UnityContainerExtensions.RegisterInstance<IUnityContainer>(inner, this);
        }

        private static global::Unity.Resolution.ResolverOverride[] Map(ResolverOverride[] overrides)
        {
            return (overrides ?? new ResolverOverride[0]).Select(o => o.Inner).ToArray();
        }

        public T Resolve<T>(params ResolverOverride[] overrides)
        {
            return (T)inner.Resolve(typeof(T), null, Map(overrides));
        }

        public T Resolve<T>(string name, params ResolverOverride[] overrides)
        {
            return (T)inner.Resolve(typeof(T), name, Map(overrides));
        }

        public object Resolve(Type type, string name)
        {
            return inner.Resolve(type, name);
        }

        public IEnumerable<object> ResolveAll(Type type)
        {
            return global::Unity.UnityContainerExtensions.ResolveAll(inner, type);
        }

        public IUnityContainer RegisterType<TFrom, TTo>(string name = null) where TTo : TFrom
        {
            global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(inner, name);
            return this;
        }

        public IUnityContainer RegisterType<TFrom, TTo>(string name, LifetimeManager lifetimeManager) where TTo : TFrom
        {
            global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(inner, name, lifetimeManager.Inner);
            return this;
        }

        public IUnityContainer RegisterInstance<T>(T instance)
        {
            global::Unity.UnityContainerExtensions.RegisterInstance<T>(inner, instance);
            return this;
        }

        public IUnityContainer RegisterInstance<T>(string name, T instance)
        {
            global::Unity.UnityContainerExtensions.RegisterInstance<T>(inner, name, instance);
            return this;
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>Lets Microsoft.Practices.ServiceLocation.ServiceLocator.Current answer from a container.</summary>
    public class UnityServiceLocator : CommonServiceLocator.ServiceLocatorImplBase
    {
        private readonly IUnityContainer container;

        public UnityServiceLocator(IUnityContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }
    }
}
