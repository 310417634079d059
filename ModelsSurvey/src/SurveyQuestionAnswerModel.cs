/*
 * Answer tied to a question template, survey and non-nullable category code, given as text, a
 * nullable grade or a nullable true/false flag.
 */
namespace Models.Survey
{
    public class SurveyQuestionAnswerModel
    {
        public int? SurveyQuestionAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string Ansewer { get; set; }
        public int SurveyCode { get; set; }
        public int SurveyCategoryCode { get; set; }
        
        public int? AnswerGrade { get; set; }
        public bool? IsTrue { get; set; }
    }
}
