using System.ComponentModel.DataAnnotations;
using Models.Recruitment.Resources;

namespace Models.Recruitment
{
    /// <summary>
    /// The fields an evaluation-stage e-mail template may show (@Model.X): the candidate, the job
    /// applied for and the date of the application.
    /// </summary>
    public class EvaluationStageFields
    {
        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameLabel")]
        public string CandidateName { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameArLabel")]
        public string CandidateNameAr { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "RecruitmentJobNameEnLabel")]
        public string RecruitmentJobNameEn { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "RecruitmentJobNameArLabel")]
        public string RecruitmentJobNameAr { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "DateApplyLabel")]
        public string DateApply { get; set; }
    }
}
