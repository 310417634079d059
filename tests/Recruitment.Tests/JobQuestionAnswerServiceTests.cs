/*
 * Tests how JobQuestionAnswerService judges answers and adds up grades, over an in-memory question
 * repository. Its dictionaries hold each template's right choices, its choice order, and its
 * number or date ranges. Each check first asks whether the template belongs to the job, and the
 * fake allows that only for job 10 and the codes in OnJob. Killer status comes from the job's
 * killer codes and from one applicant's saved answers for that job. The last test goes through the
 * answer controller with a fake session holding the applicant, so saving fills the same repository
 * that the grading methods then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BLL.Recruitment;
using BLL.Recruitment.Repositories;
using BLL.Recruitment.Services;
using ERPWeb.Areas.Recruitment.Controllers;
using Models.Base;
using Models.Common;
using Models.Recruitment;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// How an applicant's answers are judged: against the question's template, only for questions
    /// the job asks, and whether every killer question was answered right.
    /// </summary>
    public class JobQuestionAnswerServiceTests
    {
        /// <summary>
        /// The only job code the fake repository accepts in IsJobQuestion.
        /// </summary>
        private const int Job = 10;

        /// <summary>
        /// Each lookup falls back to an empty list or null when a template has no entry, so a test
        /// sets only the data its question type needs.
        /// </summary>
        private sealed class Questions : IJobQuestionAnswerRepository
        {
            public readonly HashSet<int> OnJob = new HashSet<int>();
            public readonly Dictionary<int, List<int>> Correct = new Dictionary<int, List<int>>();
            public readonly Dictionary<int, List<int>> Order = new Dictionary<int, List<int>>();
            public readonly Dictionary<int, NumRangeQuestionTemplateModel> NumRanges = new Dictionary<int, NumRangeQuestionTemplateModel>();
            public readonly Dictionary<int, DateRangeQuestionTemplateModel> DateRanges = new Dictionary<int, DateRangeQuestionTemplateModel>();
            public readonly List<int> Killers = new List<int>();
            public readonly List<JobQuestionAnswerModel> Answers = new List<JobQuestionAnswerModel>();

            /// <summary>
            /// The applicant's answers are filtered by job first, so an answer given for another
            /// job is never picked.
            /// </summary>
            public JobQuestionAnswerModel GetAnswer(int foreignerUserCode, int questionTemplateCode, int recruitJobCode) =>
                GetAnswers(foreignerUserCode, recruitJobCode).FirstOrDefault(p => p.QuestionTemplateCode == questionTemplateCode);
            public List<JobQuestionAnswerModel> GetAnswers(int foreignerUserCode, int recruitJobCode) =>
                Answers.Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode).ToList();
            public bool IsJobQuestion(int questionTemplateCode, int recruitJobCode) => recruitJobCode == Job && OnJob.Contains(questionTemplateCode);
            public List<int> GetCorrectChoices(int questionTemplateCode) => Correct.TryGetValue(questionTemplateCode, out var c) ? c : new List<int>();
            public List<int> GetChoicesInOrder(int questionTemplateCode) => Order.TryGetValue(questionTemplateCode, out var c) ? c : new List<int>();
            public NumRangeQuestionTemplateModel GetNumRange(int questionTemplateCode) => NumRanges.TryGetValue(questionTemplateCode, out var r) ? r : null;
            public DateRangeQuestionTemplateModel GetDateRange(int questionTemplateCode) => DateRanges.TryGetValue(questionTemplateCode, out var r) ? r : null;
            /// <summary>
            /// Returns the same list for any job; the tests fill it directly.
            /// </summary>
            public List<int> GetKillerQuestionCodes(int recruitJobCode) => Killers;
            /// <summary>
            /// Answers are appended, and an earlier answer to the same question is not replaced.
            /// </summary>
            public void Save(JobQuestionAnswerModel model) => Answers.Add(model);
        }

        private sealed class UoW : IRecruitmentUoW
        {
            public int Commit() => 1;
        }

        private static JobQuestionAnswerService Service(Questions questions) => new JobQuestionAnswerService(new UoW(), questions);

        [Fact]
        public void A_number_is_right_inside_the_range_bounds_included_and_wrong_outside()
        {
            var questions = new Questions();
            questions.OnJob.Add(1);
            // Range 3 to 5: the answers 3 and 5 count as right, and 2 and 6 do not.
            questions.NumRanges[1] = new NumRangeQuestionTemplateModel { FromNumber = 3, ToNumber = 5 };
            var service = Service(questions);

            Assert.True(service.IsNumRangeAnswerCorrect(1, 3, Job));
            Assert.True(service.IsNumRangeAnswerCorrect(1, 5, Job));
            Assert.False(service.IsNumRangeAnswerCorrect(1, 6, Job));
            Assert.False(service.IsNumRangeAnswerCorrect(1, 2, Job));
        }

        [Fact]
        public void A_date_is_judged_by_its_day_against_the_range()
        {
            var questions = new Questions();
            questions.OnJob.Add(2);
            questions.DateRanges[2] = new DateRangeQuestionTemplateModel { FromDate = new DateTime(2020, 1, 1), ToDate = new DateTime(2020, 12, 31) };
            var service = Service(questions);

            // 18:30 on the last day still passes because only the date part is compared with
            // ToDate; the next day fails.
            Assert.True(service.IsDateRangeAnswerCorrect(2, new DateTime(2020, 12, 31, 18, 30, 0), Job));
            Assert.False(service.IsDateRangeAnswerCorrect(2, new DateTime(2021, 1, 1), Job));
        }

        [Fact]
        public void A_ranking_is_right_only_in_the_questions_order()
        {
            var questions = new Questions();
            questions.OnJob.Add(3);
            // The answer must be exactly 7, 8, 9: a swapped pair fails, and so does a shorter list
            // that matches the start.
            questions.Order[3] = new List<int> { 7, 8, 9 };
            var service = Service(questions);

            Assert.True(service.IsRankingAnswerCorrect(3, new List<int> { 7, 8, 9 }, Job));
            Assert.False(service.IsRankingAnswerCorrect(3, new List<int> { 8, 7, 9 }, Job));
            Assert.False(service.IsRankingAnswerCorrect(3, new List<int> { 7, 8 }, Job));
        }

        [Fact]
        public void A_right_choice_counts_only_for_a_question_the_job_asks()
        {
            var questions = new Questions();
            questions.Correct[4] = new List<int> { 40 };
            var service = Service(questions);

            // Choice 40 is right for template 4, yet the answer is judged wrong until template 4
            // is on the job.
            Assert.False(service.IsClosedAnswerCorrect(4, 40, Job));
            questions.OnJob.Add(4);
            Assert.True(service.IsClosedAnswerCorrect(4, 40, Job));
            // 41 is not among the right choices, so the multi-choice check fails.
            Assert.False(service.IsMultiChoiceAnswerCorrect(4, 41, Job));
        }

        [Fact]
        public void Killer_status_is_failed_when_a_killer_question_is_wrong_or_unanswered()
        {
            var questions = new Questions();
            var service = Service(questions);
            // With no killer codes for the job, the status is NoKillerQuestion even though no
            // answer exists yet.
            Assert.Equal(JobQuestionAnswerService.NoKillerQuestion, service.KillerAnswerStatus(Job, 5));

            questions.Killers.AddRange(new[] { 1, 2 });
            questions.Answers.Add(new JobQuestionAnswerModel { ForeignerUserCode = 5, RecruitJobCode = Job, QuestionTemplateCode = 1, IsTrue = true, AnswerGrade = 4 });
            // Killer 1 is answered right but killer 2 has no answer, so the status is failed.
            Assert.Equal(JobQuestionAnswerService.KillerQuestionFailed, service.KillerAnswerStatus(Job, 5));

            questions.Answers.Add(new JobQuestionAnswerModel { ForeignerUserCode = 5, RecruitJobCode = Job, QuestionTemplateCode = 2, IsTrue = true, AnswerGrade = 6 });
            // Both killers are now answered right. The total grade adds the two answer grades: 4 +
            // 6 = 10.
            Assert.Equal(JobQuestionAnswerService.KillerQuestionsPassed, service.KillerAnswerStatus(Job, 5));
            Assert.Equal(10m, service.GetRecruitJobAnswersTotalGradeForUser(Job, 5));
        }

        /// <summary>
        /// The job's questions with their type, grade and killer flag, as the controller reads
        /// them.
        /// </summary>
        private sealed class JobQuestions : IRecruitJobQuestionService
        {
            public readonly List<RecruitJobQuestionModel> Rows = new List<RecruitJobQuestionModel>();
            public int GetRecruitJobQuestionsCount(int recruitJobCode) => Rows.Count(p => p.RecruitJobCode == recruitJobCode);
            public List<RecruitJobQuestionModel> GetLstRecruitJobQuestion(Languages lang, int recruitJobCode) => Rows.Where(p => p.RecruitJobCode == recruitJobCode).ToList();
        }

        private sealed class Session : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
            public override object this[string name] { get => _values.TryGetValue(name, out var v) ? v : null; set => _values[name] = value; }
        }

        private sealed class Application : HttpApplicationStateBase
        {
            /// <summary>
            /// Same as the applicant context, except that here the recruitment module is the
            /// licensed one.
            /// </summary>
            public override object this[string name] { get => name == "AppSettings" ? new AppSettings { ModulesLicenses = { [SystemModules.RECRUIT] = true } } : null; set { } }
        }

        private sealed class Context : HttpContextBase
        {
            private readonly HttpSessionStateBase _session = new Session();
            public override HttpSessionStateBase Session => _session;
            public override HttpApplicationStateBase Application { get; } = new Application();
        }

        [Fact]
        public void An_applicants_answers_earn_the_grades_the_job_gives_its_questions_and_an_open_answer_is_not_marked_right()
        {
            var questions = new Questions();
            questions.OnJob.Add(4);
            questions.Correct[4] = new List<int> { 40 };
            questions.Killers.Add(6);
            var jobQuestions = new JobQuestions();
            // Template 4 is a type-2 choice question worth 5; template 6 is a type-1 killer worth
            // 3, answered below in free text.
            jobQuestions.Rows.Add(new RecruitJobQuestionModel { RecruitJobCode = Job, QuestionTemplateCode = 4, QuestionTypeCode = 2, Grade = 5 });
            jobQuestions.Rows.Add(new RecruitJobQuestionModel { RecruitJobCode = Job, QuestionTemplateCode = 6, QuestionTypeCode = 1, Grade = 3, IsKillerQuestion = true });
            var service = Service(questions);
            var controller = new JobQuestionAnswerController(jobQuestions, service, null, null, null, null, null);
            controller.ControllerContext = new ControllerContext(new Context(), new RouteData(), controller);
            controller.Session["ForeignerLoggedUser"] = new ForeignerLoggedUser { ForeignerUserCode = 5 };

            // The client sends a grade of 50 and marks the free-text answer true; the assertions
            // show these client values do not decide the saved result.
            controller.Save(new List<JobQuestionAnswerModel>
            {
                new JobQuestionAnswerModel { RecruitJobCode = Job, QuestionTemplateCode = 4, QuestionTypeCode = 2, QuestionAnswer = "40", AnswerGrade = 50 },
                new JobQuestionAnswerModel { RecruitJobCode = Job, QuestionTemplateCode = 6, QuestionTypeCode = 1, QuestionAnswer = "Five years", IsTrue = true, AnswerGrade = 3 }
            });

            // Only the job's grade of 5 for the right choice counts: the client's 50 is replaced
            // and the free-text killer answer earns nothing.
            Assert.Equal(5m, service.GetRecruitJobAnswersTotalGradeForUser(Job, 5));
            // Killer 6 was answered in free text, which is not marked right, so the status is
            // failed.
            Assert.Equal(JobQuestionAnswerService.KillerQuestionFailed, service.KillerAnswerStatus(Job, 5));
        }
    }
}
