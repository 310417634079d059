/*
 * Holds one penalty request grid row in which every member is nullable or a string, so an unset
 * member reads null rather than 0 or false.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestGridModel
    {
        public int? PenaltyRequestCode { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
        public bool? TrackIsOrdered { get; set; }
        /// <summary>
        /// AmountValue is a nullable decimal here but a double in PenaltyRequestModel, and
        /// InvestigationRequired is a nullable bool here but a string there, so values copied
        /// between the two need converting.
        /// </summary>
        public decimal? AmountValue { get; set; }
        public string MessageCheckDiscount { get; set; }
        public DateTime? PenaltyDate { get; set; }
        public string PenaltyDateHijri { get; set; }
        public int? EmployeeCode { get; set; }
        public int? PenaltyCode { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? CreatedBy { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public byte? MainType { get; set; }
        public bool? CantEdit { get; set; }
        public int? DepartmentApproval { get; set; }
        public int? HRApproval { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public bool? InvestigationRequired { get; set; }
        public string Comment { get; set; }
    }
}
