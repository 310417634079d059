/*
 * Gathers in one flat object a survey's name and dates, a question's text in both languages, type
 * and grade, its optional category, the stored answer text and codes, and three answer-option
 * lists (multi-choice, rating, ranking).
 */
using System;
using System.Collections.Generic;

namespace Models.Survey
{
    public class SurveyEmployeeQuestionCustomDto
    {
        public int SurveyQuestionCode { get; set; }

        public int QuestionTemplateCode { get; set; }

        public int SurveyCode { get; set; }

        /// <summary>
        /// The explicit null initialisers equal the default for these types; a question with no
        /// category keeps both null.
        /// </summary>
        public int? SurveyCategoryCode { get; set; } = null;

        public string SurveyCategoryName { get; set; } = null;

        public string QuestionTypeName { get; set; }

        public int? QuestionKind { get; set; }

        public string QuestionDescription { get; set; }

        public string QuestionDescription_Arabic { get; set; }

        public int? QuestionGrade { get; set; }

        public int QuestionTypeCode { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public  string surveyName { get; set; }
        public string AnswerText { get; set; }

        public int EmployeeSurveyQuestionAnswerCode { get; set; }
        public int EmployeeSurveyCode { get; set; }

        /// <summary>
        /// These lists are not initialised here, so they stay null until assigned; check before
        /// iterating.
        /// </summary>
        public virtual List<MultiChoiceAnswerModel> LstMultiChoiceAnswerModel { get; set; }


        /// <summary>
        /// Gets or sets the rating answers.
        /// </summary>
        public virtual List<RatingAnswerModel> RatingAnswers { get; set; }


        /// <summary>
        /// Gets or sets the ranking answers.
        /// </summary>
        public virtual List<RankingAnswerModel> RankingAnswers { get; set; }


    }
}
