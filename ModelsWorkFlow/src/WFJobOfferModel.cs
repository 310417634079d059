/*
 * Holds a job offer made to an outside candidate: the candidate's names, phone, email and
 * identity, the job the offer belongs to, its parameter rows and the master request approval data.
 */
using Models.Common.Resources;
using Models.Recruitment.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class WFJobOfferModel
    {
        public int? JobOfferCode { get; set; }

        public int RecruitJobCode { get; set; }

        public int ForeignerUserCode { get; set; }

        /// <summary>
        /// Name and Arabic name are required and capped at 150 characters, with messages from the
        /// security user resources. The phone is required but has no length limit, and the email
        /// has no validation.
        /// </summary>
        [Display(ResourceType = typeof(SecurityUserRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(SecurityUserRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(SecurityUserRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string ForeignerName { get; set; }

        [Display(ResourceType = typeof(SecurityUserRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(SecurityUserRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(SecurityUserRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string ForeignerArabic_Name { get; set; }

        [Display(ResourceType = typeof(RecruitEmployeeRes), Name = "PhoneNumberLabel")]
        [Required(ErrorMessageResourceType = typeof(RecruitEmployeeRes), ErrorMessageResourceName = "PhoneNumberRequired")]
        public string ForeignerPhoneNumber { get; set; }

        public string ForeignerEmail { get; set; }

        public List<WFJobOfferDetailModel> JobOfferDetails { get; set; }

        public int? MasterRequestCode { get; set; }
        public byte MainType { get; set; }
        public bool HaveAnyApproval { get; set; }
        public byte DepartmentApproval { get; set; }
        public string Notes { get; set; }

        public string SectionCode { get; set; }

        public byte NationalityCode { get; set; }

        public int CountryCode { get; set; }
        public string IdentityNumber { get; set; }

        /// <summary>
        /// Creates an empty details list so callers can add parameter rows right away; it becomes
        /// null only if a caller sets it to null.
        /// </summary>
        public WFJobOfferModel()
        {
            JobOfferDetails = new List<WFJobOfferDetailModel>();
        }

    }

}
