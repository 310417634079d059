namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A cost center of the chart of cost centers, named in both languages.
    /// </summary>
    public class ChartOfCostCenterModel
    {
        public int CostCenterChartCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
