/*
 * Describes onboarding checklist types in three forms: a full model for editing and auditing, a
 * short list model with the two names, and a grid row that adds the before-hire and closed flags.
 * The full model keeps levels, positions and sections twice, once as a single string each and once
 * as a typed list. This file does not convert between the two forms.
 */
using Models.Base;
using Models.WorkFlow.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    /// <summary>
    /// Implements IAuditModel, so it can be passed wherever that interface is expected.
    /// </summary>
    public class OnboardingChecklistTypeModel : IAuditModel
    {
        public int? OnboardingChecklistTypeCode { get; set; }
        /// <summary>
        /// Both names are required and length-checked, and each failure uses its own resource
        /// message.
        /// </summary>
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.NameLabel))]
        [MaxLength(ErrorMessageResourceType = typeof(WFCommonRes), ErrorMessageResourceName = nameof(WFCommonRes.NameExceededMaxLength))]
        [Required(ErrorMessageResourceType = typeof(WFCommonRes), ErrorMessageResourceName = nameof(WFCommonRes.NameRequired))]
        public string Name { get; set; }
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.Arabic_NameLabel))]
        [MaxLength(ErrorMessageResourceType = typeof(WFCommonRes), ErrorMessageResourceName = nameof(WFCommonRes.Arabic_NameExceededMaxLength))]
        [Required(ErrorMessageResourceType = typeof(WFCommonRes), ErrorMessageResourceName = nameof(WFCommonRes.Arabic_NameRequired))]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.LevelNameLabel))]
        public string LevelCodes { get; set; }
        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.PositionLabel))]
        public string PositionCodes { get; set; }

        [Display(ResourceType = typeof(WFCommonRes), Name = nameof(WFCommonRes.SectionLabel))]
        public string SectionCodes { get; set; }
        [Display(ResourceType = typeof(NewHireRequestRes), Name = nameof(NewHireRequestRes.BeforeAppointmentLabel))]
        public bool BeforeNewHire { get; set; }
        [Display(ResourceType = typeof(NewHireRequestRes), Name = nameof(NewHireRequestRes.ClosedLabel))]
        public bool Closed { get; set; }
        /// <summary>
        /// Levels are ints here, while a checklist entry stores LevelCode as a nullable byte, so
        /// moving a value across needs an explicit cast.
        /// </summary>
        public List<int> OnboardingChecklistTypeLevels { get; set; }
        public List<string> OnboardingChecklistTypePositions { get; set; }
        public List<string> OnboardingChecklistTypeSections { get; set; }
    }
    public class OnboardingChecklistTypeListModel
    {
        /// <summary>
        /// Unlike in the full model, the code here is not nullable, so a list row always carries a
        /// number, which is zero if it is never set.
        /// </summary>
        public int OnboardingChecklistTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class OnboardingChecklistTypeGridModel
    {
        public int OnboardingChecklistTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool BeforeNewHire { get; set; }
        public bool Closed { get; set; }
    }
}
