/*
 * Implements both IQuestionTemplateService, which declares no members, and
 * IRecruitmentService<QuestionTemplateModel>, keeping only the repository it is given.
 */
using BLL.Recruitment.Repositories;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class QuestionTemplateService : IQuestionTemplateService, IRecruitmentService<QuestionTemplateModel>
    {
        private readonly IQuestionTemplateRepository _repository;

        public QuestionTemplateService(IQuestionTemplateRepository repository)
        {
            _repository = repository;
        }
    }
}
