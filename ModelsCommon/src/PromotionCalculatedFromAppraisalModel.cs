using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PromotionCalculatedFromAppraisalModel
    {
        public int EmployeeCode { get; set; }
        public List<PromotionCalculatedFromAppraisalModel> ListCalculatingAnnualIncreases { get; set; }
        public string Salary { get; set; }
        public string SalaryAfterBonus { get; set; }
        public int TrackCode { get; set; }
    }
}
