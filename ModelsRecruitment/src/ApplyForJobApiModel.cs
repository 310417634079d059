/*
 * Api payload for a job application: its optional code, the published job, the applicant, an
 * optional hire flag and a notification url.
 */
namespace Models.Recruitment
{
    public class ApplyForJobApiModel
    {
        public int? ApplyForJobCode { get; set; }

        public int RecruitJobCode { get; set; }

        public int ForeignerUserCode { get; set; }

        public bool? IsHired { get; set; }

        public string NotificationUrl { get; set; }
    }
}
