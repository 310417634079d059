/*
 * Carries the data shown when a rehire request is viewed or signed. The sign model bundles the
 * employee, the API request details, the flags that make a comment mandatory on refusal or
 * approval, and the signature files. The details model flattens the contract dates, approval
 * state, audit data and one attached file.
 */
using Models.Personal;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class RehireEmployeeRequestCustomDetailsSignModel
    {
        public EmployeeModel EmployeeInfo { get; set; }

        public ApiMasterRequestsModel RequestDetails { get; set; }

        public bool SignatureRefusedCommentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public List<MasterRequestsSignatureFileModel> MasterRequestsSignatureFiles { get; set; }
    }

    public class RehireEmployeeRequestDetailsModel
    {
        /// <summary>
        /// DisplayFormat with ApplyFormatInEditMode renders the date as a four-digit year,
        /// two-digit month and two-digit day joined by hyphens, in edit fields as well as in
        /// display.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime HiringDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime ContractDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime ContractExpiryDate { get; set; }

        public string ContractName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }

        /// <summary>
        /// Unlike the contract dates, this date is nullable, so a request date may be absent and
        /// the format then has nothing to render.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime? RequestDate { get; set; }

        public string RequestDateHijri { get; set; }
        public int? MasterRequestCode { get; set; }
        public int TrackCode { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime CreationDate { get; set; }

        public string CreationDateHijri { get; set; }
        public string Notes { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public byte MainType { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string CreatedByUser { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// FileName and Filebase64 hold a single file, while WfMasterRequestsFiles holds a list;
        /// the two are separate properties.
        /// </summary>
        public string FileName { get; set; }
        public string Filebase64 { get; set; }
        public virtual List<ApiMasterRequestsFileModel> WfMasterRequestsFiles { get; set; }
    }
}
