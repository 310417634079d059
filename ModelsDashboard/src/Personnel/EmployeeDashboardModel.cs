/*
 * Carries one employee row of the personnel dashboard lists as plain settable properties, with no
 * logic of its own; most of its dates and numbers are nullable and stay null unless the code that
 * fills the row sets them.
 */
using System;

namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// One employee row of a personnel dashboard detail list; each query fills the columns it selects.
    /// </summary>
    public class EmployeeDashboardModel
    {
        /// <summary>
        /// Unlike most numeric columns here, this is not nullable, so a row whose query leaves it
        /// out reads 0 rather than null.
        /// </summary>
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EmployeeName { get; set; }
        public string SectionName { get; set; }
        public string DepartmentName { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public DateTime? BirthDate { get; set; }
        public int? HRStatusCode { get; set; }
        public int? Sex { get; set; }
        public string CityName { get; set; }
        public string VacationName { get; set; }
        public double? DaysCount { get; set; }
        public double? Amount { get; set; }
        public long? Srial { get; set; }
        public DateTime? ActionDate { get; set; }
        public string RequiredDocumentType { get; set; }
        /// <summary>
        /// Not nullable: if nothing sets it, it reads 0, which cannot be told apart from a stored
        /// code of 0.
        /// </summary>
        public int RequiredDocumentTypeCode { get; set; }
        public string UniversityName { get; set; }
        public string FacultyName { get; set; }
        public string QualificationName { get; set; }
        public string SpecializationName { get; set; }
        public string GradeName { get; set; }
        public string GradeYear { get; set; }
        public DateTime? AttandanceDate { get; set; }
        public DateTime? AcTimeIn { get; set; }
        public DateTime? AcTimeOut { get; set; }
    }
}
