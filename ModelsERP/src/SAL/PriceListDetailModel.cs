/*
 * Holds one price-list line: the price of an item in a given unit, with optional name fields and
 * navigation references to the list, the item and the unit.
 */
#region

using Models.Base;
using Models.ERP.INV;

#endregion

namespace Models.ERP.SAL;

public class PriceListDetailModel
{
    /// <summary>
    /// Audit starts as a fresh CreationModel, so a newly created line has a non-null audit record
    /// until code replaces it.
    /// </summary>
    public PriceListDetailModel()
    {
        Audit = new CreationModel();
    }

    public int? PriceListDetailCode { get; set; }
    public int PriceListCode { get; set; }
    public int ItemCardCode { get; set; }
    public int ItemUnitCode { get; set; }
    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }
    public decimal Price { get; set; }
    public PriceListModel? PriceList { get; set; }
    public ItemCardModel? ItemCard { get; set; }
    public ItemUnitModel? ItemUnit { get; set; }
    public CreationModel Audit { get; set; }
}
