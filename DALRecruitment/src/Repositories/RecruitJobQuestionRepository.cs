/*
 * Reads the screening questions attached to a job: either just their count, or the full list with
 * each question's text taken from its QuestionTemplate in the requested language.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobQuestionRepository : IRecruitJobQuestionRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitJobQuestionRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int Count(int recruitJobCode)
        {
            // Counts on the server; a job with no questions gives 0.
            return _context.RecruitJobQuestion.Count(p => p.RecruitJobCode == recruitJobCode);
        }

        public List<RecruitJobQuestionModel> GetAll(Languages lang, int recruitJobCode)
        {
            // Evaluated once before the query, so the name choice inside it is one value fixed per
            // call, not decided per row.
            var arabic = lang == Languages.Arabic;
            // Inner join: a question whose template code has no QuestionTemplate row is left out.
            // The question code breaks ties in OrderNo, e.g. OrderNo 1,1,2 with codes 7,5,3 gives
            // the order 5,7,3.
            return (from question in _context.RecruitJobQuestion.AsNoTracking()
                    where question.RecruitJobCode == recruitJobCode
                    join template in _context.QuestionTemplate on question.QuestionTemplateCode equals template.QuestionTemplateCode
                    orderby question.OrderNo, question.RecruitJobQuestionCode
                    select new RecruitJobQuestionModel
                    {
                        RecruitJobQuestionCode = question.RecruitJobQuestionCode,
                        RecruitJobCode = question.RecruitJobCode,
                        QuestionTemplateCode = question.QuestionTemplateCode,
                        QuestionName = arabic ? template.Arabic_Name : template.Name,
                        QuestionTypeCode = template.QuestionTypeCode,
                        IsMandatoryQuestion = question.IsMandatoryQuestion,
                        IsKillerQuestion = question.IsKillerQuestion,
                        Grade = question.Grade,
                        OrderNo = question.OrderNo
                    }).ToList();
        }
    }
}
