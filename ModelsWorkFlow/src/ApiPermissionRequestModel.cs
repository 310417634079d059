/*
 * A permission request: a time range, TimePermissionCode, date, attachment path, total minutes, an
 * employee id and a list of employee codes, year and period, and its track and signatures.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiPermissionRequestModel
    {
        /// <summary>
        /// TimeFrom and TimeTo are non-nullable TimeSpans, so an unset range reads 00:00 to 00:00.
        /// TotalMinutes is a separate nullable value and is not computed from them here.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public int TimePermissionCode { get; set; }
        public long PermissionRequestId { get; set; }
        public byte ComeLateOrOutEarly { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public string? AttachementFilePath { get; set; }
        public int? TotalMinutes { get; set; }
        public List<int> EmployeeCodesList { get; set; }
        public int EmployeeId { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public Models.WorkFlow.ApiDto.ApiTrackModel TrackCodeNavigation { get; set; }
        public List<Models.WorkFlow.ApiDto.ApiPermissionRequestSignatureModel> PermissionRequestSignatures { get; set; }
    }
}
