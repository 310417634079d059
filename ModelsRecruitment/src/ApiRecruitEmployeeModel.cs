/*
 * Api form of an applicant: its code, a foreigner user password and an optional country.
 */
namespace Models.Recruitment
{
    public class ApiRecruitEmployeeModel
    {
        public int RecruitEmployeeCode { get; set; }

        public string ForeignerUserPassword { get; set; }

        public int? CountryCode { get; set; }
    }
}
