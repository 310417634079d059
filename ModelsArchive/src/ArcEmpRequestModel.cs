/*
 * Carries an employee request row with its type names, dates and stored file name, and derives the
 * file's extension from that name.
 */
using System;
using System.IO;

namespace Models.Archive
{
    public class ArcEmpRequestModel
    {
        public int EmployeeCode { get; set; }
        public int RequestId { get; set; }
        public int DepartmentApproval { get; set; }
        public int RequestTypeCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string TypeName { get; set; }
        public string TypeNameAr { get; set; }
        public DateTime? CreationDate { get; set; }
        public string FileName { get; set; }
        public string EmployeeNameEn { get; set; }
        public string EmployeeNameAR { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string RequestTypeNameAR { get; set; }
        public int ArchTypeCode { get; set; }
        /// <summary>
        /// Takes the part before the first '|' and returns its extension with the dot, e.g.
        /// "a.pdf|b.docx" gives ".pdf"; a null FileName throws on Split.
        /// </summary>
        public string FileExtension
        {
            get { return Path.GetExtension(FileName.Split('|')[0]); }
        }
    }
}
