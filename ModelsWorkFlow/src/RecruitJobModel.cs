/*
 * Holds one recruitment job posting: its category, position, contract, site and gender codes,
 * working hours, salary range, experience range, descriptions in two languages, and audit fields.
 * The class is sealed and enforces no rule on these values itself.
 */
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public sealed class RecruitJobModel
    {
        public int RecruitJobCode { get; set; }
        public int JobCategoryCode { get; set; }
        public string PositionCode { get; set; }
        public byte ContractCode { get; set; }
        public int WorkSiteCode { get; set; }
        public byte GenderCode { get; set; }

        public bool OnlineStatus { get; set; }
        /// <summary>
        /// Working hours and salary bounds are nullable pairs, so either end of a range may be
        /// missing.
        /// </summary>
        public int? MinWorkingHours { get; set; }
        public int? MaxWorkingHours { get; set; }
        public decimal? JobSalaryFrom { get; set; }
        public byte ConstantJobLocation { get; set; }
        public byte InternalJob { get; set; }
        public DateTime? LastApplayDate { get; set; }
        public string JobDescription { get; set; }
        public string JobDescriptionEn { get; set; }

        public int? AvailablePositions { get; set; }
        /// <summary>
        /// FromExperience cannot be null while ToExperience can, so a range may have a lower bound
        /// only.
        /// </summary>
        public int FromExperience { get; set; }
        public int? ToExperience { get; set; }
        public bool IsActive { get; set; }
        public int? JobRoleCode { get; set; }
        public int? JobTypeCode { get; set; }
        public decimal? JobSalaryTo { get; set; }
        public bool? Negotiable { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Each audit date is a nullable DateTime with a separate Hijri string beside it, and
        /// nothing here keeps the two in step.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? CreatedBy { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string UserCodeResponsibleEvaluation { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public int Status { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
        public bool ShowConditionJob { get; set; }
        public bool IgnoreEducationStatus { get; set; }

        public PositionModel PositionNavigation { get; set; }
    }

}
