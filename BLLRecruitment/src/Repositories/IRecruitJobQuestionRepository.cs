/*
 * Counts the questions of one recruit job and lists them in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitJobQuestionRepository
    {
        int Count(int recruitJobCode);

        List<RecruitJobQuestionModel> GetAll(Languages lang, int recruitJobCode);
    }
}
