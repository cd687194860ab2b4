// Stands in for the host widget framework: context, notifications, lifetimes, logging and the
// array helpers that widgets use.
using System;
using System.Collections.Generic;
using System.Linq;
using Ace.Core.Context;
using Ace.Core.Notifications;

namespace Ace.Core
{
    public enum ScopeEnum
    {}
}

namespace Ace.Core.Context
{
    public class ContextChangedEventArgs : EventArgs
    {
        private readonly string _propertyName;
        private readonly object _newValue;

        public ContextChangedEventArgs(string propertyName, object newValue)
        {
            _propertyName = propertyName;
            _newValue = newValue;
        }

        public bool HasProperty(string propertyName)
        {
            return _propertyName == propertyName;
        }

        public T GetNewPropertyValue<T>(string propertyName)
        {
            return HasProperty(propertyName) ? (T)_newValue : default(T);
        }
    }

    /// <summary>
    /// The context properties and notifications that the host shares with its widgets.
    /// </summary>
    public class WidgetContext
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        internal event Action<ContextChangedEventArgs> PropertyChanged;
        internal event Action<string, INotification> NotificationSent;

        public object this[string propertyName]
        {
            get
            {
                object value;
                _properties.TryGetValue(propertyName, out value);
                return value;
            }
        }

        public void SetProperty(string propertyName, object value)
        {
            _properties[propertyName] = value;
            PropertyChanged?.Invoke(new ContextChangedEventArgs(propertyName, value));
        }

        public void SendNotification(string name, object body)
        {
            NotificationSent?.Invoke(name, new Notification(body));
        }
    }
}

namespace Ace.Core.Lifetime
{
    public interface ILifetimeManager : IDisposable
    {
        void Start();
    }

    /// <summary>
    /// Disposes what was registered, once; null is ignored.
    /// </summary>
    public class DisposableContainer : IDisposable
    {
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        public void Register(IDisposable disposable)
        {
            if (disposable != null)
            {
                _disposables.Add(disposable);
            }
        }

        public void Dispose()
        {
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }

            _disposables.Clear();
        }
    }
}

namespace Ace.Core.Notifications
{
    public interface INotification
    {
        object Body { get; }
    }

    internal class Notification : INotification
    {
        public Notification(object body)
        {
            Body = body;
        }

        public object Body { get; }
    }
}

namespace Ace.Logging
{
    public interface ILogger
    {
        void Error(string source, string message, params object[] args);
    }

    /// <summary>
    /// Writes each error to standard error.
    /// </summary>
    public class StandardErrorLogger : ILogger
    {
        public void Error(string source, string message, params object[] args)
        {
            Console.Error.WriteLine("{0}: {1} {2}", source, message, string.Join(", ", args));
        }
    }
}

namespace Ace
{
    public static class ArrayUtils
    {
        /// <summary>
        /// True when both hold equal items in the same order; null holds no items.
        /// </summary>
        public static bool Compare(object[] first, object[] second)
        {
            return (first ?? new object[0]).SequenceEqual(second ?? new object[0]);
        }

        public static bool IsNullOrEmpty(object[] array)
        {
            return array == null || array.Length == 0;
        }
    }

    public static class ListUtils
    {
        public static int GetCount(object[] list)
        {
            return list == null ? 0 : list.Length;
        }
    }
}
