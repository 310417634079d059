/*
 * Keeps the shared recruitment context for question templates and declares two repository
 * interfaces, but defines no queries or writes of its own.
 */
using BLL.Recruitment.Repositories;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class QuestionTemplateRepository : IQuestionTemplateRepository, IRecruitmentRepository<QuestionTemplateModel>
    {
        private readonly RecruitmentEntities _context;

        public QuestionTemplateRepository(RecruitmentEntities context)
        {
            _context = context;
        }
    }
}
