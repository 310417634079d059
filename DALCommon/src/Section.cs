/*
 * Organisational section record keyed by a string code, holding its department code, cost center,
 * several budget and actual figures, manager codes and mapping codes. DepartmentCode sits beside
 * the Department reference, and three MappingResource references sit beside the program, college
 * and department mapping codes. Employees, candidacies and security-user links hang off the
 * section through collections that the constructor creates empty.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    
    public partial class Section
    {
        /// <summary>
        /// Collections start empty so employees, candidacies and security-user links can be added
        /// to a new section without a null check.
        /// </summary>
        public Section()
        {
            this.EmployeeCandidacies = new HashSet<EmployeeCandidacy>();
            this.Employees = new HashSet<Employee>();
            this.SecurityUserSections = new HashSet<SecurityUserSection>();
        }
    
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string DepartmentCode { get; set; }
        public string CostCenter { get; set; }
        /// <summary>
        /// Budget and actual figures come as int values, split further into manager and normal,
        /// plus double variants split by local and foreigner; any of them may be null, so totals
        /// built from them have to handle null values separately.
        /// </summary>
        public Nullable<int> Budget { get; set; }
        public Nullable<int> Actual { get; set; }
        public Nullable<int> Cagual_Actual { get; set; }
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
        public Nullable<int> ManagerCode2 { get; set; }
        public Nullable<int> SectionGroupCode { get; set; }
        public string CentralCode { get; set; }
    
        public virtual Department Department { get; set; }
        public virtual ICollection<EmployeeCandidacy> EmployeeCandidacies { get; set; }
        public virtual ICollection<Employee> Employees { get; set; }
        /// <summary>
        /// Three references of the same MappingResource type, told apart only by their numeric
        /// suffix.
        /// </summary>
        public virtual MappingResource MappingResource { get; set; }
        public virtual MappingResource MappingResource1 { get; set; }
        public virtual MappingResource MappingResource2 { get; set; }
        public virtual ICollection<SecurityUserSection> SecurityUserSections { get; set; }
    }
}
