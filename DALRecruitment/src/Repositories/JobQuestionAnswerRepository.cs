/*
 * Reads a candidate's answers to a job's screening questions, plus what grading needs: correct
 * choices, choice order, number and date ranges, and killer questions. It also stores answers.
 * Answer reads share Query, which filters by candidate and RecruitJob and orders by
 * JobQuestionAnswerCode. Save finds the answer by candidate, job and question, adding a row when
 * none is stored; the change reaches the database only when the context saves.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobQuestionAnswerRepository : IJobQuestionAnswerRepository
    {
        private readonly RecruitmentEntities _context;

        public JobQuestionAnswerRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public JobQuestionAnswerModel GetAnswer(int foreignerUserCode, int questionTemplateCode, int recruitJobCode)
        {
            // The question filter runs in SQL on top of Query. If several rows match, the lowest
            // JobQuestionAnswerCode wins; null when none is stored.
            return Query(foreignerUserCode, recruitJobCode).FirstOrDefault(p => p.QuestionTemplateCode == questionTemplateCode);
        }

        public List<JobQuestionAnswerModel> GetAnswers(int foreignerUserCode, int recruitJobCode)
        {
            return Query(foreignerUserCode, recruitJobCode).ToList();
        }

        public bool IsJobQuestion(int questionTemplateCode, int recruitJobCode)
        {
            // Runs as a single existence query: true when the question is attached to the job.
            return _context.RecruitJobQuestion.Any(p => p.QuestionTemplateCode == questionTemplateCode && p.RecruitJobCode == recruitJobCode);
        }

        public List<int> GetCorrectChoices(int questionTemplateCode)
        {
            // Returns the codes of the choices marked IsCorrect. Empty when the question has none
            // or does not exist.
            return _context.QuestionTemplateAnswer.Where(p => p.QuestionTemplateCode == questionTemplateCode && p.IsCorrect)
                .Select(p => p.QuestionTemplateAnswerCode).ToList();
        }

        public List<int> GetChoicesInOrder(int questionTemplateCode)
        {
            // Sorts by OrderNo, with the answer code breaking ties. For example, (code 7, OrderNo
            // 1), (code 5, OrderNo 1) and (code 9, OrderNo 0) give 9, 5, 7.
            return _context.QuestionTemplateAnswer.Where(p => p.QuestionTemplateCode == questionTemplateCode)
                .OrderBy(p => p.OrderNo).ThenBy(p => p.QuestionTemplateAnswerCode)
                .Select(p => p.QuestionTemplateAnswerCode).ToList();
        }

        public NumRangeQuestionTemplateModel GetNumRange(int questionTemplateCode)
        {
            // Copies the range bounds as stored; null when no QuestionTemplate has the code.
            return _context.QuestionTemplate.Where(p => p.QuestionTemplateCode == questionTemplateCode)
                .Select(p => new NumRangeQuestionTemplateModel
                {
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionTypeCode = p.QuestionTypeCode,
                    FromNumber = p.FromNumber,
                    ToNumber = p.ToNumber
                }).FirstOrDefault();
        }

        public DateRangeQuestionTemplateModel GetDateRange(int questionTemplateCode)
        {
            // Same shape as GetNumRange but with the date bounds; null for an unknown code.
            return _context.QuestionTemplate.Where(p => p.QuestionTemplateCode == questionTemplateCode)
                .Select(p => new DateRangeQuestionTemplateModel
                {
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionTypeCode = p.QuestionTypeCode,
                    FromDate = p.FromDate,
                    ToDate = p.ToDate
                }).FirstOrDefault();
        }

        public List<int> GetKillerQuestionCodes(int recruitJobCode)
        {
            // Returns the question codes the job flags as killer questions; empty when it has
            // none.
            return _context.RecruitJobQuestion.Where(p => p.RecruitJobCode == recruitJobCode && p.IsKillerQuestion)
                .Select(p => p.QuestionTemplateCode).ToList();
        }

        public void Save(JobQuestionAnswerModel model)
        {
            // A tracked query, so SaveChanges updates an existing answer changed below.
            var entity = _context.JobQuestionAnswer.FirstOrDefault(p => p.ForeignerUserCode == model.ForeignerUserCode
                                                                        && p.RecruitJobCode == model.RecruitJobCode
                                                                        && p.QuestionTemplateCode == model.QuestionTemplateCode);
            if (entity == null)
            {
                // Key fields are set only on a new row. Add makes the row tracked, so values
                // assigned after it still go into the insert.
                entity = new JobQuestionAnswer
                {
                    ForeignerUserCode = model.ForeignerUserCode,
                    RecruitJobCode = model.RecruitJobCode,
                    QuestionTemplateCode = model.QuestionTemplateCode
                };
                _context.JobQuestionAnswer.Add(entity);
            }
            // Runs for new and existing rows alike, overwriting type, answer, truth flag and grade
            // with the model's values.
            entity.QuestionTypeCode = model.QuestionTypeCode;
            entity.QuestionAnswer = model.QuestionAnswer;
            entity.IsTrue = model.IsTrue;
            entity.AnswerGrade = model.AnswerGrade;
        }

        private IQueryable<JobQuestionAnswerModel> Query(int foreignerUserCode, int recruitJobCode)
        {
            // Only builds the query; each caller adds its own filter or materialization.
            return _context.JobQuestionAnswer.AsNoTracking()
                .Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode)
                .OrderBy(p => p.JobQuestionAnswerCode)
                .Select(p => new JobQuestionAnswerModel
                {
                    JobQuestionAnswerCode = p.JobQuestionAnswerCode,
                    ForeignerUserCode = p.ForeignerUserCode,
                    RecruitJobCode = p.RecruitJobCode,
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionTypeCode = p.QuestionTypeCode,
                    QuestionAnswer = p.QuestionAnswer,
                    IsTrue = p.IsTrue,
                    AnswerGrade = p.AnswerGrade
                });
        }
    }
}
