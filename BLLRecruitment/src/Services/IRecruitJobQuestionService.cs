/*
 * Counts a recruit job's questions and lists those questions in a requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitJobQuestionService
    {
        int GetRecruitJobQuestionsCount(int recruitJobCode);

        List<RecruitJobQuestionModel> GetLstRecruitJobQuestion(Languages lang, int recruitJobCode);
    }
}
