/*
 * Takes the work-site repository from the DAL.Recruitment.Repositories namespace through its
 * constructor.
 */
using DAL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class WorkSiteService : IWorkSiteService
    {
        private readonly IWorkSiteRepository _repository;

        public WorkSiteService(IWorkSiteRepository repository)
        {
            _repository = repository;
        }
    }
}
