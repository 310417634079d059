/*
 * Carries a candidate's name and job name for job offer data.
 */
namespace Models.Recruitment
{
    public class CandidateJobOfferDataDto
    {
        public string CandidateName { get; set; }

        public string RecruitJobName { get; set; }
    }
}
