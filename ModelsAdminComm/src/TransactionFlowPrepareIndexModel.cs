/*
 * Data for the correspondence flow index page: flags for open or existing enquiries, related
 * correspondences, an image and export rights, plus the correspondence details and the
 * departments.
 */
using System.Collections.Generic;
using Models.Common;

namespace Models.AdminComm
{
    public class TransactionFlowPrepareIndexModel
    {
        public bool IsHaveOpenEnquiry { get; set; }
        public bool IsHaveEnquiry { get; set; }
        public string OpenEnquiryTab { get; set; }
        public bool IsThereTransactionRelated { get; set; }
        public bool IsHaveTransactionImage { get; set; }
        public bool CanExportTransaction { get; set; }
        public TransactionModel TransactionDetailDto { get; set; }
        public List<DepartmentModel> Departments { get; set; }
    }
}
