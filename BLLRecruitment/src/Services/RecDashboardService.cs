/*
 * Keeps the dashboard repository, taken from the DAL namespace, in a read-only field. The
 * interface declares no members.
 */
using DAL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class RecDashboardService : IRecDashboardService
    {
        private readonly IRecDashboardRepository _repository;

        public RecDashboardService(IRecDashboardRepository repository)
        {
            _repository = repository;
        }
    }
}
