/*
 * A track is the approval route that one request type follows. WF_TrackDetail lists its signing
 * steps, and WF_TrackLevels, WF_TrackNationalities and WF_TrackGeneralTypes tie it to levels,
 * nationalities and general types. WF_TrackMaxDays holds further step lists, each with a
 * MaxDaysCount. Flags mark a default, closed, bridge or ordered track and control duplicate-user
 * handling, while optional codes link it to a vacation, time permission, monthly effect or general
 * request type.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_Track
    {
        /// <summary>
        /// All seven collections start as empty HashSets, so a new track can take steps and links
        /// before its first save. Loaded tracks keep them empty unless the query includes them,
        /// because lazy loading is off.
        /// </summary>
        public WF_Track()
        {
            this.WF_TrackDetail = new HashSet<WF_TrackDetail>();
            this.WF_TrackGeneralTypes = new HashSet<WF_TrackGeneralTypes>();
            this.WF_TrackLevels = new HashSet<WF_TrackLevels>();
            this.WF_TrackMaxDays = new HashSet<WF_TrackMaxDays>();
            this.WF_TrackNationalities = new HashSet<WF_TrackNationalities>();
            this.WF_UserTrackNotification = new HashSet<WF_UserTrackNotification>();
            this.WF_EmployeeTrack = new HashSet<WF_EmployeeTrack>();
        }

        public bool AllowSkipMainTrack { get; set; }
        public bool IsBridge { get; set; }
        public bool IsClosed { get; set; }
        public bool IsDefault { get; set; }
        public bool IsOverloadBudget { get; set; }
        public bool RelatedBonusAppraisal { get; set; }
        public bool RelatedPromotionIncrease { get; set; }
        public int RequestTypeId { get; set; }
        public int TrackId { get; set; }
        public virtual WF_RequestType WF_RequestType { get; set; }
        public virtual ICollection<WF_TrackDetail> WF_TrackDetail { get; set; }
        public virtual ICollection<WF_TrackGeneralTypes> WF_TrackGeneralTypes { get; set; }
        public virtual ICollection<WF_TrackLevels> WF_TrackLevels { get; set; }
        public virtual ICollection<WF_TrackMaxDays> WF_TrackMaxDays { get; set; }
        public virtual ICollection<WF_TrackNationalities> WF_TrackNationalities { get; set; }
        public virtual ICollection<WF_UserTrackNotification> WF_UserTrackNotification { get; set; }
        public bool IgnoreDuplicateUser { get; set; }
        public bool IsOrdered { get; set; }
        public Nullable<int> MaxDaysCount { get; set; }
        public Nullable<int> MonthlyEffectTypeCode { get; set; }
        public Nullable<byte> TimePermissionCode { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public Nullable<int> GeneralRequestTypeCode { get; set; }
        public bool IsMaxDays { get; set; }
        public Nullable<int> VacationCode { get; set; }
        public virtual ICollection<WF_EmployeeTrack> WF_EmployeeTrack { get; set; }
    }
}
