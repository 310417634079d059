/*
 * Pairs a tax type with an account of the chart.
 */
namespace Models.ERP.GL;

public class CustomAccountsChartTaxValueModel
{
public TaxesTypeModel? Taxes { get; set; }

public AccountsChartModel? Accountschart { get; set; }
}
