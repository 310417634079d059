/*
 * Describes one answer choice of a question template in English and Arabic, with data-annotation
 * rules that reject a missing description or one over 250 characters, plus an IsTrue flag.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations;
using Models.Common.Resources;

namespace Models.Survey
{
    public class MultiChoiceAnswerModel : IAuditModel
    {
        public int? MultiChoiceAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }


        [Required(ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionExceededMaxLength")]
        public string AnswerDescription { get; set; }

        /// <summary>
        /// The length rule reuses the English field's message, so both length errors read alike;
        /// only the required message differs.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionArabicRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(QuestionTemplateRes), ErrorMessageResourceName = "AnswerDescriptionExceededMaxLength")]
        public string AnswerDescription_Arabic { get; set; }



        public bool IsTrue { get; set; }
    }
}
