/*
 * Carries an optional email template type filter and the PagingRequest that pages the results.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.AdminComm
{
    public class TransactionTemplateSearchModel
    {
        public int? SrchEmailTemplateTypeCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
