using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// An applicant's answers to a published job's questions. An answer counts only for a question
    /// the job asks; what is right comes from the question's template: its correct choices (closed,
    /// multiple choice, rating), its range (number, date) or the order of its choices (ranking).
    /// </summary>
    public class JobQuestionAnswerService : IJobQuestionAnswerService
    {
        /// <summary>KillerAnswerStatus: the job asks no killer question.</summary>
        public const int NoKillerQuestion = 0;

        /// <summary>KillerAnswerStatus: every killer question was answered right.</summary>
        public const int KillerQuestionsPassed = 1;

        /// <summary>KillerAnswerStatus: a killer question was left out or answered wrong.</summary>
        public const int KillerQuestionFailed = 2;

        private readonly IRecruitmentUoW _uow;
        private readonly IJobQuestionAnswerRepository _repository;

        public JobQuestionAnswerService(IRecruitmentUoW uow, IJobQuestionAnswerRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public JobQuestionAnswerModel GetRecruitJobAnswer(int foreignerUserCode, int questionTemplateCode, int recruitJobCode)
        {
            return _repository.GetAnswer(foreignerUserCode, questionTemplateCode, recruitJobCode);
        }

        public List<JobQuestionAnswerModel> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode)
        {
            return _repository.GetAnswers(foreignerUserCode, recruitJobCode);
        }

        public bool IsClosedAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode)
        {
            return IsCorrectChoice(questionTemplateCode, answerId, recruitJobCode);
        }

        public bool IsMultiChoiceAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode)
        {
            return IsCorrectChoice(questionTemplateCode, answerId, recruitJobCode);
        }

        public bool IsRatingAnswerCorrect(int questionTemplateCode, int answerId, int recruitJobCode)
        {
            return IsCorrectChoice(questionTemplateCode, answerId, recruitJobCode);
        }

        public bool IsNumRangeAnswerCorrect(int questionTemplateCode, int number, int recruitJobCode)
        {
            if (!_repository.IsJobQuestion(questionTemplateCode, recruitJobCode))
                return false;
            var range = _repository.GetNumRange(questionTemplateCode);
            return range != null && (!range.FromNumber.HasValue || number >= range.FromNumber) && (!range.ToNumber.HasValue || number <= range.ToNumber);
        }

        public bool IsDateRangeAnswerCorrect(int questionTemplateCode, DateTime date, int recruitJobCode)
        {
            if (!_repository.IsJobQuestion(questionTemplateCode, recruitJobCode))
                return false;
            var range = _repository.GetDateRange(questionTemplateCode);
            return range != null && (!range.FromDate.HasValue || date.Date >= range.FromDate.Value.Date) && (!range.ToDate.HasValue || date.Date <= range.ToDate.Value.Date);
        }

        /// <summary>
        /// Right when the applicant put every choice of the question in the question's order.
        /// </summary>
        public bool IsRankingAnswerCorrect(int questionTemplateCode, List<int> ranking, int recruitJobCode)
        {
            if (!_repository.IsJobQuestion(questionTemplateCode, recruitJobCode))
                return false;
            var order = _repository.GetChoicesInOrder(questionTemplateCode);
            return order.Count > 0 && order.SequenceEqual(ranking ?? new List<int>());
        }

        public decimal? GetRecruitJobAnswersTotalGradeForUser(int recruitJobCode, int foreignerUserCode)
        {
            return _repository.GetAnswers(foreignerUserCode, recruitJobCode).Sum(p => p.AnswerGrade);
        }

        public int KillerAnswerStatus(int recruitJobCode, int foreignerUserCode)
        {
            var killers = _repository.GetKillerQuestionCodes(recruitJobCode);
            if (killers.Count == 0)
                return NoKillerQuestion;
            var right = _repository.GetAnswers(foreignerUserCode, recruitJobCode).Where(p => p.IsTrue == true).Select(p => p.QuestionTemplateCode);
            return killers.All(right.Contains) ? KillerQuestionsPassed : KillerQuestionFailed;
        }

        /// <summary>
        /// Keeps one answer for each applicant, job and question: answering again replaces it.
        /// </summary>
        public void Save(JobQuestionAnswerModel model)
        {
            _repository.Save(model);
            OperationResult = _uow.Commit();
        }

        private bool IsCorrectChoice(int questionTemplateCode, int answerId, int recruitJobCode)
        {
            return _repository.IsJobQuestion(questionTemplateCode, recruitJobCode)
                   && _repository.GetCorrectChoices(questionTemplateCode).Contains(answerId);
        }
    }
}
