/*
 * Describes one time permission type: its names, whether it affects appraisal, has a different
 * track, shows in vacation requests or needs an attachment, and its vacation affection code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TimePermissionsTypeModel
    {
        public bool EffectInAppraisal { get; set; }
        public int TimePermissionCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public bool ShowInVacationsRequest { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HaveOverTime { get; set; }
        /// <summary>
        /// HiringFromMonths, IncludeWorkingHour and ReasonRequired are kept as strings, not as
        /// numbers or flags.
        /// </summary>
        public string HiringFromMonths { get; set; }
        public string IncludeWorkingHour { get; set; }
        public bool IsAttachmentRequired { get; set; }
        public string Name { get; set; }
        public string PermissionTypeName { get; set; }
        public string ReasonRequired { get; set; }
        public int VacationAffectionCode { get; set; }
    }
}
