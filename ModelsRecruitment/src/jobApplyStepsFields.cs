using System.ComponentModel.DataAnnotations;
using Models.Recruitment.Resources;

namespace Models.Recruitment
{
    /// <summary>
    /// The fields an interview-stage invitation template may show (@Model.X); the template editor
    /// lists them by their display names.
    /// </summary>
    public class jobApplyStepsFields
    {
        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameLabel")]
        public string CandidateName { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameArLabel")]
        public string CandidateNameAr { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "RecruitmentJobNameEnLabel")]
        public string RecruitmentJobNameEn { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "RecruitmentJobNameArLabel")]
        public string RecruitmentJobNameAr { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "InterviewDateLabel")]
        public string InterviewDate { get; set; }
    }
}
