using System.Collections.Generic;

namespace Models.Recruitment
{
    /// <summary>
    /// A CV entered by the staff for a candidate (the CV bank): the candidate's data and experiences.
    /// </summary>
    public class AddCvOfflineModel
    {
        public ApiRecruitEmployeeModel RecruitEmployeeModel { get; set; }
        public List<RecruitEmployeeExperianceModel> RecruitEmployeeExperianceModel { get; set; }
    }
}
