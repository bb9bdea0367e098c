// Stand-in for Cimetrix's service locator, which these machines lack. It is not Cimetrix's code.
namespace Cimetrix.Library
{
    using System;

    /// <summary>
    /// One shared instance of the service, made on first use.
    /// </summary>
    public static class ServiceLocator<TInterface, TImplementation>
        where TImplementation : TInterface, new()
    {
        private static readonly Lazy<TInterface> mService = new Lazy<TInterface>(() => new TImplementation());

        public static TInterface Service
        {
            get { return mService.Value; }
        }
    }
}
