/*
 * Flat data for one printed promotion request. It holds the employee, dates, reason, comment,
 * department, division and company. It also holds the old and new position, level and salary, and
 * a single signature's user, date, comment and status. Salaries are double? here, while
 * PromotionRequestDetailModel holds band amounts as decimal.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReportPromotionRequestModel
    {
        public byte[] ImageLogo { get; set; }
        public bool Closed { get; set; }
        public byte[] ImageState { get; set; }
        public int LocationCode { get; set; }
        public int PromotionRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Nullable, unlike CreationDate, which reads DateTime.MinValue when unset.
        /// </summary>
        public DateTime? EffectDate { get; set; }
        public string PromotionReason { get; set; }
        public string Comment { get; set; }
        public string Department { get; set; }
        public string Division { get; set; }
        public string CompanyName { get; set; }
        public string SignatureUserName { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureStatus { get; set; }
        public string OldPosition { get; set; }
        public string NewPosition { get; set; }
        public string OldLevel { get; set; }
        public string NewLevel { get; set; }
        /// <summary>
        /// Nullable double, so null is distinct from 0.0.
        /// </summary>
        public double? OldSalary { get; set; }
        public double? NewSalary { get; set; }
    }
}
