/*
 * Links an employee and a request type to a workflow track, with the names shown beside them, and
 * implements IAuditModel. An implicit conversion lets an OtherEmployeeTrackModel be used wherever
 * this model is expected. The conversion copies only the employee, request type and track fields.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmployeeTrackModel : IAuditModel
    {
        public TrackModel WF_Track { get; set; }
        public int? EmployeeId { get; set; }
        public bool IsOverloadBudget { get; set; }
        public int RequestTypeId { get; set; }
        public int? TrackId { get; set; }
        public int? UserId { get; set; }
        public int GroupId { get; set; }
        public string TrackName { get; set; }
        public string EmployeeName { get; set; }
        public int? EmployeeTrackId { get; set; }
        public string RequestTypeName { get; set; }
        public string UserName { get; set; }
        public int Active { get; set; }
        public int? HRStatusCode { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }

        /// <summary>
        /// The track of an employee for another code (vacation, general request ...) read as an employee track.
        /// </summary>
        public static implicit operator EmployeeTrackModel(Models.Personal.OtherEmployeeTrackModel other)
        {
            // A null source converts to null instead of throwing, so a possibly null value can be
            // assigned directly.
            if (other == null)
                return null;
            // Only five fields are copied. WF_Track, UserId, GroupId and the other properties keep
            // their defaults of null, zero or false.
            return new EmployeeTrackModel
            {
                EmployeeId = other.EmployeeId,
                RequestTypeId = other.RequestTypeId,
                TrackId = other.TrackId,
                TrackName = other.TrackName,
                EmployeeName = other.EmployeeName
            };
        }
    }
}
