using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiPermissionRequestModel
    {
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public int TimePermissionCode { get; set; }
        public long PermissionRequestId { get; set; }
        public string ComeLateOrOutEarly { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public string? AttachementFilePath { get; set; }
        public int? TotalMinutes { get; set; }
        public string EmployeeCodesList { get; set; }
        public int EmployeeId { get; set; }
    }
}
