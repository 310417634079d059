using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The track of an employee for a request type, with the employee's place in the organisation (location,
    /// division, department, section, position, level, cost center) and whether such a track exists.
    /// </summary>
    public class WfEmpTrackGetCustomModel
    {
        public int? TrackId { get; set; }
        public string TrackName { get; set; }
        public bool IsOverloadBudget { get; set; }
        public bool IsExist { get; set; }
        public byte? LocationCode { get; set; }
        public string LocationName { get; set; }
        public string DivisionCode { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public byte? LevelCode { get; set; }
        public string LevelName { get; set; }
        public int? GeneralTypeCode { get; set; }
        public string GeneralTypeName { get; set; }
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public int? CurrencyCode { get; set; }
    }
}
