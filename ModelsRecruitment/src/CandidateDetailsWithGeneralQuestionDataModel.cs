namespace Models.Recruitment
{
    /// <summary>
    /// A candidate's profile with the experience the recruitment api shows beside the general
    /// questions of the job applied for.
    /// </summary>
    public class CandidateDetailsWithGeneralQuestionDataModel
    {
        public RecruitEmployeeModel RecruitEmployee { get; set; }

        public RecruitEmployeeExperianceModel EmployeeExperiance { get; set; }
    }
}
