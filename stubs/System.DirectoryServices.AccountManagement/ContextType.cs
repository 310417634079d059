// Part of the directory sign-in stand-in: the account store a context works against.
namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain,
        ApplicationDirectory
    }
}
