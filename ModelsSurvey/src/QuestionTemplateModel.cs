using Models.Base;
using System.Collections.Generic;


namespace Models.Survey
{
    /// <summary>
    /// A reusable question and its answer lists. None of the three lists is initialised here, so
    /// each stays null until assigned.
    /// </summary>
    public class QuestionTemplateModel
    {
        /// <summary>
        /// Nullable code. QuestionTypeCode and QuestionKind are separate ints, and only
        /// QuestionTypeName carries a readable label.
        /// </summary>
        public int? QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public int QuestionKind { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public int? QuestionGrade { get; set; }
        public string QuestionTypeName { get; set; }
        public bool IsQuestionUsed { get; set; }
        public bool IsDefaultForNewJob { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the question is mandatory or not
        /// </summary>
        public bool IsMandatoryQuestion { get; set; }

        /// <summary>
        /// Gets or sets the element type code.
        /// </summary>
        /// <value>
        /// The element type code.
        /// </value>
        public byte? ElementTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the evaluation type code.
        /// </summary>
        /// <value>
        /// The evaluation type code.
        /// </value>
        public byte? EvaluationTypeCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default for PMS
        /// </summary>
        public bool IsDefaultForPMS { get; set; }


        /// <summary>
        /// Each entry brings its own Required and MaxLength rules. Rating entries carry no
        /// validation attributes at all.
        /// </summary>
        public List<MultiChoiceAnswerModel> LstMultiChoiceAnswerModel { get; set; }

        /// <summary>
        /// Gets or sets the rating answers.
        /// </summary>
        public List<RatingAnswerModel> RatingAnswers { get; set; }
        /// <summary>
        /// the ranking answers
        /// </summary>
        public List<RankingAnswerModel> RankingAnswers { get; set; }


    }
}
