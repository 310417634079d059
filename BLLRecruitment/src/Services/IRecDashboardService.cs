/*
 * Declares no members; RecDashboardService implements it while holding a DAL repository.
 */
namespace BLL.Recruitment.Services
{
    public interface IRecDashboardService
    {
    }
}
