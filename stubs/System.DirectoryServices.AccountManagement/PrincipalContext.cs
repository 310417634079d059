// Stand-in for System.DirectoryServices.AccountManagement's PrincipalContext (not in Mono). There is no domain
// or machine account store here, so no user name and password are ever valid: ValidateCredentials refuses.
namespace System.DirectoryServices.AccountManagement
{
    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType)
        {
            ContextType = contextType;
        }

        public ContextType ContextType { get; }

        public bool ValidateCredentials(string userName, string password)
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
