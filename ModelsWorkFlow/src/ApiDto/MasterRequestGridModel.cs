using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A workflow request as the request grids list it: the master request's own fields, each left empty where the
    /// back end gives none. Each request type's grid row is one of these.
    /// </summary>
    public class MasterRequestGridModel
    {
        public bool? CantEdit { get; set; }
        public string CostCenter { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? DepartmentApproval { get; set; }
        public bool? DisplayFromSig { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeCodes { get; set; }
        public string FileName { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public int? LocationCode { get; set; }
        public int? MainType { get; set; }
        public int? MasterRequestCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public bool? Canceled { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public string Notes { get; set; }
        public bool? ProvideWorkflowAtAnyTime { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int? RequestTypeCode { get; set; }
        public double? TimeSheetAmount { get; set; }
        public short? TimeSheetCalculatedByCode { get; set; }
        public double? TimeSheetTotalAmount { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
    }
}
