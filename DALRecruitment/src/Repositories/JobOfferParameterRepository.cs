/*
 * Implements IJobOfferParameterRepository over the RecruitmentEntities passed to its constructor,
 * kept in a read-only field.
 */
using BLL.Recruitment.Repositories;

namespace DAL.Recruitment.Repositories
{
    public class JobOfferParameterRepository : IJobOfferParameterRepository
    {
        private readonly RecruitmentEntities _context;

        public JobOfferParameterRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
