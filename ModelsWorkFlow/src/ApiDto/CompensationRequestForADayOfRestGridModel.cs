/*
 * Holds a grid row of a compensation request for a day of rest. It gives the id, employee, cost
 * center and track, the request date in both calendars, the allowance type with its factor and
 * balance factor, the reason, and who created and last changed the request.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CompensationRequestForADayOfRestGridModel
    {
        public long? CompensationRequestForADayOfRestId { get; set; }
        public int? EmployeeCode { get; set; }
        public string CostCenter { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
        public string RequestDateHijri { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? CompensationAllowanceTypeCode { get; set; }
        /// <summary>
        /// Factor and BalanceFactor each come with their own type code field.
        /// </summary>
        public double? Factor { get; set; }
        public int? FactorTypeCode { get; set; }
        public int? AllowanceType { get; set; }
        public double? BalanceFactor { get; set; }
        public int? BalanceFactorTypeCode { get; set; }
        public string RequestReason { get; set; }
        /// <summary>
        /// DependOn is a byte?, so it holds 0 to 255 or null.
        /// </summary>
        public byte? DependOn { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
