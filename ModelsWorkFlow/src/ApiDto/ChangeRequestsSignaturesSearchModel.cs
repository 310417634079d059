/*
 * The srch filters are all nullable or strings, so each can be left out. requestTypecode,
 * delegatedUserCode, changedBy and changeDate are non-nullable, so they default to 0 or
 * DateTime.MinValue when a caller omits them.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The filters of the change-signatures search, and the payload that saves or refuses the chosen signatures.
    /// </summary>
    public class ChangeRequestsSignaturesSearchModel
    {
        public int? srchRequestTypeCode { get; set; }
        public int? srchTurn { get; set; }
        public int? srchUserCode { get; set; }
        public int? srchEmployeeCode { get; set; }
        public string srchDepartmentCode { get; set; }
        public int? srchGeneralTypeCode { get; set; }
        /// <summary>
        /// This is a plain bool, so it is false unless it is set.
        /// </summary>
        public bool notActiveEmpsCheckBox { get; set; }
        public string country { get; set; }
        public DateTime? srchFromDate { get; set; }
        public DateTime? srchToDate { get; set; }
        /// <summary>
        /// This list is null until it is assigned, because no collection is created here.
        /// </summary>
        public List<ChangeRequestsSignaturesModel> lstRequestSignatures { get; set; }
        public int requestTypecode { get; set; }
        public int delegatedUserCode { get; set; }
        public int changedBy { get; set; }
        public DateTime changeDate { get; set; }
    }
}
