using System;
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// An applicant's application for a published job: submitted with the grade of its answers.
    /// </summary>
    public class ApplyForJobModel : IAuditModel
    {
        public int? ApplyForJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int RecruitJobCode { get; set; }
        public string RecruitJobName { get; set; }
        public DateTime? ApplyDate { get; set; }
        public bool IsSubmitted { get; set; }
        public DateTime? SubmissionDate { get; set; }
        public string SubmissionDateHijri { get; set; }
        public decimal? TotalGrade { get; set; }
        public bool HaveQuestion { get; set; }
        public int? killerQuestion { get; set; }
        public bool IsHired { get; set; }
    }
}
