/*
 * A personal interview stage with its code, subject and body text.
 */
namespace Models.Recruitment
{
    public class PersonalInterviewStagesModel
    {
        public int PersonalInterviewStageCode { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
