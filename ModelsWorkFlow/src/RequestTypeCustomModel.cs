/*
 * Gathers request models of several kinds. There are display fields for health certificate and
 * helpdesk requests, which extend RequestFields, a helpdesk request and its grid row, and a sync
 * log entry. Two link rows tie a vacation type to a general type or to a nationality. The health
 * certificate fields keep a new set and an old set side by side so both can be shown.
 */
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    #region Master Request cAN BE un updated

    public class HealthCertificateRequestFields : RequestFields
    {
        /// <summary>
        /// Display names here are string literals rather than nameof, so a renamed resource entry
        /// is not caught at compile time.
        /// </summary>
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "HealthCertificateTypeEnglishName")]
        public string HealthCertificateTypeEnglish_Name { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "HealthCertificateTypeArabicName")]
        public string HealthCertificateTypeArabic_Name { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "NewCardNumberLabel")]
        public string CardNumber { get; set; }
        /// <summary>
        /// Dates are strings, so no date parsing or validation happens in this class.
        /// </summary>
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "NewIssueDateLabel")]
        public string IssueDate { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "NewExpireDateLabel")]
        public string ExpireDate { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "NewIssuePlaceLabel")]
        public string IssuePlace { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "NewEndTrainingDateLabel")]
        public string EndTrainingDate { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "OldCardNumberLabel")]
        public string OldCardNumber { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "OldIssueDateLabel")]
        public string OldIssueDate { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "OldExpireDateLabel")]
        public string OldExpireDate { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "OldIssuePlaceLabel")]
        public string OldIssuePlace { get; set; }
        [Display(ResourceType = typeof(HealthCertificateRequestRes), Name = "OldEndTrainingDateLabel")]
        public string OldEndTrainingDate { get; set; }
    }
    public class HelpdeskRequestFields : RequestFields
    {
        [Display(ResourceType = typeof(WFCommonRes), Name = "TitleLabel")]
        public string Title { get; set; }
        /// <summary>
        /// Description has no Display attribute, so its label falls back to the property name.
        /// </summary>
        public string Description { get; set; }
    }


    public class HelpdeskRequestModel
    {
        public int? MasterRequestCode { get; set; }
        public string Title { get; set; }
        public int AppModuleCode { get; set; }
        public string AppModuleName { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int HelpdeskStatusCode { get; set; }
        public string HelpdeskTypeName { get; set; }
        public string HelpdeskStatusName { get; set; }
        public string CustomerComment { get; set; }
        /// <summary>
        /// Nullable, so a helpdesk request can exist without a linked work item id.
        /// </summary>
        public int? AzureDevOpsWorkItemId { get; set; }
    }


    /// <summary>
    /// Repeats the helpdesk fields on top of the shared master request grid row, so this class and
    /// HelpdeskRequestModel stay in step only by hand.
    /// </summary>
    public class HelpdeskRequestGridModel : WfMasterRequestOutPutGridModel
    {
        public string Title { get; set; }
        public int AppModuleCode { get; set; }
        public string AppModuleName { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public string HelpdeskTypeName { get; set; }
        public int HelpdeskStatusCode { get; set; }
        public string HelpdeskStatusName { get; set; }
        public string CustomerComment { get; set; }
        public int? AzureDevOpsWorkItemId { get; set; }
    }

    /// <summary>
    /// Despite its name, holds a single request type and request code pair, not a list.
    /// </summary>
    public class SyncLogExceptionSaveListModel
    {
        public int RequestTypeCode { get; set; }
        public int RequestCode { get; set; }

    }

    public class VacationTypeGeneralTypesModel
    {

        public int? Id { get; set; }
        /// <summary>
        /// VacationCode and GeneralTypeCode are bytes, so each ranges from 0 to 255, and Id is
        /// nullable and may be left unset.
        /// </summary>
        public byte VacationCode { get; set; }
        public byte GeneralTypeCode { get; set; }
    }
    public class VacationTypeNationalityExcModel
    {
        /// <summary>
        /// Keyed by a nullable code; the vacation and nationality codes are bytes, limited to 0 to
        /// 255.
        /// </summary>
        public int? VacationTypeNationalitynCode { get; set; }
        public byte VacationCode { get; set; }
        public byte NationalityCode { get; set; }
    }

    #endregion
}
