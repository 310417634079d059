/*
 * Holds a master request and implements IAuditModel. It records creation and modification audit,
 * approval and cancel state, track, request type and the current signature. It also holds one
 * nested part for each request kind, plus lists of conditions, files and signatures. The parent
 * request is itself a MasterRequestsModel, so the type nests recursively.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsModel : IAuditModel
    {
        public bool Canceled { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool HaveAnyApproval { get; set; }
        public byte MainType { get; set; }
        public int? MasterRequestCode { get; set; }
        public int? MasterRequestNo { get; set; }
        /// <summary>
        /// ParentRequestNavigation can chain back through several requests, so code that walks it
        /// must stop on null.
        /// </summary>
        public MasterRequestsModel ParentRequestNavigation { get; set; }
        public bool ProvideWorkflowAtAnyTime { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? RequestTypeCode { get; set; }
        public bool TrackCanceledExist { get; set; }
        public int TrackCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string Notes { get; set; }
        public string TrackName { get; set; }
        public int? EmployeeCode { get; set; }
        public string FileName { get; set; }
        public string UserPendingName { get; set; }
        public string CreatedByUser { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public int? ModifiedBy { get; set; }
        public string RequestDateHijri { get; set; }
        /// <summary>
        /// SignatureApprove is an int here while MasterRequestsSignatureModel.Approved is a byte,
        /// so copying between them needs a cast.
        /// </summary>
        public int SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public string UserPendingCanceledName { get; set; }
        public int UserTypeCode { get; set; }
        /// <summary>
        /// Each nested WF_ part is a separate reference with no initializer, so any of them may be
        /// null.
        /// </summary>
        public GeneralsRequestModel WF_GeneralsRequest { get; set; }
        public Models.Personal.HireCandidateRequestModel WF_HireCandidateRequest { get; set; }
        public NewJobRequestModel WF_NewJobRequest { get; set; }
        public List<MasterRequestsConditionModel> WF_MasterRequestsCondition { get; set; }
        public List<MasterRequestsFileModel> WF_MasterRequestsFiles { get; set; }
        public ReimbursementRequestModel WF_ReimbursementRequest { get; set; }
        public StoreTransactionRequestsModel WF_StoreTransactionRequests { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string DepartmentName { get; set; }
        public bool CantEdit { get; set; }
        public TrackModel WF_Track { get; set; }
        public string CostCenter { get; set; }
        /// <summary>
        /// EmployeeCodes is a plain string, separate from the nullable int EmployeeCode, and
        /// nothing here keeps the two in agreement.
        /// </summary>
        public string EmployeeCodes { get; set; }
        public MonthlyEffectsRequestModel WF_MonthlyEffectsRequest { get; set; }
        public List<MasterRequestsSignatureModel> WF_MasterRequestsSignature { get; set; }
    }
}
