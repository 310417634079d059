namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_Track
    {
        public bool AllowSkipMainTrack { get; set; }
        public bool IsBridge { get; set; }
        public bool IsClosed { get; set; }
        public bool IsDefault { get; set; }
        public bool IsOverloadBudget { get; set; }
        public bool RelatedBonusAppraisal { get; set; }
        public bool RelatedPromotionIncrease { get; set; }
        public int RequestTypeId { get; set; }
        public int TrackId { get; set; }
        public virtual WF_RequestType WF_RequestType { get; set; } //#guess?object
        public virtual ICollection<WF_TrackDetail> WF_TrackDetail { get; set; } //#guess?collection
        public virtual ICollection<WF_TrackGeneralTypes> WF_TrackGeneralTypes { get; set; } //#guess?collection
        public virtual ICollection<WF_TrackLevels> WF_TrackLevels { get; set; } //#guess?collection
        public virtual ICollection<WF_TrackMaxDays> WF_TrackMaxDays { get; set; } //#guess?collection
        public virtual ICollection<WF_TrackNationalities> WF_TrackNationalities { get; set; } //#guess?collection
        public virtual ICollection<WF_UserTrackNotification> WF_UserTrackNotification { get; set; } //#guess?collection
        public bool IgnoreDuplicateUser { get; set; }
        public bool IsOrdered { get; set; }
        public int? MaxDaysCount { get; set; }
        public int? MonthlyEffectTypeCode { get; set; }
        public byte? TimePermissionCode { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public int? GeneralRequestTypeCode { get; set; } //#guess
        public bool IsMaxDays { get; set; } //#guess
        public int? VacationCode { get; set; } //#guess
        public ICollection<WF_EmployeeTrack> WF_EmployeeTrack { get; set; }
    }
}
