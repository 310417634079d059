/*
 * Holds an employee's code, track, nullable salary and salary after bonus, and can nest a list of
 * its own type.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PromotionCalculatedFromAppraisalModel
    {
        public int EmployeeCode { get; set; }
        public List<PromotionCalculatedFromAppraisalModel> ListCalculatingAnnualIncreases { get; set; }
        public double? Salary { get; set; }
        public double SalaryAfterBonus { get; set; }
        public int TrackCode { get; set; }
    }
}
