/*
 * Holds one row for any consolidated branch report, so a single class carries every column the
 * reports may use: branch and company identity, employee, contract, insurance, leave and
 * position-salary details, and headcounts. It only stores values and neither computes nor checks
 * them. Nullable members read null when a report leaves them unset. BranchCode, EmployeeCode and
 * the fourteen counters are plain ints that read 0, so for those an unset column and a true zero
 * look the same.
 */
using System;

namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// One row of a consolidated employee report of a branch; each report fills the columns it selects. The company, payroll month, attendance days and logo are on the first row.
    /// </summary>
    public class BranchConsolidatedReportModel
    {
        public int BranchCode { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// Arabic names are spelled both with an underscore (BranchArabic_Name) and without
        /// (CompanyArabicName), and these exact spellings are the public names, so any code that
        /// binds columns or JSON keys by name depends on them.
        /// </summary>
        public string BranchArabic_Name { get; set; }
        public string CompanyName { get; set; }
        public string CompanyArabicName { get; set; }
        public int? LocationCode { get; set; }
        /// <summary>
        /// Raw image bytes; no format or size is recorded here, so the reader must know how to
        /// decode them.
        /// </summary>
        public byte[] ImageLogo { get; set; }
        /// <summary>
        /// Year and Period are separate nullable ints, so either can be null on its own, and
        /// nothing here checks that Period is a valid month.
        /// </summary>
        public int? Year { get; set; }
        public int? Period { get; set; }
        public DateTime? FirstAttendaceDate { get; set; }
        public DateTime? SecondAttendaceDate { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Money fields in this class are double, so binary rounding applies: 0.1 + 0.2 gives
        /// 0.30000000000000004, and totals should be rounded before display or comparison.
        /// </summary>
        public double? BasicSalary { get; set; }
        public double? TotalSalary { get; set; }
        public DateTime? ContractDate { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public string InsuranceNumber { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string PositionName { get; set; }
        public string PositionArabic_Name { get; set; }
        public string Department { get; set; }
        public string DepartmentArabic_Name { get; set; }
        public string SectionName { get; set; }
        public string SectionArabic_Name { get; set; }
        public string LevelName { get; set; }
        public string LevelArabic_Name { get; set; }
        public string ContractName { get; set; }
        public string ContractArabic_Name { get; set; }
        public int? GuestCode { get; set; }
        public string GuestName { get; set; }
        public string GuestArabic_Name { get; set; }
        public string HandicappedNumber { get; set; }
        public string HandicappedDescription { get; set; }
        public string ResignationName { get; set; }
        public string ResignationReasonArabic_Name { get; set; }
        public string WorkQuitTypeName { get; set; }
        public string WorkQuitTypeArabic_Name { get; set; }
        /// <summary>
        /// Service length is split into two independent parts, and nothing normalises them, so a
        /// month value of 12 or more is not carried into the year.
        /// </summary>
        public int? WorkingYear { get; set; }
        public int? WorkingMonth { get; set; }
        public DateTime? InsuranceDate { get; set; }
        public double? MaxBasic { get; set; }
        public double? BasicCompanyShare { get; set; }
        public double? BasicEmployeeShare { get; set; }
        public double? SalaryDetailAmount { get; set; }
        public double? OpenBalanc { get; set; }
        public double? VacDue { get; set; }
        public double? Consume { get; set; }
        public double? ConsumeThisMonth { get; set; }
        public double? LeaveTransactionDaysCount { get; set; }
        public DateTime? LeaveTransactionFromDate { get; set; }
        public DateTime? LeaveTransactionToDate { get; set; }
        public string VacationTypeName { get; set; }
        public string VacationTypeArabicName { get; set; }
        public string NationalityName { get; set; }
        public string NationalityArabic_Name { get; set; }
        public DateTime? MilitaryExpireDate { get; set; }
        /// <summary>
        /// Three independent values; nothing here enforces minimum ≤ average ≤ maximum.
        /// </summary>
        public double? PosMaximumSalary { get; set; }
        public double? PosMinimumSalary { get; set; }
        public double? PosAverageSalary { get; set; }
        public int? EmployeeCount { get; set; }
        public long? SerialNo { get; set; }
        /// <summary>
        /// DepartmentCode is text while the branch and employee codes are ints. DepartmentName is a
        /// separate property from Department and DepartmentArabic_Name, and nothing keeps them in
        /// step.
        /// </summary>
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int? ActualCount { get; set; }
        public int? BudgetCount { get; set; }
        /// <summary>
        /// Seven counters in two matching sets, with suffixes 1 and 2. As plain ints they read 0
        /// when unfilled, and a new kind of count needs a property in both sets.
        /// </summary>
        public int VCount1 { get; set; }
        public int DCount1 { get; set; }
        public int HCount1 { get; set; }
        public int SCount1 { get; set; }
        public int UCount1 { get; set; }
        public int ACount1 { get; set; }
        public int OtherCount1 { get; set; }
        public int VCount2 { get; set; }
        public int DCount2 { get; set; }
        public int HCount2 { get; set; }
        public int SCount2 { get; set; }
        public int UCount2 { get; set; }
        public int ACount2 { get; set; }
        public int OtherCount2 { get; set; }
    }
}
