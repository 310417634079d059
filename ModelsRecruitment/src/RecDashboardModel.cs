/*
 * Declares a class with no members of its own for the dashboard.
 */
namespace Models.Recruitment
{
    public class RecDashboardModel
    {
    }
}
