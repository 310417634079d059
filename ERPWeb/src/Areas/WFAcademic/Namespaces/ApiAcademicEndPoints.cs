// Gives the class whose static members the academic profile controller imports; none of them is used.
namespace ERPWeb.Areas.WFAcademic
{
    internal static class ApiAcademicEndPoints
    {
    }
}
