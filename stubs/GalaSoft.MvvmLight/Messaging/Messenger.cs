// Stand-in for MVVM Light's Messenger (GalaSoft.MvvmLight.Messaging, not served): only the members this project calls.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// Delivers messages to the recipients registered for the message type. A registration lives as long as its
    /// recipient: recipients are held weakly and their actions are kept beside them, so windows that registered
    /// and were closed drop out when collected.
    /// </summary>
    public class Messenger
    {
        private static readonly Messenger DefaultInstance = new Messenger();

        private readonly List<WeakReference> recipients = new List<WeakReference>();
        private readonly ConditionalWeakTable<object, List<Registration>> registrations = new ConditionalWeakTable<object, List<Registration>>();

        private class Registration
        {
            public Type MessageType;
            public object Token;
            public Delegate Action;
        }

        public static Messenger Default
        {
            get { return DefaultInstance; }
        }

        /// <summary>The recipient gets every message of exactly this type sent without a token.</summary>
        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            Register(recipient, null, action);
        }

        /// <summary>The recipient gets the messages of this type sent with an equal token.</summary>
        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            if (recipient == null || action == null)
            {
                throw new ArgumentNullException(recipient == null ? "recipient" : "action");
            }
            lock (recipients)
            {
                List<Registration> list;
                if (!registrations.TryGetValue(recipient, out list))
                {
                    list = new List<Registration>();
                    registrations.Add(recipient, list);
                    recipients.Add(new WeakReference(recipient));
                }
                list.Add(new Registration { MessageType = typeof(TMessage), Token = token, Action = action });
            }
        }

        /// <summary>The recipient no longer gets messages of this type.</summary>
        public void Unregister<TMessage>(object recipient)
        {
            lock (recipients)
            {
                List<Registration> list;
                if (recipient != null && registrations.TryGetValue(recipient, out list))
                {
                    list.RemoveAll(r => r.MessageType == typeof(TMessage));
                }
            }
        }

        public void Send<TMessage>(TMessage message)
        {
            Deliver(message, null, null);
        }

        /// <summary>Only recipients registered with an equal token get it.</summary>
        public void Send<TMessage>(TMessage message, object token)
        {
            Deliver(message, null, token);
        }

        /// <summary>Only recipients that are a TTarget get it.</summary>
        public void Send<TMessage, TTarget>(TMessage message)
        {
            Deliver(message, typeof(TTarget), null);
        }

        private void Deliver<TMessage>(TMessage message, Type target, object token)
        {
            List<Action<TMessage>> actions = new List<Action<TMessage>>();
            lock (recipients)
            {
                recipients.RemoveAll(r => !r.IsAlive);
                foreach (WeakReference reference in recipients)
                {
                    object recipient = reference.Target;
                    List<Registration> list;
                    if (recipient == null || (target != null && !target.IsInstanceOfType(recipient))
                        || !registrations.TryGetValue(recipient, out list))
                    {
                        continue;
                    }
                    foreach (Registration registration in list)
                    {
                        if (registration.MessageType == typeof(TMessage) && Equals(registration.Token, token))
                        {
                            actions.Add((Action<TMessage>)registration.Action);
                        }
                    }
                }
            }
            foreach (Action<TMessage> action in actions)
            {
                action(message);
            }
        }
    }
}
