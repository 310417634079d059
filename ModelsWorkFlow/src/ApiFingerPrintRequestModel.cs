/*
 * A fingerprint request as the API carries it. It holds the employee, request date and time, track
 * and its navigation, department approval, record-add audit fields, fingerprint type and
 * direction, finger area, project, units and position tasks, edit and approval flags, and its
 * signatures. Only the request id, the two dates, the area and project codes and the type code are
 * nullable, so other value fields read as zero or false when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiFingerPrintRequestModel
    {
        public long? FingerPrintRequestId { get; set; }
        /// <summary>
        /// A non-nullable TimeSpan, so an unset request reads 00:00:00, whereas OutFingerPrintTime
        /// below is a string.
        /// </summary>
        public TimeSpan RequestTime { get; set; }
        public int EmployeeId { get; set; }
        public string TrackName { get; set; }
        public DateTime? RequestDate { get; set; }
        public string FileName { get; set; }
        public string RequestDateHijri { get; set; }
        public int DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int TrackCode { get; set; }
        public bool DisplayFromSig { get; set; }
        public bool IsUserAttendanceByProject { get; set; }
        public bool IsAttendanceLinkedToProjectAndTasks { get; set; }
        public string OutFingerPrintTime { get; set; }
        public int? FingerAreaCode { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        /// <summary>
        /// These two are plain strings, not collections. This type sets no format for their
        /// content.
        /// </summary>
        public string FingerAreaUnitsCodeLst { get; set; }
        public string PositionTasksCodeLst { get; set; }
        public bool CantEdit { get; set; }
        public byte MainType { get; set; }
        public int? FingerPrintTypeCode { get; set; }
        public byte Direction { get; set; }
        public string FingerPrintTypeName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public ApiDto.ApiTrackModel TrackCodeNavigation { get; set; }
        public List<ApiDto.ApiFingerPrintRequestSignatureModel> FingerPrintRequestSignature { get; set; }
    }
}
