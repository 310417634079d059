namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// One slice or bar of a consolidated dashboard chart, usually one branch: its label, its count, its share of the total and its colour. FieldCode holds what the slice stands for (the branch code), so the chart can ask for its details.
    /// </summary>
    public class ChartModel
    {
        public string category { get; set; }
        public string categoryCode { get; set; }
        public double count { get; set; }
        public double value { get; set; }
        public string color { get; set; }
        public object FieldCode { get; set; }
    }
}
