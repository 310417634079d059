using System;

namespace Models.Base
{
    /// <summary>
    /// One employee row of the salary and promotion statistics, as the statistics queries return it.
    /// </summary>
    public class EmployeeSalaryStatisticsModel
    {
        public int EmployeeCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public string SectionName { get; set; }

        public string DepartmentName { get; set; }

        public double? TotalSalary { get; set; }

        public DateTime? HiringDate { get; set; }

        public DateTime? ResignationDate { get; set; }

        public double? IncreasesPercentage { get; set; }

        public double? IncreasesAmount { get; set; }

        public DateTime? PromotionDate { get; set; }
    }
}
