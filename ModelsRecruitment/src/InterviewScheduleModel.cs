namespace Models.Recruitment
{
    /// <summary>
    /// An interview appointment of a candidate's applying stage; Key numbers the rows of the
    /// schedule being edited.
    /// </summary>
    public class InterviewScheduleModel
    {
        public int? Key { get; set; }
        public int JobApplyingStageCode { get; set; }
    }
}
