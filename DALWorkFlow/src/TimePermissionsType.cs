/*
 * Configures a time permission type with names, a Closed flag, caps on count per day and per
 * month, minimum and maximum minutes, attachment and reason settings, vacation affection and
 * several display flags.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class TimePermissionsType
    {
        public bool Closed { get; set; }
        public bool DepartmentInterfaceAvailable { get; set; }
        public bool EffectInAppraisal { get; set; }
        public int TimePermissionCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public bool ShowInVacationsRequest { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// A nullable DateTime, not a bool, so code that reads it must handle null.
        /// </summary>
        public Nullable<System.DateTime> HaveOverTime { get; set; }
        /// <summary>
        /// HiringFromMonths, IncludeWorkingHour and ReasonRequired are strings, not flags or
        /// numbers, so checks against them compare the stored text.
        /// </summary>
        public string HiringFromMonths { get; set; }
        public string IncludeWorkingHour { get; set; }
        public bool IsAttachmentRequired { get; set; }
        public string Name { get; set; }
        public string ReasonRequired { get; set; }
        public int VacationAffectionCode { get; set; }
        public int MaxPermissionsPerDay { get; set; }
        public int MaxPermissionsPerMonth { get; set; }
        public int MaxMinutes { get; set; }
        public int MinMinutes { get; set; }
    }
}
