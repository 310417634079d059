/*
 * Its only member is a paging request from the architecture base library, which stays null until
 * it is assigned.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.PMS
{
    public class SearchMeasureSettingModel
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
