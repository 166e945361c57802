/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Common
{
    /// <summary>
    /// 网络设备（路由器、交换机、集中器）的基类
    /// </summary>
    public class Device
    {
        public Device()
        {
        }
    }
}
