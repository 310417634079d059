namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A cost type of the central cost centres (table CentralCostType).
    /// </summary>
    public class CentralCostTypeModel
    {
        public int? CostTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
