namespace Models.Recruitment
{
    /// <summary>
    /// The value an interview result gives one evaluation parameter of the interview stage.
    /// </summary>
    public class JobApplyingStageEvaluationModel
    {
        public int EvaluationInterviewStageCode { get; set; }

        public string ParameterValue { get; set; }

        public int JobApplyingStageDetailCode { get; set; }
    }
}
