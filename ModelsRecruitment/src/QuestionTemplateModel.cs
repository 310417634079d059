namespace Models.Recruitment
{
    public class QuestionTemplateModel
    {
        public int QuestionTemplateCode { get; set; }
    }
}
