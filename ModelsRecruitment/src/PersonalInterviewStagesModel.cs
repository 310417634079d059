/*
 * An interview stage with Subject and Body text alongside its Name and Arabic_Name.
 */
namespace Models.Recruitment
{
    public class PersonalInterviewStagesModel
    {
        public int? PersonalInterviewStageCode { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
