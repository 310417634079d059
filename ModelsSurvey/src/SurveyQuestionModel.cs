/*
 * Links a question template to a survey and optional category, carrying flat template fields
 * (type, kind, text in both languages, grade) and an answer text alongside full SurveyCategory,
 * QuestionTemplate and Survey objects.
 */
namespace Models.Survey
{
    public class SurveyQuestionModel
    {
        public int SurveyQuestionCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int SurveyCode { get; set; }
        public int? SurveyCategoryCode { get; set; }
        public string SurveyCategoryName { get; set; }
        public string QuestionTypeName { get; set; }
        public int? QuestionKind { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public int? QuestionGrade { get; set; }
        public int QuestionTypeCode { get; set; }
        public string AnswerText{ get; set; }
        /// <summary>
        /// Not nullable, so a question with no stored answer still carries a code, 0 by default.
        /// </summary>
        public int EmployeeSurveyQuestionAnswerCode { get; set; }

        /// <summary>
        /// the survey category model
        /// </summary>
        public SurveyCategoryModel SurveyCategory { get; set; }

        /// <summary>
        /// the question template model
        /// </summary>
        public QuestionTemplateModel QuestionTemplate { get; set; }

        /// <summary>
        /// the survey model
        /// </summary>
        public SurveyModel Survey { get; set; }
    }
}
