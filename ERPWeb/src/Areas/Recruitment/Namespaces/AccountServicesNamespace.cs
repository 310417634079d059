// Gives the namespace that the undeclared-positions controller imports; no member of it is used.
namespace ERPWeb.IServices.Account
{
    internal static class AccountServicesNamespace
    {
    }
}
