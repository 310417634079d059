/*
 * Holds what one printed resignation request shows: a logo and a state image as raw bytes, the
 * company and employee, dates, reason, comment and Closed flag, and one signature's user, date,
 * comment and status text.
 */
using System;

namespace Models.WorkFlow
{
    public class ResignationRequestReportModel
    {
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public int LocationCode { get; set; }
        public int ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string Department { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string ResignationReason { get; set; }
        public string Comment { get; set; }
        public bool Closed { get; set; }
        public string CompanyName { get; set; }
        public string SignatureUserName { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureStatus { get; set; }
    }
}
