/*
 * Settings of a workflow track for a request type: e-mail after the track and to which user types,
 * bridge, default and over-budget flags, and its detail rows.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ApiCompleteTrackModel
    {
        public string SendEmailAfterTrack { get; set; }
        public string SendEmailAfterTrackToUserTypes { get; set; }
        public int? TrackId { get; set; }
        public int GeneralRequestTypeCode { get; set; }
        public bool IsBridge { get; set; }
        public bool IsDefault { get; set; }
        public bool IsOverloadBudget { get; set; }
        public List<Models.Common.TrackDetailModel> WfTrackDetails { get; set; }
        public int? LetterAuthenticationCode { get; set; }
        public int RequestTypeId { get; set; }
        public byte? TimePermissionCode { get; set; }
        /// <summary>
        /// VacationCode is a plain byte, so it reads 0 when unset, unlike the nullable
        /// TimePermissionCode.
        /// </summary>
        public byte VacationCode { get; set; }
        public bool SkippSendEmailAfterTrack { get; set; }
    }
}
