// Gives the namespace that the academic controllers import; no member of it is used.
namespace ERPWeb.Areas.WFAdmin
{
    internal static class AcademicWFAdminNamespace
    {
    }
}
