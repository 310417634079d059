/*
 * Carries one active employee's identity, organisation, pay, contract, insurance and qualification
 * data, with each text column paired as an English and an Arabic name. The branch and area labels
 * let rows from several branches sit in one list. It holds values only: every date and amount is
 * nullable, while EmployeeCode is a plain int that reads 0 when unset.
 */
using System;

namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// An active employee of a branch with the basic data of the consolidated employee list, tagged with the branch and its area.
    /// </summary>
    public class EmployeeBasicDataReportModel
    {
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabic_Name { get; set; }
        public string Department { get; set; }
        public string DepartmentArabic_Name { get; set; }
        public string SectionName { get; set; }
        public string SectionArabic_Name { get; set; }
        public string PositionName { get; set; }
        public string PositionArabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Null here means the amount was not supplied and is distinct from 0, so any sum over rows
        /// must decide how to treat null.
        /// </summary>
        public double? BasicSalary { get; set; }
        public double? TotalSalary { get; set; }
        public double? VacationBalance { get; set; }
        public DateTime? ContractDate { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public string InsuranceNumber { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string LevelName { get; set; }
        public string LevelArabic_Name { get; set; }
        public double? HousingAmount { get; set; }
        public string ContractName { get; set; }
        public string ContractArabic_Name { get; set; }
        public int? GuestCode { get; set; }
        public string GuestName { get; set; }
        public string GuestArabic_Name { get; set; }
        public string ResignationName { get; set; }
        public string ResignationReasonArabic_Name { get; set; }
        public double? SalaryDetailAmount { get; set; }
        public string NationalityName { get; set; }
        public string NationalityArabic_Name { get; set; }
        public string QualificationName { get; set; }
        public string QualificationArabic_Name { get; set; }
        public string SpecializationName { get; set; }
        public string SpecializationArabic_Name { get; set; }
        /// <summary>
        /// These labels are the only branch identity on the row, since there is no branch code. Two
        /// branches' rows with the same EmployeeCode are told apart only by them.
        /// </summary>
        public string BranchName { get; set; }
        public string BranchNameAr { get; set; }
        public string AreaName { get; set; }
        public string AreaNameAr { get; set; }
    }
}
