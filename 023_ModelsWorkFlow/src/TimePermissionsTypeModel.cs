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
        public string Arabic_Name { get; set; } //#guess
        public DateTime? HaveOverTime { get; set; } //#guess
        public string HiringFromMonths { get; set; } //#guess
        public string IncludeWorkingHour { get; set; } //#guess
        public bool IsAttachmentRequired { get; set; } //#guess
        public string Name { get; set; } //#guess
        public string PermissionTypeName { get; set; } //#guess
        public string ReasonRequired { get; set; } //#guess
        public int VacationAffectionCode { get; set; } //#guess
    }
}
