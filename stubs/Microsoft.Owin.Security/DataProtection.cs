// Stand-in for Microsoft.Owin.Security's data protection (the package is not served): the members SignalR.Core calls.
using System.Security.Cryptography;
using System.Text;
using Owin;

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector
    {
        byte[] Protect(byte[] userData);
        byte[] Unprotect(byte[] protectedData);
    }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }

    /// <summary>
    /// Protects with ProtectedData, the purposes joined into its entropy.
    /// </summary>
    public class DpapiDataProtectionProvider : IDataProtectionProvider
    {
        private readonly string _appName;

        public DpapiDataProtectionProvider(string appName)
        {
            _appName = appName;
        }

        public IDataProtector Create(params string[] purposes)
        {
            return new Protector(Encoding.UTF8.GetBytes(_appName + "." + string.Join(".", purposes)));
        }

        private class Protector : IDataProtector
        {
            private readonly byte[] _entropy;

            public Protector(byte[] entropy)
            {
                _entropy = entropy;
            }

            public byte[] Protect(byte[] userData) => ProtectedData.Protect(userData, _entropy, DataProtectionScope.CurrentUser);

            public byte[] Unprotect(byte[] protectedData) => ProtectedData.Unprotect(protectedData, _entropy, DataProtectionScope.CurrentUser);
        }
    }

    public static class AppBuilderExtensions
    {
        /// <summary>
        /// The provider the host put in the app's properties, if any.
        /// </summary>
        public static IDataProtectionProvider GetDataProtectionProvider(this IAppBuilder app)
        {
            return app.Properties != null && app.Properties.TryGetValue("security.DataProtectionProvider", out var provider) ? provider as IDataProtectionProvider : null;
        }
    }
}
