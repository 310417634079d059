/*
 * Declares an empty internal class with no fields, methods or behavior.
 */
namespace BLL.Dashboard.Personnel
{
    class AcademicApplicationsChartRepoitory
    {
    }
}
