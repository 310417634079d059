/*
 * Describes one approval track of a request type: its names, flags for ordering, default use,
 * bridging, closing and max-days handling, the lists of detail, general type, level and
 * nationality rows, and the mail sent after the track with its templates.
 */
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TrackModel : IAuditModel
    {
        public bool AutoApproveSigSequence { get; set; }
        public bool IgnoreDuplicateUser { get; set; }
        public bool IsBridge { get; set; }
        public bool IsDefault { get; set; }
        public bool IsOrdered { get; set; }
        public bool IsUsedInPendingRequest { get; set; }
        public int RequestTypeId { get; set; }
        public List<TrackDetailModel> WF_TrackDetail { get; set; }
        public List<TrackGeneralTypesModel> WF_TrackGeneralTypes { get; set; }
        public List<TrackLevelsModel> WF_TrackLevels { get; set; }
        public List<TrackNationalitiesModel> WF_TrackNationalities { get; set; }
        public bool IsClosed { get; set; }
        public int? TrackId { get; set; }
        public byte? TimePermissionCode { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public string RequestTypeName { get; set; }
        public int? GeneralRequestTypeCode { get; set; }
        public bool IsMaxDays { get; set; }
        public int? VacationCode { get; set; }
        public string SendEmailAfterTrack { get; set; }
        public string SendEmailAfterTrackToUserTypes { get; set; }
        /// <summary>
        /// A List&lt;int&gt; beside the string SendEmailAfterTrackToUserTypes; the model does not
        /// convert between the two.
        /// </summary>
        public List<int> SendEmailToUserTypes { get; set; }
        public bool SkippSendEmailAfterTrack { get; set; }
        public int? EmailUserTypeAfterTrackTemplateCode { get; set; }
        /// <summary>
        /// Read-only alias of EmailUserTypeAfterTrackTemplateCode with no value of its own, so
        /// setting that property also changes what this one returns.
        /// </summary>
        public int? EmailAfterTrackTemplateCode => EmailUserTypeAfterTrackTemplateCode;
        public int? EmailUserTypeRefusedAfterTrackTemplateCode { get; set; }
    }
}
