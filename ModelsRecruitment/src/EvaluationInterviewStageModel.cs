namespace Models.Recruitment
{
    public class EvaluationInterviewStageModel
    {
    }
}
