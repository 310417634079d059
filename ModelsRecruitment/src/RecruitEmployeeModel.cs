/*
 * Implements IAuditModel so it shares the audit contract, and holds the applicant's English and
 * Arabic names, contact details, location, nationality, marital, military and visa status codes,
 * plus strings for the uploaded CV and photo.
 */
using Models.Base;

namespace Models.Recruitment
{
    /// <summary>
    /// An applicant's personal data: the CV the portal keeps for a signed-in foreigner user.
    /// </summary>
    public class RecruitEmployeeModel : IAuditModel
    {
        public int RecruitEmployeeCode { get; set; }
        /// <summary>
        /// Links the CV to the foreigner user account, while RecruitEmployeeCode is this record's
        /// own key.
        /// </summary>
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public int? CountryCode { get; set; }
        public int? CityCode { get; set; }
        public int? NationalityCode { get; set; }
        public int? MaritalStatusCode { get; set; }
        public int? MilitaryStatusCode { get; set; }
        public int? VisaStatusCode { get; set; }
        public string VisaStatusName { get; set; }
        public string CVFilePath { get; set; }
        public string PersonalPhoto { get; set; }
    }
}
