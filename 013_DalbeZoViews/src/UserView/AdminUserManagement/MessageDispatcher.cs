using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Messaging
{
    /// <summary>
    /// A view model that takes messages of one type from the dispatcher.
    /// </summary>
    public interface IMessageHandler<TMessage>
    {
        void HandleMessage(TMessage message);
    }

    /// <summary>
    /// Passes messages between the open admin tabs: a tab registers for a message type while it
    /// lives and unregisters in Dispose.
    /// </summary>
    public interface IMessageDispatcher
    {
        void RegisterMessageHandler<TMessage>(IMessageHandler<TMessage> handler);
        void UnregisterMessageHandler<TMessage>(IMessageHandler<TMessage> handler);
        void SendMessage<TMessage>(TMessage message);
    }

    /// <summary>
    /// One dispatcher for the program; a message goes to every handler registered for its type,
    /// in the order they registered.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class MessageDispatcher : IMessageDispatcher
    {
        private readonly Dictionary<Type, List<object>> _handlers = new();

        public void RegisterMessageHandler<TMessage>(IMessageHandler<TMessage> handler)
        {
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(typeof(TMessage), out var list))
                {
                    _handlers[typeof(TMessage)] = list = new List<object>();
                }
                list.Add(handler);
            }
        }

        public void UnregisterMessageHandler<TMessage>(IMessageHandler<TMessage> handler)
        {
            lock (_handlers)
            {
                if (_handlers.TryGetValue(typeof(TMessage), out var list))
                {
                    list.Remove(handler);
                }
            }
        }

        public void SendMessage<TMessage>(TMessage message)
        {
            List<object> handlers;
            lock (_handlers)
            {
                handlers = _handlers.TryGetValue(typeof(TMessage), out var list) ? list.ToList() : new List<object>();
            }
            foreach (IMessageHandler<TMessage> handler in handlers)
            {
                handler.HandleMessage(message);
            }
        }
    }
}
