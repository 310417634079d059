/*
 * Carries an answer record keyed by question template, survey and employee-survey codes; the
 * answer can be text, a nullable grade or a nullable true/false flag.
 */
namespace Models.Survey
{
    public class EmployeeSurveyQuestionAnswerModel
    {
        public int? EmployeeSurveyQuestionAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int SurveyCode { get; set; }
        public string AnswerText { get; set; }
        public int? AnswerGrade { get; set; }
        public bool? IsTrue { get; set; }
        public int QuestionTypeCode { get; set; }
        public int EmployeeSurveyCode { get; set; }
        /// <summary>
        /// Nullable, so an answer can exist with no category.
        /// </summary>
        public int? SurveyCategoryCode { get; set; }
    }
}
