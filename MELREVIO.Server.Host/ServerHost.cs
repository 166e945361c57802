/*
 * Starts the server in process. Wire creates the data-access and business facades and every class
 * that needs them, fills their interface-typed properties with the implementing classes, and
 * registers the objects by name in SpringContextHolder. Start then opens a host for each class
 * implementing a [ServiceContract] interface and launches the scheduled jobs and the
 * reservation-cancel thread. Each type is instantiated once and shared. Start and Stop take the
 * same lock, and a failure while opening closes the hosts already opened before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading;
using System.Transactions;
using MELREVIO.Server.Business;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;

namespace MELREVIO.Server.Host
{
    /// <summary>
    /// 服务端启动：装配原由 Spring.NET 配置填充的门面（每个接口类型的属性取实现它的唯一类），
    /// 按名称登记到 SpringContextHolder，每个服务类开一个 ServiceHost，
    /// 地址 {baseAddress}{服务类}/{契约接口}（BasicHttpBinding；双工契约为 net.tcp，端口 + 1），并启动定时任务。
    /// </summary>
    public static class ServerHost
    {
        private static readonly object Sync = new object();
        private static readonly List<ServiceHost> Hosts = new List<ServiceHost>();
        /// <summary>
        /// Each type maps to its single instance, so every property needing that type receives the
        /// same object.
        /// </summary>
        private static readonly Dictionary<Type, object> Objects = new Dictionary<Type, object>();
        /// <summary>
        /// Holds the candidate classes: concrete, non-generic-definition, top-level types with a
        /// public parameterless constructor, which Activator.CreateInstance needs.
        /// </summary>
        private static List<Type> _classes;
        /// <summary>
        /// This is non-null once Wire has run, so a Start after Stop reuses the wired objects
        /// instead of wiring again.
        /// </summary>
        private static BusinessDataAccessFacade _facade;
        private static Thread _cancelReserve;

        /// <summary>
        /// 已打开的服务
        /// </summary>
        public static IList<ServiceHost> ServiceHosts
        {
            get { lock (Sync) { return Hosts.ToList(); } }
        }

        /// <summary>
        /// 装配对象并在 baseAddress（如 http://127.0.0.1:8733/）下打开全部服务
        /// </summary>
        public static void Start(string baseAddress)
        {
            lock (Sync)
            {
                // Open hosts mean Start already ran, so a repeated call neither reopens services
                // nor schedules jobs twice.
                if (Hosts.Count > 0)
                {
                    return;
                }
                // Service addresses are formed by appending the class name directly, so the base
                // must end with a slash.
                if (!baseAddress.EndsWith("/"))
                {
                    baseAddress += "/";
                }
                if (_facade == null)
                {
                    Wire();
                }
                // Mono 的 WCF 每个监听占住线程池线程等待请求，线程池缓慢扩充：先提高下限，免得启动后请求与定时任务久等
                int workers, ports;
                ThreadPool.GetMinThreads(out workers, out ports);
                // This raises only the worker minimum and only up to 200; a higher existing
                // minimum and the I/O minimum are kept.
                ThreadPool.SetMinThreads(Math.Max(workers, 200), ports);
                try
                {
                    // A host joins Hosts only after Open succeeds, so on failure the catch closes
                    // exactly the hosts that opened.
                    foreach (Type type in _classes.Where(IsService))
                    {
                        ServiceHost host = CreateHost(type, baseAddress);
                        host.Open();
                        Hosts.Add(host);
                    }
                    // Mono 的 ServiceHost.Open 在调用线程上留下一个不会提交的环境事务：清掉，免得此线程随后的数据访问（定时任务重排等）加入它而锁住行
                    Transaction.Current = null;
                    StartJobs();
                }
                catch
                {
                    CloseHosts();
                    throw;
                }
            }
        }

        /// <summary>
        /// 关闭全部服务
        /// </summary>
        public static void Stop()
        {
            lock (Sync)
            {
                // Hosts are non-empty only after a Start that finished StartJobs, so the scheduler
                // and _cancelReserve exist here.
                if (Hosts.Count > 0)
                {
                    QuartzBusiness.sfFactory.GetScheduler().Shutdown();
                    // 预订自动取消在 try 与 catch 里各睡 12 分钟：打断它的睡眠直到线程结束
                    do
                    {
                        // Each Interrupt ends one blocking sleep, and the cancel loop sleeps again
                        // after catching it. The interrupt is therefore repeated every 100 ms
                        // until Join sees the thread end.
                        _cancelReserve.Interrupt();
                    } while (!_cancelReserve.Join(100));
                }
                // This runs even when nothing is open. It leaves Hosts empty so a later Start can
                // open services again, while the wired objects are kept.
                CloseHosts();
            }
        }

        /// <summary>
        /// 定时任务：每日任务（维修计划、预订自动分房、未到预订、手工价活动）零点，会员生日短信九点，
        /// 在住房转脏房启动后即跑一次并自行排到下一个设定时刻（ZKZZ）
        /// </summary>
        private static void StartJobs()
        {
            QuartzBusiness quartz = QuartzBusiness.GetInstance();
            // Quartz cron fields are seconds, minutes, hours, day of month, month and day of week:
            // "0 0 0 * * ?" fires daily at 00:00:00 and "0 0 9 * * ?" at 09:00:00.
            quartz.AddCronTrigger("EveryDayJob", "0 0 0 * * ?", typeof(EveryDayJobImpl));
            quartz.AddCronTrigger("EveryDayJobSms", "0 0 9 * * ?", typeof(EveryDayJobSmsImpl));
            quartz.AddSimpleTriggerJob("ChangeRoomStatus", 1000d, typeof(AlterCheckInRoomStatusImpl));
            // 调度器只在内存中：在住订单的计费任务按其账务重新排入（Quartz 持久存储在重启后恢复的任务）
            var charging = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
            // Each order the search returns is passed to AlterJob so that its charging job is
            // scheduled again.
            foreach (TUOrder order in _facade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()))
            {
                charging.AlterJob(order);
            }
            // 预订超时自动取消（客房预订自动取消）：CancelReserve.Cancel 每 12 分钟查一遍、一直循环，在后台线程上跑，停止时被打断
            _cancelReserve = new Thread(() =>
            {
                try
                {
                    // ThreadInterruptedException is how Stop ends the loop, so it is swallowed;
                    // any other exception leaves the thread unhandled.
                    CancelReserve.intanscle.Cancel();
                }
                catch (ThreadInterruptedException)
                {
                }
            }) { IsBackground = true };
            // The thread is a background thread, so it does not keep the process alive on its own.
            _cancelReserve.Start();
        }

        private static void CloseHosts()
        {
            // Close waits up to 5 seconds per host; a host that throws or times out is aborted so
            // the rest still get closed.
            foreach (ServiceHost host in Hosts)
            {
                try
                {
                    host.Close(TimeSpan.FromSeconds(5));
                }
                catch (Exception)
                {
                    host.Abort();
                }
            }
            Hosts.Clear();
        }

        #region 装配

        private static void Wire()
        {
            Assembly[] assemblies =
            {
                typeof(DataAccessFacade).Assembly, typeof(BusinessFacade).Assembly, typeof(BaseService).Assembly
            };
            _classes = assemblies.SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && !t.IsNested && t.GetConstructor(Type.EmptyTypes) != null)
                .ToList();

            // The facades are put in Objects before injection, so Inject and every class with a
            // facade property receive these same instances.
            var dataAccessFacade = new DataAccessFacade();
            var businessFacade = new BusinessFacade();
            _facade = new BusinessDataAccessFacade { DataAccessFacade = dataAccessFacade, BusinessFacade = businessFacade };
            Add(typeof(DataAccessFacade), dataAccessFacade);
            Add(typeof(BusinessFacade), businessFacade);
            Add(typeof(BusinessDataAccessFacade), _facade);
            // Injecting the facades creates, through Get, each interface implementation they
            // reference and registers it under its property name.
            Inject(dataAccessFacade);
            Inject(businessFacade);

            // 每个业务类、每个服务类及服务端其他持门面的类
            foreach (Type type in _classes.Where(t => typeof(BusinessDataAccessFacade).IsAssignableFrom(t) || IsService(t)
                || t.GetProperties().Any(p => p.PropertyType == typeof(BusinessDataAccessFacade) && p.CanWrite)))
            {
                Get(type);
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, the loadable ones are kept and the null entries
                // are dropped, so wiring continues with what loaded.
                return e.Types.Where(t => t != null);
            }
        }

        private static void Add(Type type, object obj)
        {
            Objects[type] = obj;
            // The object is registered under its simple class name, and a later object with the
            // same name replaces it in SpringContextHolder.
            SpringContextHolder.Register(type.Name, obj);
        }

        private static object Get(Type type)
        {
            object obj;
            if (!Objects.TryGetValue(type, out obj))
            {
                // The object is put in Objects before Inject runs, so a circular property
                // reference resolves to this partly injected instance instead of recursing
                // forever.
                obj = Activator.CreateInstance(type);
                Add(type, obj);
                Inject(obj);
            }
            return obj;
        }

        /// <summary>
        /// 门面属性取已装配的门面；本项目接口类型的属性取实现它的类，并以属性名登记
        /// </summary>
        private static void Inject(object obj)
        {
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                Type type = property.PropertyType;
                object value;
                // Only the three facade types are set from Objects here; class-typed properties of
                // any other type are left alone.
                if (Objects.TryGetValue(type, out value) && (type == typeof(DataAccessFacade) || type == typeof(BusinessFacade) || type == typeof(BusinessDataAccessFacade)))
                {
                    property.SetValue(obj, value, null);
                }
                else if (type.IsInterface && _classes.Any(t => t.Assembly == type.Assembly))
                {
                    Type impl = Implementation(type);
                    if (impl == null)
                    {
                        // A missing or ambiguous implementation only produces a warning: the
                        // property keeps its default and wiring continues.
                        Console.Error.WriteLine("warning: no single class implements {0} ({1}.{2})", type.FullName, obj.GetType().Name, property.Name);
                        continue;
                    }
                    value = Get(impl);
                    property.SetValue(obj, value, null);
                    // Properties on the two facades are also registered under the property name,
                    // so the object can be fetched either by that name or by its class name.
                    if (obj is DataAccessFacade || obj is BusinessFacade)
                    {
                        SpringContextHolder.Register(property.Name, value);
                    }
                }
            }
        }

        /// <summary>
        /// 实现接口的唯一类；多于一个时取与接口同名（去掉 I）者
        /// </summary>
        private static Type Implementation(Type contract)
        {
            // Example: if RoomService and RoomServiceEx both implement IRoomService, there are two
            // matches and RoomService is chosen by name; with no implementation, or no class of
            // the matching name, the result is null.
            List<Type> impls = _classes.Where(contract.IsAssignableFrom).ToList();
            if (impls.Count == 1)
            {
                return impls[0];
            }
            return impls.SingleOrDefault(t => t.Name == contract.Name.Substring(1));
        }

        #endregion

        #region 服务

        private static bool IsService(Type type)
        {
            return Contracts(type).Any();
        }

        private static IEnumerable<Type> Contracts(Type type)
        {
            return type.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false));
        }

        private static bool IsDuplex(Type contract)
        {
            // A contract that declares a CallbackContract is duplex, and BasicHttpBinding cannot
            // carry callbacks, so such contracts go to net.tcp.
            return contract.GetCustomAttribute<ServiceContractAttribute>().CallbackContract != null;
        }

        private static ServiceHost CreateHost(Type type, string baseAddress)
        {
            // 双工契约（消息推送）走 net.tcp，端口为 HTTP 端口 + 1
            var http = new Uri(baseAddress + type.Name);
            var tcp = new Uri(string.Format("net.tcp://{0}:{1}/{2}", http.Host, http.Port + 1, type.Name));
            // The tcp base address is added only when some contract is duplex, and the host wraps
            // the one shared instance from Get.
            var host = Contracts(type).Any(IsDuplex) ? new ServiceHost(Get(type), http, tcp) : new ServiceHost(Get(type), http);
            var behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            if (behavior == null)
            {
                behavior = new ServiceBehaviorAttribute();
                host.Description.Behaviors.Add(behavior);
            }
            // A host built around an existing instance needs Single mode. Multiple concurrency
            // lets calls run in parallel on that one object, so its state must tolerate concurrent
            // access.
            behavior.InstanceContextMode = InstanceContextMode.Single;
            behavior.ConcurrencyMode = ConcurrencyMode.Multiple;
            behavior.IncludeExceptionDetailInFaults = true;
            var metadata = host.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (metadata == null)
            {
                metadata = new ServiceMetadataBehavior();
                host.Description.Behaviors.Add(metadata);
            }
            metadata.HttpGetEnabled = true;
            // 各契约终结点共用服务的监听地址（Mono 每个监听地址占住一个线程池线程），按 To 地址与 Action 分派
            BasicHttpBinding binding = CreateBinding();
            foreach (Type contract in Contracts(type))
            {
                if (IsDuplex(contract))
                {
                    host.AddServiceEndpoint(contract, new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue }, contract.Name);
                }
                else if (contract.GetMethods().All(m => m.IsDefined(typeof(WebGetAttribute), false)))
                {
                    // 全为 [WebGet] 的契约走 HTTP GET：WebHttpBinding + WebHttpBehavior，地址 {服务类}/{契约接口}/{UriTemplate}
                    host.AddServiceEndpoint(contract, new WebHttpBinding { MaxReceivedMessageSize = int.MaxValue }, contract.Name).Behaviors.Add(new WebHttpBehavior());
                }
                else
                {
                    host.AddServiceEndpoint(contract, binding, contract.Name, http);
                }
            }
            return host;
        }

        private static BasicHttpBinding CreateBinding()
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10)
            };
            // The reader quotas are raised so that large messages, long strings and big arrays can
            // be deserialised; nesting depth is capped at 128.
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 128;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            return binding;
        }

        #endregion
    }
}
