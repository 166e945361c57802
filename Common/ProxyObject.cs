/*
 * Loads a lock-interface assembly from a file and calls named methods on one lazily created
 * instance of its LockNameSpace.LockInterfaceInvoke type, returning each result as a string.
 * Deriving from MarshalByRefObject lets callers use it through a proxy across application-domain
 * boundaries.
 */
using System;
using System.IO;
using System.Reflection;
using Model;

namespace Common
{
    public class ProxyObject : MarshalByRefObject
    {
        //程序集
        private Assembly MyAssembly;
        //将要调用的dll 对应 LockInterfaceInvoke 实例
        // Locker Type: LockNameSpace.LockInterfaceInvoke

        private object instanceObject;
        //加载程序集
        // DLL File Path

        public string LoadAssembly(string dllFilePath)
        {
            // Returns "Success" when the file exists and the assembly loaded; otherwise it returns
            // LockerFileNotExists and leaves any earlier assembly in place.
            string returnVal = "Success";
            if (File.Exists(dllFilePath))
                MyAssembly = Assembly.LoadFrom(dllFilePath);
            else
                returnVal = Constants.LockerFileNotExists;
            return returnVal;
        }
        //执行dll 中的方法
        //methodName:  方法名
        //args: 方法参数 

        public string Invoke(string methodName, object[] args)
        {
            string returnVal = "";
            // An empty string means that no assembly has been loaded.
            if (MyAssembly == null)
                return returnVal;

            //dll file 中定义的类的类型
            Type classType = MyAssembly.GetType("LockNameSpace.LockInterfaceInvoke");
            //获取将要执行类的方法名
            MethodInfo method = classType.GetMethod(methodName);
            //如果存在此方法，则执行
            if (method != null)
            {
                // One instance is created on first use and reused, so state kept by the lock class
                // persists between calls.
                if (instanceObject == null)
                    instanceObject = Activator.CreateInstance(classType);
                var val = method.Invoke(instanceObject, args);
                // The method's result is converted with ToString, so the method is expected to
                // return a non-null value.
                returnVal = val.ToString();
            }
            return returnVal;
        }
    }
}
