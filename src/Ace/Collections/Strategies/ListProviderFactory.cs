/*
 * Resolves a list provider from the service provider by the alias given as its type name. It does
 * no configuring, and yields null when the resolved service is not an IListProvider.
 */
using Ace.Container;
using System;

namespace Ace.Collections.Strategies
{
    public class ListProviderFactory : IListProviderFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public ListProviderFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IListProvider Build(string listProviderTypeName)
        {
            return _serviceProvider.GetAliasedService(listProviderTypeName) as IListProvider;
        }
    }
}
