/*
 * Implements IEvaluationParameterRepository over the RecruitmentEntities passed to its
 * constructor, kept in a read-only field.
 */
using BLL.Recruitment.Repositories;

namespace DAL.Recruitment.Repositories
{
    public class EvaluationParameterRepository : IEvaluationParameterRepository
    {
        private readonly RecruitmentEntities _context;

        public EvaluationParameterRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
