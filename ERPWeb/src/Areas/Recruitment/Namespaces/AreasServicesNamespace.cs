// Gives the namespace that the recruitment dashboard controllers import; no member of it is used.
namespace ERPWeb.Areas.Services
{
    internal static class AreasServicesNamespace
    {
    }
}
