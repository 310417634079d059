/*
 * Ties a required PersonalInterviewStageCode to an evaluation parameter and its parameter type,
 * both of which are nullable.
 */
namespace Models.Recruitment
{
    public class EvaluationInterviewStageModel
    {
        public int PersonalInterviewStageCode { get; set; }
        public int? EvaluationInterviewStageCode { get; set; }
        public int? EvaluationParameterCode { get; set; }
        public int? ParameterTypeCode { get; set; }
    }
}
