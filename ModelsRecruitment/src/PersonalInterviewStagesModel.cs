namespace Models.Recruitment
{
    public class PersonalInterviewStagesModel
    {
        public int PersonalInterviewStageCode { get; set; }
    }
}
