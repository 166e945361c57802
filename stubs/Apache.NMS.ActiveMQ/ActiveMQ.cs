// Stand-in for Apache NMS ActiveMQ (not served): only the members the server (020) calls.
// There is no broker here: queues live in this process. A consumer listens on its queue while its
// connection is started; Send delivers a text message to each listening consumer of the queue in turn
// (round robin, as a broker queue does), or keeps it until one listens; a message the listener does not
// acknowledge goes back to the end of its queue and is offered again at the next send or connection start.
using System;
using System.Collections.Generic;
using Apache.NMS.ActiveMQ.Commands;

namespace Apache.NMS.ActiveMQ
{
    public class ConnectionFactory : IConnectionFactory
    {
        public ConnectionFactory(string brokerUri)
        {
            BrokerUri = brokerUri;
        }

        public string BrokerUri { get; private set; }

        /// <summary>
        /// userName, password and BrokerUri are ignored here, whereas the real factory uses them to
        /// connect to a broker.
        /// </summary>
        public IConnection CreateConnection(string userName, string password)
        {
            return new Connection();
        }
    }

    public class Connection : IConnection
    {
        public bool IsStarted { get; private set; }

        public void Start()
        {
            IsStarted = true;
            Broker.Flush();
        }

        public void Close()
        {
            IsStarted = false;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// acknowledgementMode is ignored here: a message counts as unacknowledged until the
        /// listener calls Acknowledge, whereas under AutoAcknowledge the real session acknowledges
        /// it once the listener returns.
        /// </summary>
        public ISession CreateSession(AcknowledgementMode acknowledgementMode)
        {
            return new Session(this);
        }
    }

    public class Session : ISession
    {
        private readonly Connection connection;

        internal Session(Connection connection)
        {
            this.connection = connection;
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            var consumer = new MessageConsumer(connection, ((ActiveMQQueue)destination).QueueName);
            Broker.Add(consumer);
            return consumer;
        }

        /// <summary>
        /// Dispose does nothing here, so consumers made by this session stay registered, unlike the
        /// real session, which closes them.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class MessageConsumer : IMessageConsumer
    {
        internal MessageConsumer(Connection connection, string queue)
        {
            Connection = connection;
            Queue = queue;
        }

        internal Connection Connection { get; private set; }
        internal string Queue { get; private set; }
        internal bool Closed { get; private set; }

        public event MessageListener Listener;

        internal bool Listening
        {
            get { return !Closed && Connection.IsStarted && Listener != null; }
        }

        internal void Deliver(IMessage message)
        {
            Listener(message);
        }

        public void Dispose()
        {
            Closed = true;
        }
    }

    /// <summary>进程内的队列</summary>
    public static class Broker
    {
        private static readonly object sync = new object();
        private static readonly List<MessageConsumer> consumers = new List<MessageConsumer>();
        private static readonly Dictionary<string, Queue<ActiveMQStreamMessage>> pending = new Dictionary<string, Queue<ActiveMQStreamMessage>>();
        private static int next;

        internal static void Add(MessageConsumer consumer)
        {
            lock (sync)
            {
                consumers.Add(consumer);
            }
        }

        /// <summary>向队列发送一条消息（属性 transCode 等放在 properties 里）</summary>
        public static void Send(string queue, string text, IDictionary<string, object> properties)
        {
            var message = new ActiveMQStreamMessage(text);
            if (properties != null)
            {
                foreach (var p in properties)
                {
                    message.Properties[p.Key] = p.Value;
                }
            }
            lock (sync)
            {
                Queue<ActiveMQStreamMessage> q;
                if (!pending.TryGetValue(queue, out q))
                {
                    pending[queue] = q = new Queue<ActiveMQStreamMessage>();
                }
                q.Enqueue(message);
            }
            Flush();
        }

        internal static void Flush()
        {
            while (true)
            {
                MessageConsumer target = null;
                ActiveMQStreamMessage message = null;
                lock (sync)
                {
                    consumers.RemoveAll(c => c.Closed);
                    foreach (var q in pending)
                    {
                        var listening = consumers.FindAll(c => c.Queue == q.Key && c.Listening);
                        if (q.Value.Count > 0 && listening.Count > 0)
                        {
                            target = listening[next++ % listening.Count];
                            message = q.Value.Dequeue();
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    return;
                }
                try
                {
                    target.Deliver(message);
                }
                catch (Exception)
                {
                    // 监听方处理失败：消息未确认，同 broker 一样交给下一次投递
                }
                if (!message.Acknowledged)
                {
                    lock (sync)
                    {
                        pending[target.Queue].Enqueue(message);
                    }
                    return;
                }
            }
        }
    }
}

namespace Apache.NMS.ActiveMQ.Commands
{
    public class ActiveMQQueue : IDestination
    {
        public ActiveMQQueue(string name)
        {
            QueueName = name;
        }

        public string QueueName { get; private set; }
    }

    public class ActiveMQStreamMessage : IStreamMessage
    {
        private readonly string text;
        private readonly PrimitiveMap properties = new PrimitiveMap();

        public ActiveMQStreamMessage(string text)
        {
            this.text = text;
        }

        public bool Acknowledged { get; internal set; }

        public IPrimitiveMap Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Returns the whole text on every call, unlike the real stream message, which reads the
        /// next value in the stream and moves past it.
        /// </summary>
        public string ReadString()
        {
            return text;
        }

        public void Acknowledge()
        {
            Acknowledged = true;
        }
    }
}
