/*
 * Flat employee record holding identity, contact details, employment dates, organisational codes,
 * English and Arabic names, and the names of the employee's managers. No validation attributes are
 * applied. EmpDocumentModel refers to it through its Employee navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class EmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// These small codes are nullable bytes, so each holds 0 to 255 or no value.
        /// </summary>
        public byte? LevelCode { get; set; }
        public string English_Name { get; set; }
        public string UserName { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        /// <summary>
        /// HiringDateHijri is a separate string and is not derived from HiringDate in this class.
        /// </summary>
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
        public bool? Sex { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public bool IsSelected { get; set; }
        public double? TotalSalary { get; set; }
        public bool OutofattendanceMachine { get; set; }
        public byte? Active { get; set; }
        public string UserImage { get; set; }
        public string UserFullName { get; set; }
        /// <summary>
        /// A plain int, so an employee with no delegation carries 0.
        /// </summary>
        public int DelegationId { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public byte? LocationCode { get; set; }
        public int UserTypeCode { get; set; }
        public string PositionName { get; set; }
        public string NationalityName { get; set; }
        public string PositionNameAr { get; set; }
        /// <summary>
        /// Manager names are plain strings, not links to other EmployeeModel instances.
        /// </summary>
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
    }
}
