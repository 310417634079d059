namespace Models.Dashboard
{
    /// <summary>
    /// One slice or bar of a dashboard chart: its label, its count, its share of the total and its colour. FieldCode tells which level or kind of data the slice came from (a level number, a notification code or a branch code), so the chart can ask for its details.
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
