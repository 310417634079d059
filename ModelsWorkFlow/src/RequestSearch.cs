/*
 * Holds the filters of a request search, along with the PagingRequest it gets from
 * QuickSearchModel. CreateSerchToGetApprovedRequestForEmp fills a search for one employee's
 * department-accepted requests of one type. SetSortByCustomColumn adds a fallback sort only when
 * the page request has none. So calling it after the grid has set its own sort leaves that sort in
 * place.
 */
using System;
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;

namespace Models.WorkFlow
{
    public class RequestSearch : Models.Base.QuickSearchModel
    {
        public int? SrcGeneralTypeCode { get; set; }
        public List<string> SrchUserSections { get; set; }
        /// <summary>
        /// The Dept, HR and Signature filters each come as three flags (Accepted, Pending,
        /// Refused), so a search can ask for any mix of the states of that approval.
        /// </summary>
        public bool DeptAccepted { get; set; }
        public bool DeptPending { get; set; }
        public bool DeptRefused { get; set; }
        public bool HRAccepted { get; set; }
        public bool HRPending { get; set; }
        public bool HRRefused { get; set; }
        public bool SignatureAccepted { get; set; }
        public bool SignaturePending { get; set; }
        public bool SignatureRefused { get; set; }
        public string SrchDepartment { get; set; }
        public string SrchDivision { get; set; }
        public int? SrchMainType { get; set; }
        public string SrchSection { get; set; }
        /// <summary>
        /// SrchUserId and SrchMasterRequestCode are not nullable, so they hold 0 when no value is
        /// given, while most other filters are nullable.
        /// </summary>
        public int SrchUserId { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public int? SrchRequestType { get; set; }
        public DateTime? FromCreationDate { get; set; }
        public int? SrchEmployeeId { get; set; }
        public DateTime? SrchSignatureFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public long SrchMasterRequestCode { get; set; }
        public DateTime? SrchRequestFromDate { get; set; }
        public DateTime? SrchSignatureToDate { get; set; }
        public DateTime? ToCreationDate { get; set; }
        public DateTime? FromRequestDate { get; set; }
        public DateTime? SrchRequestToDate { get; set; }
        public DateTime? ToRequestDate { get; set; }
        public bool IsFromAppraisal { get; set; }
        public int? LocationCode { get; set; }
        public bool SignaturePendingHaveOldSignature { get; set; }
        public int? SrchStoreCode { get; set; }
        public int? SrcOvertimeEffectCode { get; set; }
        public List<int> SrchStoreIdz { get; set; }
        public int? srchCostCenterCode { get; set; }
        public bool RequestNotForEmployee { get; set; }
        public bool? SrchSalaryAdvanceRequired { get; set; }
        public byte? SrchRequestStatus { get; set; }
        public int? SrchBranchId { get; set; }
        public string IsFinal { get; set; }
        public int? CurrentUserEmployeeCode { get; set; }
        public byte? SrchAirTicketRequired { get; set; }

        /// <summary>
        /// The search of the employee's approved requests of the type (accepted by the department),
        /// as the user sees them, one page at a time.
        /// </summary>
        public static RequestSearch CreateSerchToGetApprovedRequestForEmp(int userId, int employeeCode, int requestType, PagingRequest pagingRequest)
        {
            // SrchMainType is set to 0 rather than left null, so the search asks for MainType 0
            // explicitly; every filter not set here keeps its default of null or false.
            return new RequestSearch
            {
                DeptAccepted = true,
                SrchUserId = userId,
                SrchEmployeeId = employeeCode,
                SrchMainType = 0,
                SrchRequestType = requestType,
                PagingRequest = pagingRequest
            };
        }

        /// <summary>
        /// Sorts the page by the given column when the grid asked for no sort of its own.
        /// </summary>
        public void SetSortByCustomColumn(string columnName, SortDirection sortDirection)
        {
            // A null PagingRequest is replaced with a new one so that the sort below has somewhere
            // to go.
            if (PagingRequest == null)
                PagingRequest = new PagingRequest();
            // Both a null and an empty Sort array count as no sort. A grid that sent Sort = []
            // gets the single column given here. A grid that sent a sort on another column keeps
            // it, and this call changes nothing.
            if (PagingRequest.Sort == null || PagingRequest.Sort.Length == 0)
                PagingRequest.Sort = new[] { new SortObject { ColumnName = columnName, SortDirection = sortDirection } };
        }
    }
}
