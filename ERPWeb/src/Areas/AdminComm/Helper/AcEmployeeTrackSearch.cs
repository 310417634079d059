/*
 * Search criteria object with an optional transaction type, an optional employee, section codes,
 * and a flag marking that a search was requested.
 */
using System.Collections.Generic;
using System.Web;

namespace ERPWeb.Areas.AdminComm.Helper
{
    public class AcEmployeeTrackSearch
    {
        public int? TransactionTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public List<string> SectionCode { get; set; } = new List<string>();
        public bool IsSearch { get; set; }
    }
}
