// Stand-in for Microsoft.Practices.ServiceLocation (not served; CommonServiceLocator 2 renamed the namespace):
// only the members this project calls, handed on to the served CommonServiceLocator.
namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        /// <summary>The locator the program set; GetInstance&lt;T&gt;(key) is called on it.</summary>
        public static CommonServiceLocator.IServiceLocator Current
        {
            get { return CommonServiceLocator.ServiceLocator.Current; }
        }

        /// <summary>Sets where Current comes from (e.g. () => new UnityServiceLocator(container)).</summary>
        public static void SetLocatorProvider(CommonServiceLocator.ServiceLocatorProvider newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider);
        }
    }
}
