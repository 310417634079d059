/*
 * Holds one employee's social insurance setup: employee and company shares split into basic and
 * variable parts with their caps, per-fund amounts, hire and termination form data, and totals.
 * Dates come as a DateTime plus a Hijri text, and the subscriber number is kept as text with a
 * numeric view over it.
 */
using System;

namespace Models.Personal.PersonalApi
{
  public  class SocialInsuranceModel
    {
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Each share comes as an employee and company pair; all amounts are nullable doubles, so
        /// an unset amount is null rather than zero.
        /// </summary>
        public double? BasicEmployeeShare { get; set; }
        public double? BasicCompanyShare { get; set; }

        public double? VariableEmployeeShare { get; set; }
        public double? VariableCompanyShare { get; set; }

        public double? MaxBasic { get; set; }
        public double? MaxVariable { get; set; }

        /// <summary>
        /// InsuranceDate and InsuranceDateHijri, like the form dates below, keep a DateTime and a
        /// separate Hijri string that this class does not keep in step.
        /// </summary>
        public DateTime? InsuranceDate { get; set; }

        public string InsuranceDateHijri { get; set; }

        public double? Pension { get; set; }

        public double? Saving { get; set; }

        public double? Medical { get; set; }

        public double? CPension { get; set; }

        public double? CSaving { get; set; }

        public double? CMedical { get; set; }

        public double? CUEFund { get; set; }

        public double? CWMComp { get; set; }

        public double? CAccident { get; set; }

        public double? CUEContr { get; set; }

        public double? MedicalBasicEmployeeAmount { get; set; }

        public double? MedicalBasicCompanyAmount { get; set; }
        public double? MedicalVariableEmployeeAmount { get; set; }
        public double? MedicalVariableCompanyAmount { get; set; }
        public string SocialInsuranceComment { get; set; }

        public double? MaxBasicAcc { get; set; }
        public double? MaxVariableAcc { get; set; }

        public DateTime? SocialInsuranceLastChangeDate { get; set; }

        public DateTime? InsuranceSeparationDate { get; set; }

        public string InsuranceSeparationDateHijri { get; set; }

        public int? InsurerCode { get; set; }
        public string HireFormNumber { get; set; }

        public DateTime? HireFormDate { get; set; }
        public string HireFormDateHijri { get; set; }

        public string TerminatedFormNumber { get; set; }

        public DateTime? TerminatedFormDate { get; set; }

        public string TerminatedFormDateHijri { get; set; }

        public double? SupportEmployee { get; set; }

        public double? SupportCompany { get; set; }

        public double? PensionEmployee { get; set; }

        public double? PensionCompany { get; set; }
        public double? RiskEmployee { get; set; }
        public double? RiskCompany { get; set; }

        public string SubscriberNumber { get; set; }

        public string SocialInsuranceJobCode { get; set; }

        public double? InsuranceBasicSalary { get; set; }

        public double? Health { get; set; }

        public double? TotalEmployeeShare { get; set; }

        public double? TotalCompanyShare { get; set; }
        /// <summary>
        /// SubscriberNumberParsed reads SubscriberNumber with long.TryParse: "00123" gives 123,
        /// while null, empty or "12A" give null. Setting 123 stores "123" and setting null clears
        /// the text, so leading zeros are not kept through a write.
        /// </summary>
        public long? SubscriberNumberParsed {
            get =>  long.TryParse(SubscriberNumber, out var num) ? num : (long?)null;
            set => SubscriberNumber = value.HasValue ? value.Value.ToString() : null;
        }

        /// <summary>
        /// Employee carries the related EmployeeApiModel next to the plain EmployeeCode key.
        /// </summary>
        public EmployeeApiModel Employee { get; set; }
    }
}
