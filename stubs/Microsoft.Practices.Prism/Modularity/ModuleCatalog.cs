// Stand-in for Prism 4 modularity (Microsoft.Practices.Prism.Modularity, not served): only the members the client shell calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module: registers its types and views when the bootstrapper initializes it.</summary>
    public interface IModule
    {
        void Initialize();
    }

    /// <summary>The modules a program loads, in the order they were added.</summary>
    public class ModuleCatalog
    {
        private readonly List<Type> modules = new List<Type>();

        /// <summary>The module types, in the order they are initialized.</summary>
        public IEnumerable<Type> Modules
        {
            get { return modules; }
        }

        public ModuleCatalog AddModule(Type moduleType)
        {
            if (moduleType == null)
            {
                throw new ArgumentNullException("moduleType");
            }
            if (!typeof(IModule).IsAssignableFrom(moduleType))
            {
                throw new ArgumentException(moduleType.FullName + " does not implement IModule.", "moduleType");
            }
            modules.Add(moduleType);
            return this;
        }
    }
}
