/*
 * Api payload that pairs a common foreigner user model with an applicant record.
 */
namespace Models.Recruitment
{
    public class ApiForeignerUserAndCandidatesCustom
    {
        public Models.Common.ForeignerUserModel ForeignerUserNavigation { get; set; }
        public ApiRecruitEmployeeModel RecruitEmployeeNavigation { get; set; }
    }
}
