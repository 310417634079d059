using System.Collections.Generic;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobQuestionAnswerRepository
    {
        JobQuestionAnswerModel GetAnswer(int foreignerUserCode, int questionTemplateCode, int recruitJobCode);

        List<JobQuestionAnswerModel> GetAnswers(int foreignerUserCode, int recruitJobCode);

        /// <summary>
        /// Whether the published job asks the question.
        /// </summary>
        bool IsJobQuestion(int questionTemplateCode, int recruitJobCode);

        List<int> GetCorrectChoices(int questionTemplateCode);

        List<int> GetChoicesInOrder(int questionTemplateCode);

        NumRangeQuestionTemplateModel GetNumRange(int questionTemplateCode);

        DateRangeQuestionTemplateModel GetDateRange(int questionTemplateCode);

        List<int> GetKillerQuestionCodes(int recruitJobCode);

        /// <summary>
        /// Adds the answer, or replaces the applicant's earlier answer to the same question of the job.
        /// </summary>
        void Save(JobQuestionAnswerModel model);
    }
}
