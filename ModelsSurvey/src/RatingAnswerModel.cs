namespace Models.Survey
{
    /// <summary>
    /// One rating step of a question template. It has no validation attributes, and
    /// RatingAnswerCode is not nullable, so an unsaved entry holds 0 rather than null, as the other
    /// answer codes do.
    /// </summary>
    public class RatingAnswerModel
    {
        /// <summary>
        /// Gets or sets the rating answer code.
        /// </summary>
        /// <value>
        /// The rating answer code.
        /// </value>
        public int RatingAnswerCode { get; set; }

        /// <summary>
        /// Gets or sets the question template code.
        /// </summary>
        /// <value>
        /// The question template code.
        /// </value>
        public int QuestionTemplateCode { get; set; }

        /// <summary>
        /// Gets number of rating icon.
        /// </summary>
        public int RatingNumber { get; set; }

        /// <summary>
        /// Gets or sets the rating symbol icon.
        /// </summary>
        /// <value>
        /// The rating symbol icon.
        /// </value>
        public string RatingSymbolIcon { get; set; }

        /// <summary>
        /// Gets or sets the rec question template.
        /// </summary>
        /// <value>
        /// The rec question template.
        /// </value>
        public virtual QuestionTemplateModel Rec_QuestionTemplate { get; set; }
    }
}
