/*
 * Declares three device kinds that add nothing to Device beyond a parameterless constructor
 * calling base.
 */
namespace Common
{
    public class Router : Device
    {
        public Router() : base()
        { }
    }
    public class Switcher : Device
    {
        public Switcher() : base()
        { }
    }

    public class Concentrator : Device
    {
        public Concentrator(): base()
        { }
    }
}
