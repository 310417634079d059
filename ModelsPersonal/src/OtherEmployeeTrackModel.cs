/*
 * Links an employee to a track for a request type and carries display names for the employee, the
 * track and the vacation, general request, monthly effect type or permission involved.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Personal
{
    public class OtherEmployeeTrackModel : IAuditModel
    {
        /// <summary>
        /// RequestTypeId is the only non-nullable field, so it reads zero when it is not set.
        /// </summary>
        public int RequestTypeId { get; set; }
        public int? OtherCode { get; set; }
        public int? OtherEmployeeTrackId { get; set; }
        public int? TrackId { get; set; }
        public int? EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string TrackName { get; set; }
        public string VacationName { get; set; }
        public string GeneralRequestName { get; set; }
        public string MonthlyEffectTypeName { get; set; }
        public string PermissionName { get; set; }
    }
}
