// Gives the namespace that the academic controllers import; no member of it is used.
namespace ERPWeb.Areas.MPSP
{
    internal static class AcademicMPSPNamespace
    {
    }
}
