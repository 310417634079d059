using System;
using System.Collections.Generic;
using Models.Base;
using Models.Personal;
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// A request sent between the branches of a client (task force, transfer): the master record with
    /// its track, signatures, files and the part of its request type.
    /// </summary>
    public class ApiClientMasterRequestsModel
    {
        public int? MasterRequestCode { get; set; }
        public List<ApiMasterRequestsFileModel> WfMasterRequestsFiles { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int? FromBranchCode { get; set; }
        public int RequestTypeCode { get; set; }
        public MainTransactionTypeEnum MainType { get; set; }
        public int? CancelRequestNumber { get; set; }
        public bool? Canceled { get; set; }
        public string SectionCode { get; set; }
        public int? EmployeeCode { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public ApiTrackModel TrackCodeNavigation { get; set; }
        public EmployeeModel EmployeeCodeNavigation { get; set; }
        public List<ApiClientMasterRequestsSignatureModel> WfMasterRequestsSignatures { get; set; }
        public ClientTaskForceRequestModel TaskForceRequestNavigations { get; set; }
        public ClientTransferRequestModel TransferRequestNavigations { get; set; }

        /// <summary>
        /// A new request of the user (and employee) for the given client date, created now.
        /// </summary>
        public static ApiClientMasterRequestsModel CreateFactory(int userCode, int? employeeCode, DateTime clientDateTime, string clientHijriDate)
        {
            return new ApiClientMasterRequestsModel
            {
                CreatedBy = userCode,
                EmployeeCode = employeeCode,
                CreationDate = clientDateTime,
                CreationDateHijri = clientHijriDate,
                RequestDate = clientDateTime,
                RequestDateHijri = clientHijriDate,
                MainType = MainTransactionTypeEnum.Request,
                WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel>()
            };
        }

        /// <summary>
        /// Stamps the stored request with who edits it and when, before it is shown for editing;
        /// the track name is taken in the user's language.
        /// </summary>
        public void SetFactoryBeforeEdit(int userCode, DateTime clientDateTime, string clientHijriDate, Languages language)
        {
            ModifiedBy = userCode;
            ModificationDate = clientDateTime;
            ModificationDateHijri = clientHijriDate;
            if (TrackCodeNavigation != null)
            {
                TrackCode = TrackCodeNavigation.TrackId ?? TrackCode;
                TrackName = language == Languages.Arabic ? TrackCodeNavigation.TrackName : TrackCodeNavigation.TrackNameEn;
            }
        }

        /// <summary>
        /// Makes this model the request that cancels request <paramref name="requestId"/> of the
        /// section: a new request of main type Cancel pointing back to it through CancelRequestNumber.
        /// </summary>
        public void CreateFactoryForCancelRequest(int requestId, int userCode, DateTime clientDateTime, string clientHijriDate, string sectionCode)
        {
            CancelRequestNumber = requestId;
            MasterRequestCode = null;
            MainType = MainTransactionTypeEnum.Cancel;
            Canceled = false;
            SectionCode = sectionCode;
            CreatedBy = userCode;
            CreationDate = clientDateTime;
            CreationDateHijri = clientHijriDate;
        }
    }
}
