/*
 * Holds only the code of one personal interview stage record.
 */
namespace Models.Recruitment
{
    public class EvaluationInterviewStageModel
    {
        public int PersonalInterviewStageCode { get; set; }
    }
}
