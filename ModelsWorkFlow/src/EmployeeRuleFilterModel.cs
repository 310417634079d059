/*
 * Describes a filter that picks employees by organization codes and can be switched off through
 * IsActive. Each criterion appears twice, as a string property and as a typed list. Nothing in
 * this class keeps the two forms in step.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmployeeRuleFilterModel
    {
        /// <summary>
        /// Nullable, so a filter can be held without an id.
        /// </summary>
        public int? EmployeeRuleFilterId { get; set; }
        public string LocationCodes { get; set; }
        /// <summary>
        /// Location and level codes are bytes, so each list entry is limited to 0 through 255.
        /// </summary>
        public List<byte> LocationCodeLst { get; set; }
        public string DivisionCodes { get; set; }
        public List<string> DivisionCodeLst { get; set; }
        public string DepartmentCodes { get; set; }
        public List<string> DepartmentCodeLst { get; set; }
        public string PositionGroupCodes { get; set; }
        public List<int> PositionGroupCodeLst { get; set; }
        public string SectionGroupCodes { get; set; }
        public List<int> SectionGroupCodeLst { get; set; }
        public string SectionCodes { get; set; }
        public List<string> SectionCodeLst { get; set; }
        public string PositionCodes { get; set; }
        public List<string> PositionCodeLst { get; set; }
        public string LevelCodes { get; set; }
        public List<byte> LevelCodeLst { get; set; }
        public bool IsActive { get; set; }
    }
}
