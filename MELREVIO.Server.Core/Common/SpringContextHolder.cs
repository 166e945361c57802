/*
 * A name-keyed object registry that ServerHost fills at startup; SpringContextHolder<T>.GetObject
 * reads it and casts to T. Registering a name again replaces the earlier object. An unknown name
 * throws InvalidOperationException, and a wrong T throws InvalidCastException from the cast.
 */
using System;
using System.Collections.Generic;

namespace MELREVIO.Server.Core.Common
{
    /// <summary>
    /// 对象容器：服务启动时按名称登记对象（原由 Spring.NET 配置装配）
    /// </summary>
    public static class SpringContextHolder
    {
        private static readonly Dictionary<string, object> Objects = new Dictionary<string, object>();

        /// <summary>
        /// 登记对象
        /// </summary>
        public static void Register(string name, object obj)
        {
            lock (Objects)
            {
                Objects[name] = obj;
            }
        }

        internal static object Get(string name)
        {
            lock (Objects)
            {
                object obj;
                if (!Objects.TryGetValue(name, out obj))
                {
                    throw new InvalidOperationException("No object named '" + name + "' is registered.");
                }
                return obj;
            }
        }
    }

    /// <summary>
    /// 按名称取已登记的对象
    /// </summary>
    public static class SpringContextHolder<T>
    {
        public static T GetObject(string name)
        {
            return (T)SpringContextHolder.Get(name);
        }
    }
}
