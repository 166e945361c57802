// Stand-in for Apache NMS (not served): only the members the server (020) calls.
// Connections, sessions, consumers and messages of the NMS API; a provider (Apache.NMS.ActiveMQ stand-in)
// implements them. Delivery is in-process: a message sent to a queue goes to that queue's consumers.
using System;
using System.Collections;

namespace Apache.NMS
{
    public enum AcknowledgementMode
    {
        AutoAcknowledge,
        DupsOkAcknowledge,
        ClientAcknowledge,
        Transactional,
        IndividualAcknowledge
    }

    public delegate void MessageListener(IMessage message);

    public interface IDestination
    {
    }

    public interface IPrimitiveMap
    {
        object this[string key] { get; set; }
    }

    public interface IMessage
    {
        IPrimitiveMap Properties { get; }
        void Acknowledge();
    }

    public interface IStreamMessage : IMessage
    {
        string ReadString();
    }

    public interface IMessageConsumer : IDisposable
    {
        event MessageListener Listener;
    }

    public interface ISession : IDisposable
    {
        IMessageConsumer CreateConsumer(IDestination destination);
    }

    public interface IConnection : IDisposable
    {
        bool IsStarted { get; }
        void Start();
        void Close();
        ISession CreateSession(AcknowledgementMode acknowledgementMode);
    }

    public interface IConnectionFactory
    {
        IConnection CreateConnection(string userName, string password);
    }

    /// <summary>消息属性表</summary>
    public class PrimitiveMap : IPrimitiveMap
    {
        private readonly Hashtable values = new Hashtable();

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }
    }
}
