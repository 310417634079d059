// Gives the namespace that the employee delegation controller imports; no member of it is used
// (its audit log goes through BaseController.LogAsync).
namespace ERPWeb.Areas.Logging.Services
{
    internal static class LoggingServicesNamespace
    {
    }
}
