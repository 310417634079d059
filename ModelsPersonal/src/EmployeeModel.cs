/*
 * Carries one employee's record as a flat set of settable properties: identity and login,
 * organisation codes with their display names in two languages, the names of each manager up the
 * chain, and contract and salary figures. No method or check runs here, so every value is whatever
 * the filling code sets; only DepartmentNameEn reads and writes another property's storage.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Personal
{
    /// <summary>
    /// The employee as the other modules see it: profile, organisation, manager and HR details.
    /// The archive keeps its own copy of this class in Models.Archive.
    /// </summary>
    public class EmployeeModel
    {
        /// <summary>
        /// A non-nullable int, so an unset employee reads as 0, not null.
        /// </summary>
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// LevelCode, BankCode, ContractCode and LocationCode are byte?, so they hold only 0 to 255
        /// or null.
        /// </summary>
        public byte? LevelCode { get; set; }
        public string English_Name { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// HiringDate, HiringDateHijri and HiringDateString are separate values; nothing here keeps
        /// them in step when one changes.
        /// </summary>
        public DateTime? HiringDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string HiringDateHijri { get; set; }
        public string PositionCode { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string LocationName { get; set; }
        public string DivisionName { get; set; }
        public string LevelName { get; set; }
        public DateTime? BirthDate { get; set; }
        public byte? BankCode { get; set; }
        /// <summary>
        /// A bool? has three states: true, false, or null when never set.
        /// </summary>
        public bool? Sex { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public DateTime? ContractDate { get; set; }
        public byte? ContractCode { get; set; }
        public string ContractName { get; set; }
        public int? ManagerCode { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// TotalSalary and StandardNet are double?, so amounts carry binary floating-point
        /// rounding.
        /// </summary>
        public double? TotalSalary { get; set; }
        public double? StandardNet { get; set; }
        public bool OutofattendanceMachine { get; set; }
        public double? AttendWorkingHours { get; set; }
        public byte? Active { get; set; }
        public string UserImage { get; set; }
        public string UserFullName { get; set; }
        /// <summary>
        /// A non-nullable int, so "no delegation" reads as 0.
        /// </summary>
        public int DelegationId { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        /// <summary>
        /// Has no storage of its own. Setting DepartmentNameEn = "Sales" makes DepartmentName read
        /// "Sales". When both are assigned, the one assigned last wins.
        /// </summary>
        public string DepartmentNameEn { get { return DepartmentName; } set { DepartmentName = value; } }
        public string Mobile { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public byte? LocationCode { get; set; }
        public int UserTypeCode { get; set; }
        public string PositionName { get; set; }
        public string NationalityName { get; set; }
        public string PositionNameAr { get; set; }
        public string DirectManagerName { get; set; }
        public string DirectManagerNameAr { get; set; }
        public string SectionManagerName { get; set; }
        public string DepartmentManagerName { get; set; }
        public string DivisionManagerName { get; set; }
        public string PersonalManagerName { get; set; }
        public string HRManagerName { get; set; }
        public string ChiefAccountantName { get; set; }
        public string FinancialControlerName { get; set; }
        public string GeneralManagerName { get; set; }
        public string LocationManagerName { get; set; }
        public string BirthDateStr { get; set; }
        public string HiringDateString { get; set; }
        public string CostCenter { get; set; }
        public int? FinicalCostCenterCode { get; set; }
        /// <summary>
        /// Unlike CurrencyModel's byte? CurrencyCode, this is an int?, so copying it into that
        /// model needs an explicit cast.
        /// </summary>
        public int? CurrencyCode { get; set; }
        public string EmployeeGuide { get; set; }
        public string FoundationName { get; set; }
        public int? GeneralTypeCode { get; set; }
        public string GeneralTypeName { get; set; }
        public string ResidenceNumber { get; set; }
        public string SectionNameEn { get; set; }
        public string ShortName { get; set; }
        public string ShortNameAr { get; set; }
    }
}
