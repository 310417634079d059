/*
 * A candidate for a recruit job, with an Email and a PhoneNumber for contact. IsHired is a bool?
 * and can be true, false or unset.
 */
namespace Models.Recruitment
{
    public class RecruitJobCandidatesModel
    {
        public int? ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public bool? IsHired { get; set; }
    }
}
