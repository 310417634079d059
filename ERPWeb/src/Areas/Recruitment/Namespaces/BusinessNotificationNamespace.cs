// Gives the namespace that the candidates' evaluation controller imports; no member of it is used.
namespace ERPWeb.Business.Notification
{
    internal static class BusinessNotificationNamespace
    {
    }
}
