/*
 * Makes every service call through a cached WCF channel factory per service and contract. Each
 * call opens a fresh channel and runs inside an OperationContextScope so the static SessionId can
 * travel as a message header. It then closes the channel, or on any failure aborts it and evicts
 * the factory. SessionId is shared state: it is set by login in UserConnect and read on every
 * call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 服务通道：按约定地址 http://{ServerHost}:{ServerPort}/{服务类}/{契约接口} 建立 BasicHttpBinding 通道，
    /// 每次调用在消息头 sessionId（http://tempuri.org/）中带上登录时的会话编号。
    /// ServerHost / ServerPort 取客户端配置文件 appSettings，缺省 127.0.0.1:8733。
    /// </summary>
    public static class ServiceChannel
    {
        public const string SessionHeaderName = "sessionId";
        public const string SessionHeaderNamespace = "http://tempuri.org/";

        /// <summary>
        /// The key is the service plus the contract's full name. An endpoint address is fixed when
        /// its factory is created, so later Host or Port changes apply only after that entry is
        /// evicted.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ChannelFactory> Factories = new ConcurrentDictionary<string, ChannelFactory>();

        /// <summary>
        /// 登录时的会话编号（登录成功后设置，注销时清空）
        /// </summary>
        public static string SessionId { get; set; }

        public static string Host
        {
            get { return ConfigurationManager.AppSettings["ServerHost"] ?? "127.0.0.1"; }
        }

        public static int Port
        {
            get
            {
                int port;
                // A missing or non-numeric ServerPort falls back to 8733.
                return int.TryParse(ConfigurationManager.AppSettings["ServerPort"], out port) ? port : 8733;
            }
        }

        public static Binding CreateBinding()
        {
            // Size limits are raised to int.MaxValue so large row arrays fit, and a single call
            // may run up to 10 minutes each way.
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10)
            };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 128;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            return binding;
        }

        public static EndpointAddress CreateAddress(string service, Type contract)
        {
            // The path is the service name followed by the contract's simple name, without its
            // namespace, for example UserService/IUMemberService.
            return new EndpointAddress(string.Format("http://{0}:{1}/{2}/{3}", Host, Port, service, contract.Name));
        }

        /// <summary>
        /// 在带会话头的操作上下文中调用服务
        /// </summary>
        public static TResult Call<TChannel, TResult>(string service, Func<TChannel, TResult> call)
        {
            string key = service + "/" + typeof(TChannel).FullName;
            // The cast holds because TChannel is part of the key. Under contention GetOrAdd may
            // build a factory twice, but it stores only one.
            var factory = (ChannelFactory<TChannel>)Factories.GetOrAdd(key,
                k => new ChannelFactory<TChannel>(CreateBinding(), CreateAddress(service, typeof(TChannel))));
            TChannel channel = factory.CreateChannel();
            var clientChannel = (IClientChannel)channel;
            bool closed = false;
            try
            {
                TResult result;
                // The header has to be added inside the scope, because only there does
                // OperationContext.Current belong to this channel.
                using (new OperationContextScope(clientChannel))
                {
                    AddSessionHeader();
                    result = call(channel);
                }
                clientChannel.Close();
                closed = true;
                // The result is returned only after Close has succeeded.
                return result;
            }
            finally
            {
                // This is reached when the call or Close threw. The exception still propagates
                // after the abort and eviction.
                if (!closed)
                {
                    // 中止通道时 Mono 连同其通道工厂一并中止：丢弃缓存的工厂，下次调用重新建立
                    clientChannel.Abort();
                    ChannelFactory aborted;
                    Factories.TryRemove(key, out aborted);
                }
            }
        }

        public static void Call<TChannel>(string service, Action<TChannel> call)
        {
            // Adapts the action to the function overload by returning null.
            Call<TChannel, object>(service, c => { call(c); return null; });
        }

        /// <summary>
        /// 服务返回的数组转为界面使用的集合（服务返回空时为空集合）
        /// </summary>
        public static ObservableCollection<T> ToCollection<T>(T[] items)
        {
            return items == null ? new ObservableCollection<T>() : new ObservableCollection<T>(items);
        }

        /// <summary>
        /// 在当前操作上下文的外发消息头中加入会话编号
        /// </summary>
        public static void AddSessionHeader()
        {
            if (SessionId != null)
            {
                // This must run inside an active OperationContextScope, as Call provides. While
                // SessionId is null, as before login, no header is added.
                OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(SessionHeaderName, SessionHeaderNamespace, SessionId));
            }
        }
    }
}
