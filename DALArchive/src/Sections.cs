/*
 * Holds one section row as a plain data object with codes, names, budget and actual figures, and
 * the collection of employees linked to it. The constructor starts that collection empty, so
 * employees can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace DAL.Archive
{
    public class Sections
    {
        public Sections()
        {
            this.Employees = new HashSet<Employees>();
        }

        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string DepartmentCode { get; set; }
        public string CostCenter { get; set; }
        /// <summary>
        /// Budget and Actual are nullable ints, while the Local and Foreigner figures below are
        /// doubles, and nothing here keeps the two groups consistent.
        /// </summary>
        public Nullable<int> Budget { get; set; }
        public Nullable<int> Actual { get; set; }
        public Nullable<int> Cagual_Actual { get; set; }
        /// <summary>
        /// Closed is nullable, so null is a third state apart from false.
        /// </summary>
        public Nullable<bool> Closed { get; set; }
        public Nullable<int> ActualManager { get; set; }
        public Nullable<int> ActualNormal { get; set; }
        public string TempSort { get; set; }
        public Nullable<int> MandatoryLocation { get; set; }
        public Nullable<int> BudgetManager { get; set; }
        public Nullable<int> BudgetNormal { get; set; }
        public Nullable<int> ManagerCode { get; set; }
        public Nullable<System.DateTime> LastTimeCheckDate { get; set; }
        public Nullable<bool> AllowedCreditHours { get; set; }
        public Nullable<int> OccupancyTypeCode { get; set; }
        public Nullable<double> BudgetLocal { get; set; }
        public Nullable<double> BudgetForeigner { get; set; }
        public Nullable<double> ActualLocal { get; set; }
        public Nullable<double> ActualForeigner { get; set; }
        public Nullable<int> FPCode { get; set; }
        public string WDName { get; set; }
        public Nullable<int> ProgramMappingCode { get; set; }
        public Nullable<int> CollegeMappingCode { get; set; }
        public Nullable<int> DepartmentMappingCode { get; set; }
    
        public virtual ICollection<Employees> Employees { get; set; }
    }
}
