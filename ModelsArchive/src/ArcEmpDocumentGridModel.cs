/*
 * Flat row for listing employee documents. It joins a document's code and file details with the
 * names of its document type and employee, and keeps the type and employee codes beside those
 * names.
 */
using Models.Archive.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class ArcEmpDocumentGridModel
    {
        public int DocumentTypeCode { get; set; }
        public string DocumentTypeName { get; set; }
        public string EmployeeName { get; set; }
        public int EmployeeCode { get; set; }
        public int DocumentCode { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string FileDescription { get; set; }
    }
}
