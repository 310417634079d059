using DALTATOArchitectureBase.Paging;

namespace Models.AdminComm
{
    public class EmpTransactionSearch
    {
        public int SrchUserCode { get; set; }
        public byte? SrchLocationCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
