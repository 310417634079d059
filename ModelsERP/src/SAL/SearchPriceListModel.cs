/*
 * Adds optional price-list search criteria to QuickSearchModel: item card, item unit and price
 * list codes, and a from/to price range.
 */
using Models.Base;

namespace Models.ERP.SAL
{
    public class SearchPriceListModel : QuickSearchModel
    {
        public int? SrchItemCardCode { get; set; }
        public int? SrchItemUnitCode { get; set; }
        public int? SrchPriceListCode { get; set; }
        public decimal? SrchFromPrice { get; set; }
        public decimal? SrchToPrice { get; set; }
    }
}
