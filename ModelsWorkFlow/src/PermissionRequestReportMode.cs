/*
 * Flat data for one printed permission request. It holds ids, the employee and department, the
 * permission type and kind, the date, the reason, the company name and two images as raw bytes.
 * TimeFrom and TimeTo are already strings here, unlike the TimeSpans in PermissionRequestModel.
 */
using System;

namespace Models.WorkFlow
{
    public class PermissionRequestReportMode
    {
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public bool Closed { get; set; }
        public int LocationCode { get; set; }
        public long PermissionRequestId { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string Department { get; set; }
        public string PermissionType { get; set; }
        public string PermissionKind { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public string Reason { get; set; }
        public string CompanyName { get; set; }
    }
}
