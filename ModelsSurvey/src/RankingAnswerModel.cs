/*
 * Describes one ranking answer for a question template, with English and Arabic descriptions under
 * the same required and 250-character checks as the multi-choice answer.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations;
using Models.Common.Resources;

namespace Models.Survey
{
    public class RankingAnswerModel
    {
        public int? RankingAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }


        [Required(ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionExceededMaxLength")]
        public string AnswerDescription { get; set; }

        [Required(ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionArabicRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionExceededMaxLength")]
        public string AnswerDescription_Arabic { get; set; }

        /// <summary>
        /// Plain int with no validation attribute, so any value, zero or negative included, passes
        /// model validation.
        /// </summary>
        public int RankingAnswerCorrect { get; set; }


    }
}
