/*
 * A skill assigned to an employee, with its skill type and name, and audit fields for creation and
 * modification.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class EmployeeSkillModel : IAuditModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int EmployeeCode { get; set; }
        public int? EmployeeSkillCode { get; set; }
        public DateTime ModificationDate { get; set; }
        /// <summary>
        /// Only the modifier is nullable; ModificationDate is a plain DateTime and holds its
        /// default when unset.
        /// </summary>
        public int? ModifiedBy { get; set; }
        public int SkillTypeCode { get; set; }
        public string SkillTypeName { get; set; }
    }
}
