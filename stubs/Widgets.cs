// Stands in for the host widget framework: widget configurations, the mediator base that the host
// drives, and the builder of widget variants.
using System;
using System.Collections.Generic;
using Ace.Core.Context;
using Ace.Core.Lifetime;
using Ace.Core.Notifications;
using Ace.Variants;
using Ace.Widgets.Configuration;

namespace Ace.Widgets.Configuration
{
    public class WidgetConfigurationModel
    {}

    public interface IWidgetConfiguration
    {
        string WidgetId { get; }
    }

    /// <summary>
    /// The host sets the widget id and the customisation model, then calls Initialise; it finds the
    /// widget's mediator under MediatorType.
    /// </summary>
    public abstract class WidgetConfiguration : IWidgetConfiguration
    {
        protected string mediatorType;

        protected WidgetConfiguration(string mediatorType)
        {
            this.mediatorType = mediatorType;
        }

        public string WidgetId { get; set; }

        public string MediatorType
        {
            get { return mediatorType; }
        }

        public Dictionary<string, object> ActionProperties { get; } = new Dictionary<string, object>();

        public WidgetConfigurationModel CustomisationModel { get; set; }

        protected virtual object[] Parameters
        {
            get { return new object[0]; }
        }

        public void Initialise()
        {
            OnInitialise();
        }

        protected virtual void OnInitialise()
        {}
    }
}

namespace Ace.Widgets.Mediators
{
    /// <summary>
    /// The host initialises a mediator with its configuration, presenter and context, displays it
    /// in a container and disposes it; context changes and notifications reach it through the
    /// context until then.
    /// </summary>
    public abstract class WidgetMediator : IDisposable
    {
        private readonly List<string> _contextPropertiesOfInterest = new List<string>();
        private readonly Dictionary<string, List<Action<INotification>>> _notificationHandlers = new Dictionary<string, List<Action<INotification>>>();
        private bool _isReady;

        public bool IsReady
        {
            get { return _isReady; }
        }

        protected DisposableContainer DisposableContainer { get; } = new DisposableContainer();

        protected IWidgetConfiguration ConfigurationData { get; private set; }

        protected object WidgetPresenter { get; private set; }

        protected WidgetContext Context { get; private set; }

        protected string WidgetId
        {
            get { return ConfigurationData.WidgetId; }
        }

        public void Initialise(IWidgetConfiguration configurationData, object widgetPresenter, WidgetContext context)
        {
            ConfigurationData = configurationData;
            WidgetPresenter = widgetPresenter;
            Context = context;

            SetContextInterestMap();
            SetNotificationMap();
            Context.PropertyChanged += HandlePropertyChanged;
            Context.NotificationSent += HandleNotification;

            OnInitialise();

            if (IsWidgetReady())
            {
                WidgetReady();
            }
        }

        public void Display(string containerKey)
        {
            DisplayInContainer(containerKey);
        }

        public void Dispose()
        {
            Context.PropertyChanged -= HandlePropertyChanged;
            Context.NotificationSent -= HandleNotification;
            DisposableContainer.Dispose();
        }

        protected virtual void OnInitialise()
        {}

        protected virtual void SetContextInterestMap()
        {}

        protected virtual void SetNotificationMap()
        {}

        protected virtual void OnContextChanged(ContextChangedEventArgs contextChangedArgs)
        {
            OnReconfigure();
        }

        protected virtual void OnReconfigure()
        {}

        protected virtual bool IsWidgetReady()
        {
            return true;
        }

        protected virtual void DisplayInContainer(string containerKey)
        {
            ForceRender();
        }

        protected virtual void ForceRender()
        {}

        protected void WidgetReady()
        {
            _isReady = true;
        }

        protected void AddNotification(string name, Action<INotification> handler)
        {
            if (!_notificationHandlers.ContainsKey(name))
            {
                _notificationHandlers[name] = new List<Action<INotification>>();
            }

            _notificationHandlers[name].Add(handler);
        }

        protected void AddActiveNotification(string name, Action<INotification> handler)
        {
            AddNotification(name, handler);
        }

        protected void AddContextPropertyInterest(string propertyName)
        {
            _contextPropertiesOfInterest.Add(propertyName);
        }

        protected string GetWidgetContainerKey(string suffix)
        {
            return WidgetId + "-" + suffix;
        }

        private void HandlePropertyChanged(ContextChangedEventArgs contextChangedArgs)
        {
            if (_contextPropertiesOfInterest.Exists(contextChangedArgs.HasProperty))
            {
                OnContextChanged(contextChangedArgs);
            }
        }

        private void HandleNotification(string name, INotification notification)
        {
            List<Action<INotification>> handlers;
            if (_notificationHandlers.TryGetValue(name, out handlers))
            {
                foreach (var handler in handlers)
                {
                    handler(notification);
                }
            }
        }
    }
}

namespace Ace.Variants
{
    public class WidgetVariantBuildModel
    {
        public string ParentName { get; set; }

        public string VariantType { get; set; }

        public string VariantName { get; set; }

        public string WidgetContainerKey { get; set; }

        public Action<object, ILifetimeManager> OnBuildComplete { get; set; }
    }
}

namespace Ace.Widgets.Variants
{
    public interface IWidgetVariantLifetimeManagerFactory
    {
        ILifetimeManager BuildAsync(WidgetVariantBuildModel buildModel, DisposableContainer disposableContainer);
    }

    /// <summary>
    /// Builds each variant at once, calls its OnBuildComplete, and keeps every variant it built
    /// where the host can see it.
    /// </summary>
    public class WidgetVariantLifetimeManagerFactory : IWidgetVariantLifetimeManagerFactory
    {
        public List<VariantLifetimeManager> Built { get; } = new List<VariantLifetimeManager>();

        public ILifetimeManager BuildAsync(WidgetVariantBuildModel buildModel, DisposableContainer disposableContainer)
        {
            var lifetimeManager = new VariantLifetimeManager(buildModel);
            Built.Add(lifetimeManager);
            buildModel.OnBuildComplete(this, lifetimeManager);

            return lifetimeManager;
        }
    }

    /// <summary>
    /// A built variant: started once the build completes, disposed when its widget lets it go.
    /// Disposing it again changes nothing.
    /// </summary>
    public class VariantLifetimeManager : ILifetimeManager
    {
        public VariantLifetimeManager(WidgetVariantBuildModel buildModel)
        {
            BuildModel = buildModel;
        }

        public WidgetVariantBuildModel BuildModel { get; }

        public bool IsStarted { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Start()
        {
            IsStarted = true;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
