/*
 * Holds one fingerprint check of an employee at a finger area, with the employee, cost center,
 * finger area and project names in Arabic and English, plus the device and direction.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class EmployeeFingerAreaPointModel
    {
        public int EmployeeCode { get; set; }
        public int FingerAreaCode { get; set; }
        public string EmployeeNameAr { get; set; }
        public string EmployeeNameEn { get; set; }
        public string CostCenterNameAr { get; set; }
        public string CostCenterNameEn { get; set; }
        public string FingerAreaNameAr { get; set; }
        public string FingerAreaNameEn { get; set; }
        public string ProjectNameAr { get; set; }
        public string ProjectNameEn { get; set; }
        public DateTime CheckDateTime { get; set; }
        /// <summary>
        /// A text copy of the check time kept beside CheckDateTime; nothing in this class keeps the
        /// two in step.
        /// </summary>
        public string CheckTimeFormatted { get; set; }
        /// <summary>
        /// Nullable, so a check may carry no direction.
        /// </summary>
        public int? DirectionType { get; set; }
        public string DeviceMacAddress { get; set; }
    }
}
