/*
 * Holds one employee record as a plain data object. It covers identity, birth, ID document,
 * contract, payroll, tax, address and organisation fields, plus navigation links to related
 * security users and a section. The class has no logic beyond a constructor that prepares the
 * security user collection, so every rule about these values lives in the code that reads and
 * writes them. Nearly all scalar fields are nullable, so a missing value stays null instead of
 * falling back to 0 or false. Several events have both a DateTime field and a separate string
 * field with a Hijri suffix, and nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;

namespace DAL.Archive
{
    public class Employees
    {
        public Employees()
        {
            // Starting with an empty set lets a new employee take users at once without a null
            // check; the HashSet ignores a second add of the same object, comparing by reference
            // because SecurityUser does not override Equals.
            this.SecurityUser = new HashSet<SecurityUser>();
        }

        /// <summary>
        /// EmployeeCode is not nullable, so an unset record reads 0 rather than null, while
        /// SecurityUser.EmployeeCode is a nullable int of the same type.
        /// </summary>
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Sex has three states: null, meaning not recorded, is separate from both true and false,
        /// so check HasValue before reading Value.
        /// </summary>
        public Nullable<bool> Sex { get; set; }
        public Nullable<System.DateTime> BirthDate { get; set; }
        /// <summary>
        /// BirthDateHijri is free text, so nothing checks its format or that it names the same day
        /// as BirthDate; the same holds for every Hijri-suffixed string below.
        /// </summary>
        public string BirthDateHijri { get; set; }
        public Nullable<int> BirthCityCode { get; set; }
        public string BirthDestination { get; set; }
        public string BirthDestinationArabic { get; set; }
        /// <summary>
        /// Byte codes such as LocationCode and LevelCode hold only 0 to 255; casting a larger int
        /// wraps silently outside a checked context, so 300 becomes 44.
        /// </summary>
        public Nullable<byte> LocationCode { get; set; }
        /// <summary>
        /// Division, department, section and position codes are strings, so lookups compare text;
        /// SectionCode has the same string type as Sections.SectionCode.
        /// </summary>
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public Nullable<byte> LevelCode { get; set; }
        /// <summary>
        /// LokerNumber and InsuranceNumber are doubles, so numbers above 2^53 lose exactness, and
        /// default ToString writes values from 1E+15 upward in exponent form.
        /// </summary>
        public Nullable<double> LokerNumber { get; set; }
        public Nullable<byte> IDTypeCode { get; set; }
        public string IdIssueFrom { get; set; }
        public string IdIssueFromArabic { get; set; }
        public string IdNumber { get; set; }
        public string IDpolice_station { get; set; }
        public Nullable<int> IdCityCode { get; set; }
        public Nullable<System.DateTime> IdIssueDate { get; set; }
        public Nullable<System.DateTime> IdExpireDate { get; set; }
        public string Blood { get; set; }
        public Nullable<byte> Children_Number { get; set; }
        public Nullable<byte> ContractCode { get; set; }
        public Nullable<System.DateTime> HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public Nullable<System.DateTime> ContractDate { get; set; }
        public string ContractDateHijri { get; set; }
        public Nullable<System.DateTime> ContractExpireDate { get; set; }
        public string ContractExpireDateHijri { get; set; }
        public Nullable<System.DateTime> ProbationDate { get; set; }
        public string ProbationDateHijri { get; set; }
        public Nullable<System.DateTime> ExperienceDate { get; set; }
        public string ExperienceDateHijri { get; set; }
        public Nullable<System.DateTime> NextWageReviewDate { get; set; }
        public Nullable<System.DateTime> LastWage { get; set; }
        public string LastWageHijri { get; set; }
        public Nullable<System.DateTime> ChainDate { get; set; }
        public Nullable<byte> InsuranceCode { get; set; }
        public Nullable<double> InsuranceNumber { get; set; }
        public string InsureDateHijri { get; set; }
        public Nullable<byte> ReligionCode { get; set; }
        public Nullable<byte> NationalityCode { get; set; }
        /// <summary>
        /// Money fields such as TotalSalary, BasicSalary and Cola are doubles, so sums carry binary
        /// rounding: 0.1 + 0.2 gives 0.30000000000000004, and values should be rounded before they
        /// are compared or shown.
        /// </summary>
        public Nullable<double> TotalSalary { get; set; }
        public Nullable<byte> MaritalCode { get; set; }
        public Nullable<byte> RestaurantCode { get; set; }
        public Nullable<byte> GeneralTypeCode { get; set; }
        public Nullable<byte> CurrencyCode { get; set; }
        public Nullable<double> TempValue { get; set; }
        public Nullable<bool> New { get; set; }
        public Nullable<byte> ResignationCode { get; set; }
        public Nullable<System.DateTime> ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public Nullable<bool> Hirable { get; set; }
        public string ResignationComment { get; set; }
        public Nullable<byte> BankCode { get; set; }
        public string BankAccountNumber { get; set; }
        public string MedicalId { get; set; }
        /// <summary>
        /// Active is a nullable byte rather than a bool, so it can hold null or any value from 0 to
        /// 255; this class gives those values no meaning.
        /// </summary>
        public Nullable<byte> Active { get; set; }
        public Nullable<byte> GuestCode { get; set; }
        public Nullable<int> CityCode { get; set; }
        public string EngFullAddress { get; set; }
        public string ArabicFullAddress { get; set; }
        public string OldFullAddress { get; set; }
        public string Area { get; set; }
        public string Police_Station { get; set; }
        public string EngArea { get; set; }
        public string EngPolice_Station { get; set; }
        public Nullable<double> Minimum12 { get; set; }
        public Nullable<double> FixedServeCharge { get; set; }
        public string MotherName { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string EMail { get; set; }
        public Nullable<double> CurrPercent { get; set; }
        public Nullable<bool> Hidden { get; set; }
        public Nullable<bool> Transfer { get; set; }
        public Nullable<byte> VacationCalcCode { get; set; }
        public Nullable<double> DayRate { get; set; }
        public string AccountCode { get; set; }
        public string CostCenter { get; set; }
        public string AccountHours { get; set; }
        public Nullable<double> OldSalary { get; set; }
        public string RoomNumber { get; set; }
        public Nullable<bool> RetestMedical { get; set; }
        public Nullable<double> Liveinsurance { get; set; }
        public Nullable<double> BasicSalary { get; set; }
        public Nullable<double> AutoGrossUpTo { get; set; }
        public Nullable<double> ServiceFixedFactor { get; set; }
        public Nullable<double> Cola { get; set; }
        public Nullable<double> Otherallowance { get; set; }
        public Nullable<bool> StopPayment { get; set; }
        public Nullable<bool> NotApplicableToHolidayAllowance { get; set; }
        public Nullable<bool> TaskForce { get; set; }
        public Nullable<double> ExSalary { get; set; }
        public Nullable<byte> Security { get; set; }
        public Nullable<bool> ColleagueBox { get; set; }
        public string StopSalaryReason { get; set; }
        public Nullable<bool> NotApplicableToTransportationAllowance { get; set; }
        public Nullable<bool> StopSalary { get; set; }
        public Nullable<System.DateTime> ResignationPostingDate { get; set; }
        public string ResignationPostingDateHijri { get; set; }
        public Nullable<bool> NoTaxAbsolution { get; set; }
        public Nullable<bool> NoTaxes { get; set; }
        public Nullable<bool> OutofattendanceMachine { get; set; }
        public Nullable<bool> NoGrossForTaxes { get; set; }
        public Nullable<bool> StopServiceCharge { get; set; }
        public Nullable<bool> NoGrossForinsurance { get; set; }
        public Nullable<bool> TaxsForNotResident { get; set; }
        public Nullable<int> PensionCode { get; set; }
        public Nullable<byte> GrossUpCode { get; set; }
        public Nullable<bool> StopPaymentThisMonthOnly { get; set; }
        public string SpecialID { get; set; }
        public Nullable<int> TimeRuleCode { get; set; }
        public Nullable<byte> EmployeeType { get; set; }
        public Nullable<double> WorkHoures { get; set; }
        public Nullable<double> SickOld { get; set; }
        public Nullable<int> TaxTypeCode { get; set; }
        public Nullable<int> HRStatusCode { get; set; }
        public Nullable<int> PayStatusCode { get; set; }
        public Nullable<bool> KeepHimActiveForOneMonth { get; set; }
        public Nullable<System.DateTime> PostingRecordDate { get; set; }
        public Nullable<double> LastMyoffsetBoll { get; set; }
        public Nullable<int> EmployeeGradeCode { get; set; }
        public Nullable<int> ProjectCode { get; set; }
        public Nullable<int> OrganizationStructureCode { get; set; }
        public string Org4Code { get; set; }
        public string Org5Code { get; set; }
        public string Org6Code { get; set; }
        public string Org7Code { get; set; }
        public string Org8Code { get; set; }
        public string Org9Code { get; set; }
        public Nullable<System.DateTime> MDT { get; set; }
        public Nullable<double> AttendWorkingHours { get; set; }
    
        /// <summary>
        /// Each SecurityUser has one Employees reference and a nullable EmployeeCode, so an
        /// employee can have zero or more users.
        /// </summary>
        public virtual ICollection<SecurityUser> SecurityUser { get; set; }
        /// <summary>
        /// Sections is never set in the constructor, so it stays null until it is assigned or
        /// loaded.
        /// </summary>
        public virtual Sections Sections { get; set; }
    }
}
