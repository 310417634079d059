/*
 * Groups inventory notification results into five lists, each with its own row type. Near-expiry
 * rows carry an expiry date and balance. Limit rows set a maximum, minimum or demand limit beside
 * the balance. Slack-period rows carry a period and a last transaction date. The filter model
 * carries a single date.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.Common;

public class InventoryNotificationResultsModel
{
    /// <summary>
    /// Every list starts empty, so TotalCount is 0 on a new instance rather than throwing.
    /// </summary>
    public InventoryNotificationResultsModel()
    {
        ItemNearExpiredResult = new();
        ItemLimitMaximumResult = new();
        ItemLimitMinimumResult = new();
        ItemLimitDemandResult = new();
        ItemSlackPeriodResult = new();
    }

    /// <summary>
    /// Sums the five list counts, so 2 near-expiry rows and 3 minimum-limit rows give 5. If any
    /// list is set to null, this getter throws a NullReferenceException.
    /// </summary>
    public int TotalCount => ItemNearExpiredResult.Count + ItemLimitMaximumResult.Count + ItemLimitMinimumResult.Count + ItemLimitDemandResult.Count + ItemSlackPeriodResult.Count;
    public List<ItemNearExpiredResultModel> ItemNearExpiredResult { get; set; }
    public List<ItemLimitMaximumResultModel> ItemLimitMaximumResult { get; set; }
    public List<ItemLimitMinimumResultModel> ItemLimitMinimumResult { get; set; }
    public List<ItemLimitDemandResultModel> ItemLimitDemandResult { get; set; }
    public List<ItemSlackPeriodResultModel> ItemSlackPeriodResult { get; set; }
}
public class ItemNearExpiredResultModel
{
    public int ItemCardCode { get; set; }
    public string? ItemCardSerial { get; set; }
    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }
    public DateTime? ExpireDate { get; set; }
    public double Balance { get; set; }
}
public class ItemLimitMaximumResultModel
{
    public int ItemCardCode { get; set; }
    public string? ItemCardSerial { get; set; }
    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }
    public double MaximumLimit { get; set; }
    public double Balance { get; set; }
}
public class ItemLimitMinimumResultModel
{
    public int ItemCardCode { get; set; }
    public string? ItemCardSerial { get; set; }
    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }
    public double MinimumLimit { get; set; }
    public double Balance { get; set; }
}
public class ItemLimitDemandResultModel
{
    public int ItemCardCode { get; set; }
    public string? ItemCardSerial { get; set; }
    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }
    public double DemandLimit { get; set; }
    public double Balance { get; set; }
}
/// <summary>
/// Unlike the other row types, this one has no unit name and no balance.
/// </summary>
public class ItemSlackPeriodResultModel
{
    public int ItemCardCode { get; set; }
    public string? ItemCardSerial { get; set; }
    public string? ItemCardName { get; set; }
    public double SlackPeriod { get; set; }
    /// <summary>
    /// Non-nullable, so a row always carries a date, and an unset value reads as DateTime.MinValue.
    /// </summary>
    public DateTime LastTransactionDate { get; set; }
}
public class InventoryNotificationFiltersModel
{
    public DateTime FilterDate { get; set; }
}
