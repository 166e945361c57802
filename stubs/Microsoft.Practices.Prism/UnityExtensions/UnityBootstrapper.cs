// Stand-in for Prism 4 UnityBootstrapper (Microsoft.Practices.Prism.UnityExtensions, not served): only the members the client shell calls.
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    /// <summary>
    /// Starts a Prism program on a Unity container: catalog, container (with itself, the region manager and the catalog),
    /// service locator, shell, then each module's Initialize in catalog order.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected ModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();
            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
            InitializeModules();
        }

        protected virtual ModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<ModuleCatalog>(ModuleCatalog);
            Container.RegisterInstance<IRegionManager>(new RegionManager());
        }

        /// <summary>ServiceLocator.Current answers from the container.</summary>
        protected virtual void ConfigureServiceLocator()
        {
            UnityServiceLocator locator = new UnityServiceLocator(Container);
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(() => locator);
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
            foreach (System.Type moduleType in ModuleCatalog.Modules)
            {
                ((IModule)Container.Resolve(moduleType, null)).Initialize();
            }
        }
    }
}
