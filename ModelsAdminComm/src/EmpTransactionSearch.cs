/*
 * Search over employee transactions that adds to QuickSearchModel a user code, an optional byte
 * location code and the paging request.
 */
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace Models.AdminComm
{
    public class EmpTransactionSearch : QuickSearchModel
    {
        public int SrchUserCode { get; set; }
        public byte? SrchLocationCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
