/*
 * Adds nullable employee and document type filters, a flag for documents not available, and
 * further codes to the inherited quick search fields.
 */
using Models.Base;

namespace Models.Archive
{
    public class ArcEmpDocumentSearch: QuickSearchModel
    {
        public int? SrchEmployeeId { get; set; }
        public int? SrchDocumentTypeCode { get; set; }
        public bool ShowDocumentNotAvailable { get; set; }
        public int? UserCoe { get; set; }
        public int? EmployeeCode { get; set; }
        public int? DocumentTypeCode { get; set; }
    }
}
