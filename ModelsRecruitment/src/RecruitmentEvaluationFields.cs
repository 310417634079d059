using System.ComponentModel.DataAnnotations;
using Models.Recruitment.Resources;

namespace Models.Recruitment
{
    /// <summary>
    /// The fields a recruitment-evaluation e-mail template to the candidate may show (@Model.X).
    /// </summary>
    public class RecruitmentEvaluationFields
    {
        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameLabel")]
        public string CandidateName { get; set; }

        [Display(ResourceType = typeof(RecruitJobRes), Name = "CandidateNameArLabel")]
        public string CandidateNameAr { get; set; }
    }
}
