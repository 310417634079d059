/*
 * Holds one rating answer row: a rating number and an icon string, tied by QuestionTemplateCode to
 * its Rec_QuestionTemplate.
 */
namespace DAL.Common
{
    public partial class Rec_RatingAnswer
    {
        public int RatingAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int RatingNumber { get; set; }
        public string RatingSymbolIcon { get; set; }
    
        public virtual Rec_QuestionTemplate Rec_QuestionTemplate { get; set; }
    }
}
