/*
 * Reads a job's questions through the repository: a count, or the full list with names in the
 * language given. Neither call writes, so this service has no unit of work or OperationResult.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The questions a published job asks, in their order.
    /// </summary>
    public class RecruitJobQuestionService : IRecruitJobQuestionService
    {
        private readonly IRecruitJobQuestionRepository _repository;

        public RecruitJobQuestionService(IRecruitJobQuestionRepository repository)
        {
            _repository = repository;
        }

        public int GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            return _repository.Count(recruitJobCode);
        }

        public List<RecruitJobQuestionModel> GetLstRecruitJobQuestion(Languages lang, int recruitJobCode)
        {
            return _repository.GetAll(lang, recruitJobCode);
        }
    }
}
