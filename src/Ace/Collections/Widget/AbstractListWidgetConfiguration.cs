/*
 * Holds a list widget's live configuration. OnInitialise copies the provider, render and layout
 * strategy configurations and the list key from the customisation model into the properties
 * ListWidgetMediator reads. The list key is kept in the inherited ActionProperties dictionary, not
 * a field, and Parameters exposes it as the only parameter.
 */
using Ace.Collections.Strategies;
using Ace.Collections.Widget.Strategies;
using Ace.Widgets.Configuration;

namespace Ace.Collections.Widget
{
    public abstract class AbstractListWidgetConfiguration : WidgetConfiguration, IListWidgetConfiguration
    {
        private IListProviderConfiguration _listProviderConfiguration;
        private IListRenderStrategyConfiguration _listRenderStrategyConfiguration;
        private IListLayoutUpdateStrategyConfiguration _listLayoutUpdateStrategyConfiguration;

        protected override object[] Parameters
        {
            // Builds a new one-element array on each read, so it reflects a key replaced later by
            // context changes.
            get
            {
                return new object[] { ListKey };
            }
        }
        public IListProviderConfiguration ListProviderConfiguration
        {
            get { return _listProviderConfiguration; }
            set { _listProviderConfiguration = value; }
        }

        public IListRenderStrategyConfiguration ListRenderStrategyConfiguration
        {
            get { return _listRenderStrategyConfiguration; }
            set { _listRenderStrategyConfiguration = value; }
        }

        public IListLayoutUpdateStrategyConfiguration ListLayoutUpdateStrategyConfiguration
        {
            get { return _listLayoutUpdateStrategyConfiguration; }
            set { _listLayoutUpdateStrategyConfiguration = value; }
        }

        public object ListKey
        {
            get 
            {
                // An absent entry reads as null, the same as a key stored as null.
                if (ActionProperties.ContainsKey(StringTable.GetStringEntry10()))
                {
                    return ActionProperties[StringTable.GetStringEntry10()];
                }

                return null;
            }
            set { ActionProperties[StringTable.GetStringEntry10()] = value; }
        }

        public ListWidgetConfigurationModel ConfigurationModel
        {
            // Hard cast: null when the customisation model is null, and an InvalidCastException
            // for any other model type.
            get { return (ListWidgetConfigurationModel)CustomisationModel; }
        }

        public string EmptyWidgetVariantType
        {
            get
            {
                return ConfigurationModel.EmptyWidgetVariantType;
            }
        }

        public string EmptyWidgetVariantName
        {
            get
            {
                return ConfigurationModel.EmptyWidgetVariantName;
            }
        }

        protected AbstractListWidgetConfiguration() : base(null)
        {
            // Same string that ContainerRegistration uses as ListWidgetMediator's alias.
            mediatorType = StringTable.GetStringEntry0();
        }

        protected override void OnInitialise()
        {
            if (ConfigurationModel == null)
            {
                return;
            }

            ListProviderConfiguration = ConfigurationModel.ListProviderConfiguration;
            ListRenderStrategyConfiguration = ConfigurationModel.ListRenderStrategyConfiguration;
            ListLayoutUpdateStrategyConfiguration = ConfigurationModel.ListLayoutUpdateStrategyConfiguration;

            // Only a non-null model key overwrites, so a key already in ActionProperties survives
            // a model without one.
            if (ConfigurationModel.ListKey != null)
            {
                ListKey = ConfigurationModel.ListKey;
            }
        }
    }
}
