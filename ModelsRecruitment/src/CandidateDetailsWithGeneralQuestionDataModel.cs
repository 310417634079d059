namespace Models.Recruitment
{
    public class CandidateDetailsWithGeneralQuestionDataModel
    {
    }
}
