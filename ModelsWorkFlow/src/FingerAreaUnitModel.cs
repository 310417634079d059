/*
 * Describes a unit inside a finger area project: the project's code and name, the unit's own codes
 * and number, and who created it and when.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaUnitModel
    {
        public int FingerAreaProjectCode { get; set; }
        public int? FingerAreaUnitCode { get; set; }
        public string FingerAreaProjectName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int UnitCode { get; set; }
        public int UnitNumber { get; set; }
    }
}
