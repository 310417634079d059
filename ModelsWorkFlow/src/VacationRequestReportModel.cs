/*
 * Data for one printed vacation request: logo and state images as bytes, company, employee and
 * department, vacation type and dates in Gregorian and Hijri, and one signer's name, date, comment
 * and status.
 */
using System;

namespace Models.WorkFlow
{
    public class VacationRequestReportModel
    {
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public bool Canceled { get; set; }
        public int LocationCode { get; set; }
        public long VacationRequestId { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string Department { get; set; }
        public string VacationType { get; set; }
        public DateTime? FromDate { get; set; }
        public string FromDateHijri { get; set; }
        public DateTime? ToDate { get; set; }
        public string ToDateHijri { get; set; }
        public int DaysCount { get; set; }
        public string Comment { get; set; }
        public string CompanyName { get; set; }
        public string SignatureUserName { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// A string here, unlike the numeric Approved value of VacationRequestSignatureModel, so
        /// the report gets the status as text.
        /// </summary>
        public string SignatureStatus { get; set; }
    }
}
