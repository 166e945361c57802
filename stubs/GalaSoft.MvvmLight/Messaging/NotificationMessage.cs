// Stand-in for MVVM Light's message classes (GalaSoft.MvvmLight.Messaging, not served): only the members this project calls.
namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>A message that carries a string notification.</summary>
    public class NotificationMessage
    {
        public NotificationMessage(string notification)
        {
            Notification = notification;
        }

        public string Notification { get; private set; }
    }

    /// <summary>A message that carries a content.</summary>
    public class GenericMessage<T>
    {
        public GenericMessage(T content)
        {
            Content = content;
        }

        public T Content { get; protected set; }
    }

    /// <summary>A message that carries a content and a string notification.</summary>
    public class NotificationMessage<T> : GenericMessage<T>
    {
        public NotificationMessage(T content, string notification)
            : base(content)
        {
            Notification = notification;
        }

        public string Notification { get; private set; }
    }
}
