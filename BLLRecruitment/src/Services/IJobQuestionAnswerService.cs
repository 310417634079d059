/*
 * Contract for checking and storing an applicant's answers to a recruit job's questions. It has
 * one check per answer type, a total grade, a killer-question status, and Save, whose committed
 * row count lands in OperationResult. JobQuestionAnswerService fails every check when the question
 * does not belong to the job. The total sums AnswerGrade and skips nulls, so grades 2, null and 3
 * give 5, and no answers give 0.
 */
using System;
using System.Collections.Generic;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IJobQuestionAnswerService
    {
        int OperationResult { get; }

        JobQuestionAnswerModel GetRecruitJobAnswer(int foreignerUserCode, int questionTemplateCode, int recruitJobCode);

        List<JobQuestionAnswerModel> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode);

        bool IsClosedAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode);

        bool IsNumRangeAnswerCorrect(int questionTemplateCode, int number, int recruitJobCode);

        bool IsDateRangeAnswerCorrect(int questionTemplateCode, DateTime date, int recruitJobCode);

        bool IsMultiChoiceAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode);

        bool IsRatingAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode);

        bool IsRankingAnswerCorrect(int questionTemplateCode, List<int> ranking, int recruitJobCode);

        decimal? GetRecruitJobAnswersTotalGradeForUser(int recruitJobCode, int foreignerUserCode);

        int KillerAnswerStatus(int recruitJobCode, int foreignerUserCode);

        void Save(JobQuestionAnswerModel model);
    }
}
