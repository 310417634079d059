/*
 * Defines three shapes of an onboarding checklist entry for a new hire. The edit model has plain
 * codes and a file list. The grid row adds request and checklist-type navigations. The fuller
 * model makes every code nullable and adds section, manager and user navigations. None of the
 * classes holds logic; they only carry values.
 */
using Models.WorkFlow.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class NewHireOnboardingChecklistModel
    {
        public int? NewHireOnboardingChecklistCode { get; set; }
        public int OnboardingChecklistTypeCode { get; set; }
        public int NewHireRequestCode { get; set; }
        /// <summary>
        /// The Display attribute sits above a blank line but still applies to SectionCode, the next
        /// declared member.
        /// </summary>
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.SectionLabel))]

        public string SectionCode { get; set; }
        public int ManagerCode { get; set; }
        public int SecurityUserCode { get; set; }
        [Display(ResourceType = typeof(NewHireRequestRes), Name = nameof(NewHireRequestRes.BeforeAppointmentLabel))]
        public bool BeforeNewHire { get; set; }
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.RequestStatus))]
        public byte Status { get; set; }
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.CommentLabel))]
        public string Notes { get; set; }
        public string NewHireSectionCode { get; set; }
        public string PositionCode { get; set; }
        public byte? LevelCode { get; set; }

        /// <summary>
        /// Starts as null, since no constructor sets it, so check for null before adding files.
        /// </summary>
        public List<NewHireOnboardingChecklistFileModel> NewHireOnboardingChecklistFileNavigation { get; set; }
    }
    public class NewHireOnboardingChecklistGridModel
    {
        public int? NewHireOnboardingChecklistCode { get; set; }
        public bool BeforeNewHire { get; set; }
        public byte Status { get; set; }
        public string Notes { get; set; }
        public virtual NewHireRequestModel NewHireRequestNavigation { get; set; }
        public virtual OnboardingChecklistTypeModel OnboardingChecklistTypeNavigation { get; set; }
    }
    /// <summary>
    /// Unlike the edit model, the codes here are nullable, so any of them can be left unset; files
    /// are held as an ICollection rather than a List.
    /// </summary>
    public class NewHireOnboardingChecksModel
    {
        public int? NewHireOnboardingChecklistCode { get; set; }
        public int? OnboardingChecklistTypeCode { get; set; }
        public int? NewHireRequestCode { get; set; }
        public string SectionCode { get; set; }
        public int? SecurityUserCode { get; set; }
        public bool BeforeNewHire { get; set; }
        public byte Status { get; set; }
        public string Notes { get; set; }
        public string NewHireSectionCode { get; set; }

        public virtual NewHireRequestModel NewHireRequestNavigation { get; set; }
        public virtual OnboardingChecklistTypeModel OnboardingChecklistTypeNavigation { get; set; }
        public virtual BasicData.SectionModel SectionNavigation { get; set; }
        public virtual Personal.EmployeeModel ManagerNavigation { get; set; }
        public virtual Common.SecurityUserModel SecurityUserNavigation { get; set; }

        public virtual ICollection<NewHireOnboardingChecklistFileModel> NewHireOnboardingChecklistFileNavigation { get; set; }
    }
}
